// Stand-in for the EZ GUI toolkit: panels (UIPanelBase, UIPanel) and UIPanelManager. A panel is a
// GameObject under its manager, found by its name. Bringing one in dismisses the current one
// (deactivated with its children) and activates the new one with its children, so their
// components get OnDisable and OnEnable; there are no transitions, so all of it happens at once.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
	private static UIPanelManager _instance;

	private UIPanelBase _currentPanel;

	/// <summary>
	/// The first manager woken that still exists.
	/// </summary>
	public static UIPanelManager instance
	{
		get { return _instance; }
	}

	public UIPanelBase CurrentPanel
	{
		get { return _currentPanel; }
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}

		// A panel left active in the scene is the one showing.
		UIPanelBase[] shown = GetComponentsInChildren<UIPanelBase>();
		if (shown.Length > 0)
		{
			_currentPanel = shown[0];
		}
	}

	public void BringIn(string panelName)
	{
		foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
		{
			if (panel.name == panelName)
			{
				BringIn(panel);
				return;
			}
		}
	}

	public void BringIn(UIPanelBase panel)
	{
		// The panel already shown stays as it is.
		if (_currentPanel == panel && panel.gameObject.active)
		{
			return;
		}
		if (_currentPanel != null && _currentPanel != panel)
		{
			_currentPanel.gameObject.SetActiveRecursively(false);
		}
		_currentPanel = panel;
		panel.gameObject.SetActiveRecursively(true);
	}

	public void BringInImmediate(string panelName)
	{
		BringIn(panelName);
	}

	public void Dismiss()
	{
		if (_currentPanel != null)
		{
			_currentPanel.gameObject.SetActiveRecursively(false);
		}
		_currentPanel = null;
	}
}
