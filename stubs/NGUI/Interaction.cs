// NGUI replacement: buttons, toggles, event listeners, bars, inputs, popup lists and drag-drop; they answer the messages UICamera sends.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	protected State mState;
	GameObject mTweenTarget;
	Color mDefaultColor;
	bool mInitDone;

	public GameObject tweenTarget { get { Init(); return mTweenTarget; } set { mTweenTarget = value; } }
	protected UIWidget Widget { get { UIWidget[] w = tweenTarget != null ? tweenTarget.GetComponents<UIWidget>() : new UIWidget[0]; return w.Length > 0 ? w[0] : null; } }

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; if (mState == State.Normal) UpdateColor(); }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (mTweenTarget == null) mTweenTarget = gameObject;
		UIWidget w = Widget;
		mDefaultColor = w != null ? w.color : Color.white;
	}

	public virtual void SetState(State state, bool instant)
	{
		Init();
		if (mState == state) return;
		mState = state;
		UpdateColor();
	}

	void UpdateColor()
	{
		UIWidget w = Widget;
		if (w != null) w.color = mState == State.Hover ? hover : mState == State.Pressed ? pressed : mState == State.Disabled ? disabledColor : mDefaultColor;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public string hoverSprite, pressedSprite, disabledSprite;
	string mNormalSprite;

	UISprite Sprite { get { return Widget as UISprite; } }

	public string normalSprite
	{
		get { if (mNormalSprite == null && Sprite != null) mNormalSprite = Sprite.spriteName; return mNormalSprite; }
		set { mNormalSprite = value; if (Sprite != null && !string.IsNullOrEmpty(value) && mState == State.Normal) Sprite.spriteName = value; }
	}

	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public override void SetState(State state, bool instant)
	{
		string normal = normalSprite;
		base.SetState(state, instant);
		UISprite sp = Sprite;
		if (sp == null) return;
		string s = state == State.Normal ? normal : state == State.Hover ? (string.IsNullOrEmpty(hoverSprite) ? normal : hoverSprite) : state == State.Pressed ? pressedSprite : disabledSprite;
		if (!string.IsNullOrEmpty(s)) sp.spriteName = s;
	}

	protected override void OnPress(bool isPressed)
	{
		base.OnPress(isPressed);
		if (isEnabled) EventDelegate.Execute(onPress);
	}

	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIButtonScale : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();

	public int group;
	public bool startsActive;
	public bool optionCanBeNone;
	public bool mValue;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[System.NonSerialized] bool mStarted;

	public bool value
	{
		get { return mValue; }
		set { if (!mStarted || group == 0 || value || optionCanBeNone) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// A toggle switched on before it starts (startsActive, value, or mValue written directly) tells its onChange as it starts;
	// mValue written after that changes the toggle silently.
	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (!startsActive && !mValue) return;
		mValue = false;
		Set(true);
	}

	void OnClick() { if (enabled) value = !value; }

	// before its start a toggle only keeps the state, which it tells as it starts
	public void Set(bool state)
	{
		if (!mStarted) { mValue = state; return; }
		if (mValue == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mValue = state;
		EventDelegate.Execute(onChange);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	void Run(List<EventDelegate> l)
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(l);
		current = null;
	}

	void OnHover(bool isOver) { Run(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }
	void OnClick() { Run(onClick); }
	void OnDoubleClick() { Run(onDoubleClick); }
	void OnDragStart() { Run(onDragStart); }
	void OnDragEnd() { Run(onDragEnd); }
	void OnDragOver(GameObject go) { Run(onDragOver); }
	void OnDragOut(GameObject go) { Run(onDragOut); }
	void OnDrag(Vector2 delta) { Run(onDrag); }
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current != null) return;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string savedAs;
	public bool hideInput;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue = "";
	string mDefaultText = "";

	public bool isSelected { get { return UICamera.selectedObject == gameObject; } set { if (value) UICamera.selectedObject = gameObject; else if (isSelected) UICamera.selectedObject = null; } }

	public string defaultText { get { return mDefaultText; } set { mDefaultText = value; UpdateLabel(); } }

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			UpdateLabel();
			EventDelegate.Execute(onChange);
		}
	}

	void Start()
	{
		if (string.IsNullOrEmpty(mValue) && !string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
	}

	void UpdateLabel() { if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue; }

	public void SaveValue()
	{
		if (string.IsNullOrEmpty(savedAs)) return;
		if (string.IsNullOrEmpty(mValue)) PlayerPrefs.DeleteKey(savedAs);
		else PlayerPrefs.SetString(savedAs, mValue);
	}
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList prev = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = prev;
		}
	}
}

public class UIDragDropContainer : MonoBehaviour { }

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mTrans;
	protected Transform mParent;

	protected virtual void Start() { mTrans = transform; }

	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		mParent = mTrans.parent;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		UIDragDropContainer c = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		mTrans.parent = c != null ? c.transform : mParent;
		mParent = mTrans.parent;
	}
}
