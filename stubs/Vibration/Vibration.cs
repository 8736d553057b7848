// Stand-in for the Vibration camera-shake component: swings the transform around originalPosition, each swing smaller, then settles back.
using UnityEngine;

public class Vibration : MonoBehaviour
{
	public Vector3 originalPosition;

	private Vector3 _originalAngles;
	private Vector3 _maxPosition;
	private Vector3 _maxAngles;
	private float _speed;
	private float _diminish;
	private int _shakes;
	private float _phase;

	public void StartShaking(Vector3 maxPosition, Quaternion maxRotation, float speed, float diminish, int shakes)
	{
		if (_shakes == 0) _originalAngles = transform.localRotation.eulerAngles;
		_maxPosition = maxPosition;
		// Small-angle reading of the quaternion: a part q turns about 2q radians round its axis.
		_maxAngles = new Vector3(maxRotation.x, maxRotation.y, maxRotation.z) * (2f / Mathf.Deg2Rad);
		_speed = speed;
		_diminish = diminish;
		_shakes = shakes;
		_phase = 0f;
	}

	public void Update()
	{
		if (_shakes == 0) return;

		// Each half turn of the phase is one swing, and every swing is smaller by the diminish factor.
		_phase += _speed * Time.deltaTime;
		int swing = (int)(_phase / Mathf.PI);
		float amount = 0f;
		if (swing < _shakes) amount = Mathf.Sin(_phase) * Mathf.Pow(_diminish, swing);
		else _shakes = 0;

		transform.localPosition = originalPosition + _maxPosition * amount;
		transform.localRotation = Quaternion.Euler(_originalAngles + _maxAngles * amount);
	}
}
