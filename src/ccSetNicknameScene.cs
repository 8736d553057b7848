/*
 * Lets the player enter or edit a nickname, enabling Next only for non-empty text, and shifts the
 * input up while the on-screen keyboard is visible. HandleNext stores the name in the profile and
 * pushes the scene held in the static NextScene, which callers must set first.
 */
using UnityEngine;

public class ccSetNicknameScene : ccScene
{
	#region Public variables
	public static string NextScene;
	
	public UILabel NicknameLabel;
	public UIButton NextButton;
	public UIInput NicknameInput;
	public ccTranslateTransform Animation_ShiftUp;
	public ccTranslateTransform Animation_ShiftDown;
	#endregion
	
	#region Private variables
	private bool _isNicknameInputShiftedUp;
	#endregion

	#region MonoBehaviour methods
	public override void Awake()
	{
		ShouldExcludeFromSceneStack = true;

		base.Awake();
	}

	public override void Start()
	{
		string nickname = ccProfile.Nickname;
		
		if (!string.IsNullOrEmpty(nickname))
		{
			NextButton.isEnabled = true;
			NicknameInput.defaultText = nickname;
			NicknameInput.value = nickname;
		}
		else
		{
			NicknameLabel.text = "ENTER NICKNAME";
		}

		Animation_ShiftUp.Completed += (ccTransformBase transform) => 
		{
			_isNicknameInputShiftedUp = true;
		};

		Animation_ShiftDown.Completed += (ccTransformBase transform) =>
		{
			_isNicknameInputShiftedUp = false;
		};
	}

	public override void Update()
	{
		if (TouchScreenKeyboard.visible)
		{
			// The flag flips only when an animation completes, so the IsPlaying checks keep each
			// frame from restarting a shift already under way.
			if (!_isNicknameInputShiftedUp && !Animation_ShiftUp.IsPlaying)
			{
				Animation_ShiftUp.PlayImmediate ();
			}
		}
		else
		{
			if (_isNicknameInputShiftedUp && !Animation_ShiftDown.IsPlaying)
			{
				Animation_ShiftDown.PlayImmediate();
			}
		}
	}

	public void HandleSubmitNickname()
	{
		HandleNext();
	}
	
	public void HandleNicknameTextChange()
	{
		string nickname = NicknameInput.value;
		NextButton.isEnabled = !string.IsNullOrEmpty(nickname);
	}

	public void HandleNext()
	{
		string nickname = NicknameInput.value;
		
		// An empty entry leaves the stored nickname unchanged but still moves on.
		if (!string.IsNullOrEmpty(nickname))
		{
			ccProfile.Nickname = nickname;
		}

		ccSceneManager.Instance.Push(this, NextScene);
	}
	#endregion
}
