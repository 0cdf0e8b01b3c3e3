// Stand-in for the iTween tween library: a tween is an iTween component added to the target that
// steps in Update with Time.deltaTime ("time", "easetype", "looptype", "name"), then sends
// "oncomplete" by name to its own object; ValueTo sends "onupdate" with the current float each
// frame. Keys are read case-insensitively. It holds the keys src/ uses ("path" for MoveTo, "scale"
// for ScaleTo, "z" for RotateFrom, "from" and "to" for ValueTo; "orienttopath" is passed and
// ignored), and only the calls and ease names that src/ uses.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutSine,
		easeInOutCubic,
		easeOutElastic
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private string _type;
	private Hashtable _args;
	private string _tweenName;
	private float _time;
	private EaseType _easeType;
	private LoopType _loopType;

	private bool _ready;
	private bool _started;
	private bool _done;
	private bool _reverse;
	private float _runningTime;

	private Vector3[] _path;
	private Vector3 _fromVector;
	private Vector3 _toVector;
	private Color _fromColor;
	private Color _toColor;
	private object _fromValue;
	private object _toValue;

	#region Tweens

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Moves along "path"; when the object is not at the first point it starts from where it is.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", args);
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time)
	{
		iTween tween = Launch(target, "move", Hash("time", time));
		tween._path = new Vector3[] { position, target.transform.position };
		tween._ready = true;
		tween.Apply(0f);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		iTween tween = Launch(target, "scale", Hash("time", time));
		tween._fromVector = scale;
		tween._toVector = target.transform.localScale;
		tween._ready = true;
		tween.Apply(0f);
	}

	/// <summary>
	/// Jumps to the angle given by "z" (x and y kept) and tweens back to the current angles.
	/// </summary>
	public static void RotateFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "rotate", args);
		Vector3 current = target.transform.eulerAngles;
		Vector3 from = current;
		if (tween._args.Contains("z")) from.z = ToFloat(tween._args["z"]);
		tween._fromVector = from;
		tween._toVector = current;
		tween._ready = true;
		tween.Apply(0f);
	}

	/// <summary>
	/// Tweens the renderer's material colour of the object and of each of its children.
	/// </summary>
	public static void ColorTo(GameObject target, Color color, float time)
	{
		iTween tween = Launch(target, "color", Hash("time", time));
		tween._toColor = color;
		for (int i = 0; i < target.transform.GetChildCount(); i++)
		{
			ColorTo(target.transform.GetChild(i).gameObject, color, time);
		}
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		iTween tween = Launch(target, "audio", Hash("time", time));
		tween._toVector = new Vector3(volume, pitch, 0f);
	}

	/// <summary>
	/// Tweens "from" to "to" (floats) and sends "onupdate" with the value each frame.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, "value", args);
		tween._fromValue = tween._args["from"];
		tween._toValue = tween._args["to"];
		tween._ready = true;
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (tween._tweenName == name)
			{
				tween.Stop();
			}
		}
	}

	#endregion

	#region Paths

	/// <summary>
	/// Catmull-Rom through the points, t from 0 at the first point to 1 at the last, each section
	/// taking an equal share of t.
	/// </summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1)
		{
			return path[0];
		}
		Vector3[] points = new Vector3[path.Length + 2];
		Array.Copy(path, 0, points, 1, path.Length);
		points[0] = path[0] + (path[0] - path[1]);
		points[points.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);

		int sections = path.Length - 1;
		int current = Mathf.Clamp(Mathf.FloorToInt(percent * sections), 0, sections - 1);
		float u = percent * sections - current;
		Vector3 a = points[current];
		Vector3 b = points[current + 1];
		Vector3 c = points[current + 2];
		Vector3 d = points[current + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}

	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
		{
			points[i] = path[i].position;
		}
		return PointOnPath(points, percent);
	}

	/// <summary>
	/// Draws editor gizmos in the engine; nothing to draw here.
	/// </summary>
	public static void DrawPath(Vector3[] path)
	{
	}

	#endregion

	#region Running

	/// <summary>
	/// Adds the tween component; an older running tween of the same kind on the object stops
	/// (value tweens run side by side).
	/// </summary>
	private static iTween Launch(GameObject target, string type, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLower()] = entry.Value;
		}

		if (type != "value")
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (other._type == type)
				{
					other.Stop();
				}
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween._type = type;
		tween._args = clean;
		tween._tweenName = clean.Contains("name") ? (string)clean["name"] : null;
		tween._time = clean.Contains("time") ? ToFloat(clean["time"]) : 1f;
		tween._easeType = clean.Contains("easetype") ? ParseEnum<EaseType>(clean["easetype"]) : EaseType.linear;
		tween._loopType = clean.Contains("looptype") ? ParseEnum<LoopType>(clean["looptype"]) : LoopType.none;
		return tween;
	}

	private void Update()
	{
		if (_done)
		{
			return;
		}
		if (!_started)
		{
			Begin();
		}

		_runningTime += Time.deltaTime;
		float percent = _time > 0f ? Mathf.Clamp01(_runningTime / _time) : 1f;
		Apply(Ease(_reverse ? 1f - percent : percent));
		if (percent < 1f)
		{
			return;
		}

		switch (_loopType)
		{
			case LoopType.loop:
				_runningTime = 0f;
				break;
			case LoopType.pingPong:
				_reverse = !_reverse;
				_runningTime = 0f;
				break;
			default:
				Stop();
				CallBack("oncomplete", null);
				break;
		}
	}

	/// <summary>
	/// Reads the start values of a "to" tween when it starts.
	/// </summary>
	private void Begin()
	{
		_started = true;
		if (!_ready)
		{
			switch (_type)
			{
				case "move":
					Vector3 current = transform.position;
					Vector3[] path = (Vector3[])_args["path"];
					if (path[0] != current)
					{
						_path = new Vector3[path.Length + 1];
						_path[0] = current;
						Array.Copy(path, 0, _path, 1, path.Length);
					}
					else
					{
						_path = (Vector3[])path.Clone();
					}
					break;
				case "scale":
					_fromVector = transform.localScale;
					_toVector = (Vector3)_args["scale"];
					break;
				case "color":
					_fromColor = renderer != null ? renderer.material.color : _toColor;
					break;
				case "audio":
					_fromVector = audio != null ? new Vector3(audio.volume, audio.pitch, 0f) : _toVector;
					break;
			}
			_ready = true;
		}
	}

	private void Apply(float p)
	{
		switch (_type)
		{
			case "move":
				transform.position = PointOnPath(_path, p);
				break;
			case "scale":
				transform.localScale = _fromVector + (_toVector - _fromVector) * p;
				break;
			case "rotate":
				transform.eulerAngles = _fromVector + (_toVector - _fromVector) * p;
				break;
			case "color":
				if (renderer != null)
				{
					renderer.material.color = _fromColor + (_toColor - _fromColor) * p;
				}
				break;
			case "audio":
				if (audio != null)
				{
					audio.volume = _fromVector.x + (_toVector.x - _fromVector.x) * p;
					audio.pitch = _fromVector.y + (_toVector.y - _fromVector.y) * p;
				}
				break;
			case "value":
				float from = ToFloat(_fromValue);
				CallBack("onupdate", from + (ToFloat(_toValue) - from) * p);
				break;
		}
	}

	private float Ease(float p)
	{
		switch (_easeType)
		{
			case EaseType.easeInOutSine:
				return -0.5f * (Mathf.Cos(Mathf.PI * p) - 1f);
			case EaseType.easeInOutCubic:
				return p < 0.5f ? 4f * p * p * p : 1f - Mathf.Pow(2f - 2f * p, 3f) / 2f;
			case EaseType.easeOutElastic:
				if (p <= 0f || p >= 1f)
				{
					return p;
				}
				return Mathf.Pow(2f, -10f * p) * Mathf.Sin((p * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
			default:
				return p;
		}
	}

	/// <summary>
	/// Sends the method named by the key to this object with the given value.
	/// </summary>
	private void CallBack(string key, object value)
	{
		if (!_args.Contains(key))
		{
			return;
		}
		gameObject.SendMessage((string)_args[key], value, SendMessageOptions.DontRequireReceiver);
	}

	private void Stop()
	{
		if (_done)
		{
			return;
		}
		_done = true;
		enabled = false;
		Destroy(this);
	}

	private static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}

	private static T ParseEnum<T>(object value) where T : struct
	{
		if (value is T)
		{
			return (T)value;
		}
		T result;
		Enum.TryParse<T>(value.ToString(), true, out result);
		return result;
	}

	#endregion
}
