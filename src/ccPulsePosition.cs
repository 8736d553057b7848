/*
 * While IsEnabled, bobs the object up and down along a sine wave around Center, keeping the x and
 * z it had at the last Reset.
 */
using UnityEngine;

public class ccPulsePosition : MonoBehaviour
{
	public float Amplitude = 1f;
	public float Frequency = 1f;
	public float Center = 0f;
	public bool IsEnabled = false;
	public GameObject TargetObject = null;

	float _time;
	Vector3 _position;

	// Use this for initialization
	public void Start ()
	{
		Reset();
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(IsEnabled)
		{
			_time += Time.deltaTime;
			// Height is absolute rather than an offset: Center plus Amplitude times the sine of
			// Frequency times elapsed seconds, in radians.
			_position.y = Center + Amplitude * Mathf.Sin(Frequency * _time);
			transform.position = _position;
		}
	}

	/// <summary>
	/// Restarting the phase and recapturing the position lets callers re-anchor the motion after
	/// moving the object.
	/// </summary>
	public void Reset()
	{
		_time = 0f;
		_position = transform.position;
	}
}
