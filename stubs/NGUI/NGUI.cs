// Stand-in for the NGUI interface library: plain components holding what the game sets and reads
// (label text, widget colour and size, sprite fill, button state and onClick, input value).
// Nothing is drawn; the start (host/) prints label texts and calls button handlers.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;

	/// <summary>Size of the printed text: half a font size per character, one line.</summary>
	public Vector2 printedSize
	{
		get { return new Vector2((text ?? "").Length * fontSize * 0.5f, fontSize); }
	}
}

public class UIInput : MonoBehaviour
{
	public string defaultText = "";
	public string value = "";
}

public class EventDelegate
{
	private readonly MonoBehaviour _target;
	private readonly string _methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		_target = target;
		_methodName = methodName;
	}

	public void Execute() { Engine.Call(_target, _methodName); }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color defaultColor = Color.white;
	public State state = State.Normal;

	public void UpdateColor(bool instant)
	{
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = state == State.Disabled ? Color.gray : defaultColor;
	}
}

public class UIButton : UIButtonColor
{
	private bool _isEnabled = true;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public UICamera.MouseOrTouch Touch = new UICamera.MouseOrTouch();

	public bool isEnabled
	{
		get { return _isEnabled; }
		set { _isEnabled = value; state = value ? State.Normal : State.Disabled; }
	}

	/// <summary>A click runs every onClick delegate while the button is enabled.</summary>
	public void OnClick()
	{
		if (!_isEnabled) return;
		foreach (var d in onClick.ToArray()) d.Execute();
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public float mouseDragThreshold = 4f;
	public float touchDragThreshold = 40f;
}

public class UIKeyNavigation : MonoBehaviour
{
	public bool startsSelected;
}

public static class NGUITools
{
	public static float soundVolume = 1f;
}
