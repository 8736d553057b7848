using UnityEngine;

/// <summary>
/// Disable on play.
/// </summary>
public class ccDisableOnPlay : MonoBehaviour {

    public ccDisableOnPlay() { }

    public void Start() {
        this.gameObject.SetActive(false);
    }
}
