/*
 * Shows and hides a shade with two color-transform animations, setting IsVisisble when each
 * finishes and then calling the optional completion callbacks.
 */
using UnityEngine;
using System;

public class ccShadeWidget : MonoBehaviour
{
	public ccColorTransformNGUIWidget EnterTransform, ExitTransform;

	public bool IsVisisble;

	public Action EnterCompleted, ExitCompleted;

	public void Start()
	{
		EnterTransform.Completed += (transform) =>
		{
			IsVisisble = true;
			if(EnterCompleted != null) 
				EnterCompleted();
		};
		ExitTransform.Completed += (transform) =>
		{ 
			IsVisisble = false; 
			if(ExitCompleted != null) 
				ExitCompleted();
		};
	}
	
	public void Show()
	{
		EnterTransform.Play(true);
	}
	
	public void Hide()
	{ 
		// Hide does nothing until the enter transform has completed.
		if(IsVisisble)
			ExitTransform.Play(false);
	}
}
