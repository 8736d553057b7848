/*
 * Each frame copies Target's position, in local or world space, onto this object while pinning its
 * height to FixedY.
 */
using UnityEngine;

public class ccTriclopsGameSelect : MonoBehaviour {

	public Transform Target;
	public float FixedY;
	public bool UseLocalTransform;
	
	private Vector3 _position;

	public void Update() {
		if(UseLocalTransform) {
			_position = Target.localPosition;
			_position.y = FixedY;
			transform.localPosition = _position;
		} else {
			_position = Target.position;
			_position.y = FixedY;
			transform.position = _position;
		}
	}
}
