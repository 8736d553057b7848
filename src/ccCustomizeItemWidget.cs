using UnityEngine;

/// <summary>
/// Base of the customize scene's widgets. Show and Hide play the enter and exit animations; a
/// widget that also moves the camera sets HasCameraAnimations and overrides the camera moves.
/// </summary>
public class ccCustomizeItemWidget : MonoBehaviour {

    public ccTransformBase EnterAnimation;
    public ccTransformBase ExitAnimation;

    public bool HasCameraAnimations;

    /// <summary>
    /// Stores the widget's choice; the scene calls it on every widget when it is left.
    /// </summary>
    public virtual void Save() {
    }

    public virtual void PlayCameraIn() {
    }

    public virtual void PlayCameraOut() {
    }

    /// <summary>
    /// The camera moves in together with the enter animation.
    /// </summary>
    public void Show() {
        EnterAnimation.Play(true);

        if (HasCameraAnimations) {
            PlayCameraIn();
        }
    }

    /// <summary>
    /// The scene shows the next widget when the exit animation completes.
    /// </summary>
    public void Hide() {
        ExitAnimation.Play(true);
    }
}
