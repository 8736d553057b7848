/*
 * Slides a sudden-death widget in and out with vector transforms and raises EnterCompleted or
 * ExitCompleted when each animation finishes.
 */
using UnityEngine;

using System;

public class ccSuddenDeathWidget : MonoBehaviour
{
	public ccVector3Transform EnterTransform, ExitTransform;

	public bool IsVisible;

	public event Action EnterCompleted, ExitCompleted;

	public void Start()
	{
		EnterTransform.Completed += ( (transform) => 
		{
			if(EnterCompleted != null)
			{
				EnterCompleted();
			}
		});
		
		ExitTransform.Completed += ( (transform) => 
		{
			if(ExitCompleted != null)
			{
				ExitCompleted();
			}
		});
	}
	
	public void Show()
	{
		EnterTransform.Play(true);
	}
	
	public void Hide()
	{
		// A Hide call while the enter transform plays returns without starting the exit transform.
		if(EnterTransform.IsPlaying)
		{ 
			Debug.Log ("SuddenDeathWidget: enter transform is playing... will auto-hide when it's finished!");
			return;
		}
		
		ExitTransform.Play(false);
	}
}
