/*
 * Picks the control scheme and layout once at start. On mobile it shows the touch controls, hides
 * the gamepad controls and applies the mobile heights; otherwise it does the reverse with the
 * console heights. Only the y coordinates of the camera and the stadium screen change.
 */
using UnityEngine;

 public class ccHideController : MonoBehaviour {
	
	
	//
	// INSPECTOR WIRING
	//

	public GameObject TouchController;
	public GameObject GamepadController;
	public GameObject GameCamera;
	public GameObject StadiumScreen;
	
	//
	// INSPECTOR SETTINGS
	//

	public float CameraY_Mobile = 4.7f;
	public float CameraY_Console = 5.8f;
	
	public float ScreenY_Mobile = 11.8f;
	public float ScreenY_Console = 10.35f;
	

     //
     // MONOBEHAVIOUR METHODS
	 //
     
     public void Start() {
     	// Positions are Vector3 copies, so the edits below take effect only when written back at
     	// the end.
     	var camPos = GameCamera.transform.position;
     	var screenPos = StadiumScreen.transform.position;
     	
     	if (Garvitro.Instance.IsMobile) {
     		ccUtils.Show(TouchController);
     		ccUtils.Hide(GamepadController);
     		camPos.y = CameraY_Mobile;
     		screenPos.y = ScreenY_Mobile;
     		Debug.Log("HideController: showing mobile controls");
     	}
     	else {
     		ccUtils.Show(GamepadController);
     		ccUtils.Hide(TouchController);
     		camPos.y = CameraY_Console;
     		screenPos.y = ScreenY_Console;
     		Debug.Log("HideController: showing gamepad controls");
     	}
     	GameCamera.transform.position = camPos;
     	StadiumScreen.transform.position = screenPos;
     }
}
