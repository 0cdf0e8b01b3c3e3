// Small makers for the scene builders: objects, panels, buttons, texts, prefabs and blank art.
using System;
using UnityEngine;

public static class Parts
{
	/// <summary>
	/// With a null parent the object stays at the scene root; the components are added in the order
	/// they are given.
	/// </summary>
	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The new object gets only this one component, which is returned.
	/// </summary>
	public static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// A prefab: kept outside the scene, only copied by Instantiate.
	public static GameObject Prefab(string name, params Type[] components)
	{
		// The object comes from EngineHost.NewPrefab instead of a new GameObject, so it is not
		// created under the scene.
		GameObject go = EngineHost.NewPrefab(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	// A panel under its manager; only the manager's first panel starts shown.
	public static GameObject Panel(UIPanelManager manager, string name)
	{
		GameObject panel = Make(name, manager.transform, typeof(UIPanel));
		// A childCount of 1 right after the add means this is the manager's first panel, which
		// starts active; later panels start inactive.
		panel.active = manager.transform.childCount == 1;
		return panel;
	}

	public static T Button<T>(Transform parent, string name, MonoBehaviour script, string method) where T : UIButton
	{
		T button = Make<T>(name, parent);
		button.scriptWithMethodToInvoke = script;
		// A null method is stored as an empty string, as when PanelButton passes null.
		button.methodToInvoke = method ?? string.Empty;
		return button;
	}

	public static UIButton Button(Transform parent, string name, MonoBehaviour script, string method)
	{
		return Button<UIButton>(parent, name, script, method);
	}

	public static UIBtnChangePanel PanelButton(Transform parent, string name, string panel)
	{
		// No script or method is set; the button only switches to the named panel.
		UIBtnChangePanel button = Button<UIBtnChangePanel>(parent, name, null, null);
		button.changeToPanel = panel;
		return button;
	}

	public static SpriteText Text(Transform parent, string name, string text)
	{
		SpriteText sprite = Make<SpriteText>(name, parent);
		sprite.Text = text;
		return sprite;
	}

	public static AudioClip Clip(string name)
	{
		// The clip is blank, with only its name set.
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	public static Camera Camera(string name, string tag)
	{
		Camera cam = Make<Camera>(name, null);
		// Scenes look up cameras by this tag, for example MainCamera.
		cam.tag = tag;
		return cam;
	}
}
