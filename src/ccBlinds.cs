/*
 * Animates a column of horizontal sprite strips that grow in height to cover the screen when
 * closing and shrink to zero height when opening. Awake clones the template sprite into Count + 1
 * strips and sizes and places them from the screen size. A ccTimer, advanced by this component's
 * own Update, drives one scale shared by every strip. When the timer completes, BlindsClosed or
 * BlindsOpened is raised according to Direction. The Begin methods animate, while OpenBlinds and
 * CloseBlinds change the scale at once.
 */
using System;
using UnityEngine;

public class ccBlinds : MonoBehaviour
{
	#region Public Fields
	public int Count = 5;
	public float Duration = 0.5f;
	public const float TEX_WIDTH = 36.0f;
	public const float TEX_HEIGHT = 36.0f;
	public float ScaleMod = 1.0f;

	public GameObject TexSprite;

	/// <summary>
	/// Start as fully open or closed?
	/// </summary>
	public bool StartClosed = false;

    public bool OpenOnAwake = false;
    
    #endregion

    #region Private Fields

    /// <summary>
    /// Set by both Begin methods and cleared when the timer completes; Update advances the timer
    /// and rescales the strips only while this is true.
    /// </summary>
    public bool IsAnimating = false;

	private GameObject[] _sprites;
	private ccTimer _timer;

	public float _blindHeight;
	private float _maxBlindScale;
	private Vector3 _scale;
	private Vector3 _startScale;
	private Vector3 _endScale;

	/// <summary>
	/// -1: open, 1: close
	/// </summary>
	public int Direction = 0;

    #endregion

    #region Events

	public event EventHandler BlindsOpened;
	public event EventHandler BlindsClosed;

    #endregion


    public void Awake()
    {
        float sw = Screen.width;
        float sh = Screen.height;
        
        _sprites = new GameObject[Count + 1];
        
        _blindHeight = sh / Count;
        
        // Closed strip height in scale units: with a 120-pixel blind and the 36-pixel texture this
        // is 120 / 36 * 2.5, about 8.33.
        _maxBlindScale = _blindHeight / TEX_HEIGHT * 2.5f;

        float h = ScaleMod / 50.0f;

        // Example with Count 5, a 600-pixel-high screen and ScaleMod 1: blind height is 120 and h
        // is 0.02, so the six strips are placed at y = -6, -3.6, -1.2, 1.2, 3.6 and 6.
        float startY = -(Count / 2.0f) * _blindHeight * h;
        
        _scale = TexSprite.transform.localScale;
        _scale.x = sw / TEX_WIDTH * 2;
        // Strips start at zero height, so _startScale is the open state and _endScale is the
        // closed state.
        _scale.y = 0.0f;

        TexSprite.transform.localScale = _scale;
        _startScale = _scale;

        _endScale = new Vector3(_scale.x, _maxBlindScale, 1.0f);
        
        Vector2 p = TexSprite.transform.position;
        
        _sprites[0] = TexSprite;

        for (int i = 0; i < Count + 1; i++)
        {
            if (i > 0)
            {
                // Index 0 reuses the template itself; every other index is a clone placed under
                // the template's parent.
                _sprites[i] = Instantiate(TexSprite) as GameObject;
                _sprites[i].transform.parent = TexSprite.transform.parent;
            }

			p.y = startY + (_blindHeight*i*h);
            _sprites[i].transform.position = p;
            _sprites[i].transform.localScale = _scale;
        }

        _timer = new ccTimer();
        // Runs from inside _timer.Update in this component's Update, so Direction still holds the
        // value set by the last Begin call.
        _timer.Completed += timer =>
        {
			IsAnimating = false;
			
			if(Direction == 1)
			{
				BlindsClosed.Raise(this, null);
			} else {
				BlindsOpened.Raise(this, null);
			}
        };
        
        // StartClosed sets the closed scale at once; OpenOnAwake then starts an opening animation,
        // which begins from the closed scale in either case.
        if (StartClosed)
        {
            CloseBlinds();
        }

        if (OpenOnAwake)
        {
            BeginOpenBlinds();
        }
    }

    public void Update()
    {
        if (IsAnimating)
        {

            _timer.Update();

			// Closing uses progress directly as the lerp factor; opening runs it backwards, so the
			// scale moves from the closed height down to zero.
			float p = Direction == 1 ? _timer.Progress : 1- _timer.Progress;
			_scale = Vector3.Lerp(_startScale, _endScale, p);
			
			for (int i = 0; i < Count + 1; i++)
			{
				_sprites[i].transform.localScale = _scale;
			}
        }
    }

	public void BeginOpenBlinds()
	{
		Direction = -1;
		IsAnimating = true;
		_timer.Start (Duration);
	}

	public void BeginCloseBlinds()
	{
		Direction = 1;
		IsAnimating = true;
		_timer.Start (Duration);
	}
	
	public void OpenBlinds()
	{
		setScale (0);
	}

	public void CloseBlinds()
	{
		setScale (1);
	}
	
	/// <summary>
	/// Any state other than 0 gives the closed scale; this raises no event and leaves the timer and
	/// IsAnimating unchanged.
	/// </summary>
	private void setScale(int state)
	{
		for (int i = 0; i < Count + 1; i++)
		{
			_sprites[i].transform.localScale = state == 0 ? _startScale : _endScale;
		}
	}
}
