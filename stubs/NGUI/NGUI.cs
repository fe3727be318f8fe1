// Stand-in for the NGUI user-interface plug-in: widgets, sprites, labels, buttons, the progress bar
// and tweens, with only the members the scripts call. Nothing is drawn; the host prints the widgets
// as text.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public void SetDimensions(int w, int h) { width = w; height = h; }
}

public class UISprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public string spriteName = string.Empty;
	public Flip flip;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public string text = string.Empty;
	public int fontSize = 40;
	public Effect effectStyle;
	public NGUIText.Alignment alignment;
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }
	/// <summary>
	/// Empty in this stub, unlike NGUI, where a state change moves the button to that state's
	/// colour.
	/// </summary>
	public void SetState(State value, bool instant) { }
}

public class UIButton : UIButtonColor
{
	bool buttonEnabled = true;
	/// <summary>The handlers the scene wires to the button, run by a click.</summary>
	public List<Action> onClick = new List<Action>();
	public bool isEnabled
	{
		get { return buttonEnabled; }
		set { buttonEnabled = value; SetState(value ? State.Normal : State.Disabled, true); }
	}
	/// <summary>Whether a touch reaches it: active, enabled and isEnabled.</summary>
	public bool Answers { get { return gameObject.activeInHierarchy && enabled && buttonEnabled; } }
	/// <summary>A touch: runs the handlers only while the button answers.</summary>
	public bool Click()
	{
		if (!Answers) return false;
		foreach (var handler in onClick.ToArray()) handler();
		return true;
	}
}

public class UIProgressBar : MonoBehaviour
{
	float barValue;
	public float value { get { return barValue; } set { barValue = Mathf.Clamp01(value); } }
}

public class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style;
	public float duration = 1f;
	public List<Action> onFinished = new List<Action>();
	float factor, direction = 1f;

	protected virtual void OnEnable() { if (direction > 0) factor = 0f; }

	void Update()
	{
		// The factor grows linearly here and is applied as it is, unlike NGUI's tweener, which
		// passes it through its animation curve.
		factor += direction * Time.deltaTime / Mathf.Clamp(duration, 1e-4f, float.MaxValue);
		bool finished = factor >= 1f || factor <= 0f;
		if (finished && style == Style.PingPong) { factor = Mathf.Clamp01(factor); direction = -direction; }
		else if (finished && style == Style.Loop) factor = direction > 0 ? 0f : 1f;
		Apply(Mathf.Clamp01(factor));
		if (!finished) return;
		if (style == Style.Once) { enabled = false; direction = 1f; }
		foreach (var handler in onFinished.ToArray()) handler();
	}

	public void PlayReverse()
	{
		direction = -1f;
		factor = Mathf.Clamp01(factor == 0f ? 1f : factor);
		enabled = true;
	}

	protected virtual void Apply(float t) { }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float t)
	{
		Vector3 e = Vector3.Lerp(from, to, t);
		transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Apply(float t)
	{
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * t;
	}
}
