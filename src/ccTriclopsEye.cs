/*
 * Places an eye and its pupil above a parent object each frame, after movement. In the Normal
 * state with facing disabled, the pupil sits PupilRadius toward the ball and the eye shifts
 * Offset.x to that side. With facing enabled, both follow the sign of Facing; other states center
 * the pupil. Setting State swaps the pupil sprite and tints the cornea grey while sleeping.
 */
using UnityEngine;

public class ccTriclopsEye : MonoBehaviour {

	public Sprite PupilSprite_Normal;
	public Sprite PupilSprite_Dazed;
	public Sprite PupilSprite_Sleep;
	public GameObject Ball;
	public GameObject Parent;
	public Vector2 Offset;

	public GameObject Pupil;
	public float PupilRadius;

	public bool IsFacingEnabled;
	public int Facing;

	public bool IsDazed { get { return _state == ccTriclopsEyeState.Daze; } }
	public ccTriclopsEyeState State {
		get { return _state; }
		set {
			_state = value;
			refresh();
		}
	}
	ccTriclopsEyeState _state;

	SpriteRenderer _corneaSpriteRenderer;
	SpriteRenderer _pupilSpriteRenderer;
	Quaternion _rotation = Quaternion.Euler(0f, 0f, 0f);
	Color _sleepColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	public void Awake() {
		_corneaSpriteRenderer = GetComponent<SpriteRenderer>();
		_pupilSpriteRenderer = Pupil.GetComponent<SpriteRenderer>();
		Ball = GameObject.FindGameObjectWithTag("game:ball");
	}
	
	Vector3 _v1, _v2; // _v1 is local reserved, _v2 global reserved
	public void LateUpdate() {
		if(_state != ccTriclopsEyeState.Normal || IsFacingEnabled) {
			_v1 = Vector2.zero;
		} else {
			_v1 = Ball.transform.position - Parent.transform.position;
			_v1 = PupilRadius * _v1.normalized;
		}

		_v2 = Parent.transform.position;
		_v2.y += Offset.y;

		if(IsFacingEnabled) {
			_v1.x = Mathf.Sign(Facing) * PupilRadius; _v1.y = 0f;
			_v2.x += Mathf.Sign(Facing) * Offset.x;
		} else if(_state == ccTriclopsEyeState.Normal) {
			_v2.x += Mathf.Sign(_v1.x) * Offset.x;
		}

		transform.position = _v2;
		// Resets rotation each frame, so the eye is never rotated.
		transform.rotation = _rotation;
		Pupil.transform.position = _v1 + _v2;
	}

	void refresh() {
		// Resets the tint first, so leaving Sleep restores the white cornea.
		_corneaSpriteRenderer.color = Color.white;
		
		switch(_state) {
			case ccTriclopsEyeState.Daze: _pupilSpriteRenderer.sprite = PupilSprite_Dazed; break;
			case ccTriclopsEyeState.Sleep: _corneaSpriteRenderer.color = _sleepColor;
				_pupilSpriteRenderer.sprite = PupilSprite_Sleep; break;
			default:_pupilSpriteRenderer.sprite = PupilSprite_Normal; break;
		}
	}
}
