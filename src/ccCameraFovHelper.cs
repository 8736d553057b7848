/*
 * Chooses the camera's field of view once, in Awake, from the pixel aspect ratio: 1.4 or narrower
 * (4:3, about 1.33) uses FOV_AS_13, 1.55 or wider (16:9, about 1.78) uses FOV_AS_16_9, and
 * anything between (3:2, 1.5) uses FOV_AS_Default.
 */
using UnityEngine;

public class ccCameraFovHelper : MonoBehaviour {

    public Camera Target;

    public float FOV_AS_Default = 65.0f;
    public float FOV_AS_13      = 75.0f;
    public float FOV_AS_16_9    = 60.0f;

    // helpers
    public float AspectRatio {
        get { return (float)Target.pixelWidth / (float)Target.pixelHeight; }
    }

    public void Awake() {
        if (Target == null) {
            Target = camera;
        }

        float aspectRatio = AspectRatio;

        if (aspectRatio <= 1.4f) {
            Target.fieldOfView = FOV_AS_13;

        } else if (aspectRatio >= 1.55f) {
            Target.fieldOfView = FOV_AS_16_9;

        } else {
            Target.fieldOfView = FOV_AS_Default;

        }
    }
}
