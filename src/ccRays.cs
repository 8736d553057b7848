/*
 * Spins a fan of copies of the Ray template, spaced evenly around the template's parent and all
 * turning at Speed degrees per second.
 */
using UnityEngine;

public class ccRays : MonoBehaviour
{
	public int NumRays = 10;
	public float Speed = 1f;
	public float PulseInterval = -1f;
	public GameObject Ray;

	Transform[] _rays;
	float _rotation;
	float _delta;

	public void Awake ()
	{
		GameObject go = null;
		_rays = new Transform[NumRays];
		// Even spacing: 10 rays give 360/10 = 36 degrees, so ray i sits at _rotation + 36 * i.
		_delta = 360f/NumRays;
		float deg = 0f;

		for(int i = 0; i < NumRays; i++)
		{
			deg = _rotation + _delta*i;
			go = Instantiate(Ray) as GameObject;
			// Clones share the template's parent, local position and scale; the template itself
			// stays in place.
			go.transform.parent = Ray.transform.parent;
			go.transform.localPosition = Ray.transform.localPosition;
			go.transform.localRotation = Quaternion.Euler(0f, 0f, deg);
			go.transform.localScale = Ray.transform.localScale;
			_rays[i] = go.transform;
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		_rotation += Speed * Time.deltaTime;

		float deg = 0f;
		for(int i = 0; i < NumRays; i++)
		{
			deg = _rotation + _delta*i;
			_rays[i].localRotation = Quaternion.Euler(0f, 0f, deg);
		}
	}

	/// <summary>
	/// Copies the template's current position and scale to every clone after the template changes;
	/// rotation is left to Update.
	/// </summary>
	public void RefreshTransform()
	{
		Transform ray = null;
		for(int i = 0; i < NumRays; i++)
		{
			ray = _rays[i];
			ray.localPosition = Ray.transform.localPosition;
			ray.localScale = Ray.transform.localScale;
		}
	}
}
