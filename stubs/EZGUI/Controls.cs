// Stand-in for the EZ GUI toolkit: controls (UIButton, UIBtnChangePanel, UIBtnWWW, UIListButton,
// UIListItem), their pointer info and input delegate. There is no touch input of its own: Tap() is
// the one way in. A tap on an enabled control runs its input delegates with a TAP pointer, then a
// button calls methodToInvoke by name on scriptWithMethodToInvoke; a change-panel button then
// brings in its panel, a link button opens its URL.
using System;
using System.Reflection;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		TAP
	}

	public INPUT_EVENT evt;
	public AutoSpriteControlBase targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIListObject
{
	GameObject gameObject { get; }
	int Index { get; set; }
}

/// <summary>
/// Common base of the tappable controls.
/// </summary>
public class AutoSpriteControlBase : SpriteBase
{
	public bool controlIsEnabled = true;

	private EZInputDelegate _inputDelegate;

	public void AddInputDelegate(EZInputDelegate del)
	{
		_inputDelegate += del;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		_inputDelegate = del;
	}

	/// <summary>
	/// A tap on this control, as the finger would give it.
	/// </summary>
	public void Tap()
	{
		// A finger reaches a control through its collider, when it has one.
		if (!controlIsEnabled || (collider != null && !collider.enabled))
		{
			return;
		}

		POINTER_INFO ptr = new POINTER_INFO();
		ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
		ptr.targetObj = this;

		if (_inputDelegate != null)
		{
			_inputDelegate(ref ptr);
		}

		Tapped();
	}

	protected virtual void Tapped()
	{
	}
}

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public AudioSource soundOnClick;

	private CONTROL_STATE _controlState;

	public CONTROL_STATE controlState { get { return _controlState; } }

	public void SetControlState(CONTROL_STATE s)
	{
		_controlState = s;
	}

	protected override void Tapped()
	{
		if (soundOnClick != null)
		{
			soundOnClick.Play();
		}

		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
		{
			return;
		}

		// By name, at any access level, as the toolkit's inspector wiring calls it.
		for (Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(methodToInvoke, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null)
			{
				try
				{
					method.Invoke(scriptWithMethodToInvoke, null);
				}
				catch (TargetInvocationException e)
				{
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return;
			}
		}
	}
}

public class UIBtnChangePanel : UIButton
{
	// Name of the panel brought in by a tap.
	public string changeToPanel = string.Empty;

	protected override void Tapped()
	{
		base.Tapped();

		// The panel manager above the button, or else the toolkit's one.
		UIPanelManager manager = null;
		for (Transform t = transform; t != null && manager == null; t = t.parent)
		{
			manager = t.GetComponent<UIPanelManager>();
		}
		if (manager == null)
		{
			manager = UIPanelManager.instance;
		}

		if (manager != null)
		{
			manager.BringIn(changeToPanel);
		}
	}
}

public class UIBtnWWW : UIButton
{
	public string URL = string.Empty;

	protected override void Tapped()
	{
		base.Tapped();
		Application.OpenURL(URL);
	}
}

public class UIListButton : UIButton, IUIListObject
{
	private int _index;

	public int Index
	{
		get { return _index; }
		set { _index = value; }
	}
}

// A list item is a list button: WorldMenu takes the same items as both.
public class UIListItem : UIListButton
{
}
