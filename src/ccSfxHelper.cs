/*
 * Plays the match sound effects from assigned audio sources.
 */
using UnityEngine;

public class ccSfxHelper : MonoBehaviour
{
	public AudioSource CrowdAmbient;
	public AudioSource[] CrowdCheer;
	public AudioSource Kickoff;
	public AudioSource Fulltime;
	public AudioSource Explosion;

	public AudioSource ActiveCheer { get; private set; }

	private bool		_isSfxEnabled;

	public void Start()
	{
		if (ccAudioManager.Instance != null)
		{
			// The enabled flag is read once here and stays false if no audio manager exists, so
			// later settings changes have no effect.
			_isSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;
		}
	}

	public void PlayCrowd()
	{
		if (_isSfxEnabled == false)
		{
			return;
		}
		
		// The ambient loop is not restarted if it is already playing.
		if (CrowdAmbient.isPlaying == false)
		{
			CrowdAmbient.Play();
		}
	}

	public void PlayCheer()
	{
		if (_isSfxEnabled == false)
		{
			return;
		}
		
		// The integer overload excludes the upper bound, so any cheer can be picked; the chosen
		// one is kept in `ActiveCheer`.
		int i = Random.Range(0, CrowdCheer.Length);
		ActiveCheer = CrowdCheer[i];
		ActiveCheer.Play();
	}

	public void PlayKickoff()
	{
		if (_isSfxEnabled == false)
		{
			return;
		}
		Kickoff.Play();
	}

	public void PlayFulltime()
	{
		if (_isSfxEnabled == false)
		{
			return;
		}
		Fulltime.Play();
	}

	public void PlayExplosion(Vector2 position)
	{
		if (_isSfxEnabled == false)
		{
			return;
		}
		
		// The source is moved before playing, so the explosion sounds from that position.
		Explosion.transform.position = position;
		Explosion.Play();
	}
}
