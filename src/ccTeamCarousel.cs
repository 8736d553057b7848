/*
 * Places team buttons on a circle and turns it by drag, arrow keys or selection, snapping the
 * chosen button to angle zero. Setup positions the buttons and subscribes to their drag and select
 * events. A drag changes _rotation directly; drag end starts a 0.1 s stop timer, and when that
 * completes the snap animation starts. The sensor trigger, the arrow keys or a press choose
 * _selectedButton, and Update eases _rotation toward that button's angle while the anim timer
 * runs.
 */
using UnityEngine;

public class ccTeamCarousel : MonoBehaviour
{
	public ccAudioController Sfx;

	private ccTeamSelectButton[] _buttons;
	private ccSensorTrigger _carouselSensor;

	private int _numButtons;

	private int _selectedButton;

	private int _keyDisplacement;

	private Vector2 _center = new Vector2(-16f, 0f), _v;

	private float _radius = 17f, _animDuration = 1f;

	private float[] _angleOffset;

	private float _delta;

	public float DragSensitivity = 0.008f;

	public float _rotation;

	private ccTimer _stopTimer, _animTimer;

	private bool _isSfxEnabled;

	private bool _isTouchEnabled;

	public void Awake()
	{
		_isTouchEnabled = true;

		_carouselSensor = Component.FindObjectOfType<ccSensorTrigger>();
		// Touch selection is ignored during a snap or after keys turned touch off, but the sound
		// plays on every trigger whenever sfx is enabled.
		_carouselSensor.Triggered += (GameObject obj) =>
		{
			if(_isTouchEnabled && !_animTimer.IsActive)
			{
				for(int i = 0; i < _numButtons; i++)
				{
					if(_buttons[i].gameObject == obj)
					{
						_selectedButton = i;
						break;
					}
				}
			}
		
			if(_isSfxEnabled)
			{
				Sfx.Play();
			}
		};
		
		_animTimer = new ccTimer();
		
		_stopTimer = new ccTimer();
		_stopTimer.Completed += (timer) =>
		{
			_animTimer.Start(_animDuration);
		};

		if(ccAudioManager.Instance != null)
		{ 
			_isSfxEnabled = ccAudioManager.Instance.IsSfxEnabled;
		}	
	}

	public void Setup(ccTeamSelectButton[] buttons)
	{
		_buttons = buttons;
		_numButtons = _buttons.Length;

		_angleOffset = new float[_numButtons];
		// Buttons are evenly spaced: with 8 buttons _delta is 2π/8 ≈ 0.785 rad, and button i sits
		// at angle _rotation - i*_delta.
		_delta = (2f * Mathf.PI) / _numButtons;

		for(int i = 0; i < _numButtons; i++)
		{
			_angleOffset[i] = _rotation - (i*_delta);
			_v.x = _center.x + _radius * Mathf.Cos(_angleOffset[i]);
			_v.y = _center.y + _radius * Mathf.Sin(_angleOffset[i]);
			
			_buttons[i].transform.localPosition = _v;
		
			_buttons[i].Drag += (Vector2 d) => { OnDrag(d); };
			_buttons[i].DragEnd += () => { OnDragEnd(); };
			_buttons[i].Selected += (ccTeamSelectButton button) =>
			{
				for(int z = 0; z < _numButtons; z++)
				{
					if(_buttons[z] == button)
					{
						_selectedButton = z;
						break;
					}
				}
				
				_animTimer.Start(_animDuration);
			};
		}
	}

	public void Update()
	{
		if(_animTimer.IsActive)
		{
			_animTimer.Update();
			// The selected button is turned to the sensor the short way round.
			float target = _selectedButton * _delta;
			// With _rotation 6.0 and a raw target of 0.5: 0.5 - 6.0 + π ≈ -2.36, Repeat gives
			// 3.92, and minus π the target becomes 6.78, which is the same angle as 0.5.
			target = _rotation + Mathf.Repeat(target - _rotation + Mathf.PI, 2f * Mathf.PI) - Mathf.PI;
			// Lerps from the already-moved rotation by overall progress, so the motion eases out
			// and lands on the target once Progress is 1.
			_rotation = Mathf.Lerp(_rotation, target, _animTimer.Progress);
			refresh();
		}
		
		// The stop timer advances every frame, so a pending drag-end snap still fires during an
		// animation.
		_stopTimer.Update();
	}
	
	public void OnDragStart()
	{ 
		// A drag turns touch back on after key navigation switched it off, and cancels any snap in
		// progress.
		if(!_isTouchEnabled)
		{ 
			_isTouchEnabled = true; 
		}
		
		_animTimer.Stop();
	}
	
	public void OnDrag(Vector2 d)
	{
		_rotation += d.y * DragSensitivity;
		refresh();
	}
	
	public void OnDragEnd()
	{
		_stopTimer.Start(0.1f);
	}
	
	public void OnKey(KeyCode key)
	{
		if(_isTouchEnabled)
		{
			// The first key press after touch use counts from the current selection and cancels a
			// pending drag-end snap.
			_keyDisplacement = _selectedButton;
			_stopTimer.Stop();
			_isTouchEnabled = false; 
		}
		
		bool updateSelection = false;
		
		if(key == KeyCode.UpArrow)
		{
			// Up steps to the previous index and wraps 0 to the last; Down wraps the last index
			// back to 0.
			_keyDisplacement--;
			
			if(_keyDisplacement < 0)
			{ 
				_keyDisplacement = _numButtons - 1; 
			}
			
			updateSelection = true;
		}
		else if(key == KeyCode.DownArrow)
		{
			_keyDisplacement++;
			
			if(_keyDisplacement >= _numButtons)
			{
				_keyDisplacement = 0; 
			}
			
			updateSelection = true;
		}
		
		if(updateSelection)
		{
			_selectedButton = _keyDisplacement;
			_animTimer.Start(_animDuration);
		}
	}

	public void HandlePressed()
	{
		_buttons[_selectedButton].HandlePressed();
	}

	private void refresh()
	{
		float angle = 0f;
		
		for(int i = 0; i < _numButtons; i++)
		{
			angle = _rotation - (i*_delta);
			_v.x = _center.x + _radius * Mathf.Cos(angle);
			_v.y = _center.y + _radius * Mathf.Sin(angle);
            
			_buttons[i].transform.localPosition = _v;
		}
	}
}
