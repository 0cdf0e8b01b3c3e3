// Stand-in for the EZ GUI toolkit: UIManager with its UI cameras (EZCameraSettings) and
// EZScreenPlacement. The manager only keeps the camera list; input reaches controls through their
// Tap(). A placement puts its object at a pixel offset from a screen edge through its camera.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EZCameraSettings
{
	public Camera camera;
	public int mask;
}

public class UIManager : MonoBehaviour
{
	private static UIManager _instance;

	public EZCameraSettings[] uiCameras = new EZCameraSettings[] { new EZCameraSettings() };

	/// <summary>
	/// The first manager woken that still exists.
	/// </summary>
	public static UIManager instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
	}

	/// <summary>
	/// Puts the camera into uiCameras at index.
	/// </summary>
	public void AddCamera(Camera cam, int mask, float depth, int index)
	{
		EZCameraSettings settings = new EZCameraSettings();
		settings.camera = cam;
		settings.mask = mask;

		List<EZCameraSettings> cameras = new List<EZCameraSettings>(uiCameras);
		cameras.Insert(index, settings);
		uiCameras = cameras.ToArray();
	}
}

public class EZScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN
	{
		SCREEN_LEFT,
		SCREEN_RIGHT
	}

	public enum VERTICAL_ALIGN
	{
		SCREEN_BOTTOM,
		SCREEN_TOP
	}

	[System.Serializable]
	public class RelativeTo
	{
		public HORIZONTAL_ALIGN horizontal;
		public VERTICAL_ALIGN vertical;

		public void Copy(RelativeTo rt)
		{
			horizontal = rt.horizontal;
			vertical = rt.vertical;
		}
	}

	public Camera renderCamera;
	// Pixels from the edges named by relativeTo; z is the distance from the camera.
	public Vector3 screenPos = Vector3.zero;
	public RelativeTo relativeTo = new RelativeTo();

	public Camera RenderCamera
	{
		get { return renderCamera; }
		set { renderCamera = value; }
	}

	void Start()
	{
		PositionOnScreen();
	}

	public void PositionOnScreen()
	{
		Camera cam = renderCamera != null ? renderCamera : Camera.main;
		if (cam == null)
		{
			return;
		}

		Vector3 point = screenPos;
		if (relativeTo.horizontal == HORIZONTAL_ALIGN.SCREEN_RIGHT)
		{
			point.x += Screen.width;
		}
		if (relativeTo.vertical == VERTICAL_ALIGN.SCREEN_TOP)
		{
			point.y += Screen.height;
		}
		transform.position = cam.ScreenToWorldPoint(point);
	}
}
