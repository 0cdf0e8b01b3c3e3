// Stand-in for the EZ GUI toolkit: sprites (SpriteBase, PackedSprite, SimpleSprite) and SpriteText.
// Nothing is drawn. Sprites keep their size, colour, camera and hidden flag; a text keeps what it is
// given (its hidden flag aside) and measures itself plainly, one character size per character and
// per line.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	public float width;
	public float height;
	public bool hideAtStart;

	private Color _color = Color.white;
	private Camera _renderCamera;
	private bool _hidden;

	public Color Color
	{
		get { return _color; }
		set { SetColor(value); }
	}

	public Camera RenderCamera
	{
		get { return _renderCamera; }
		set { _renderCamera = value; }
	}

	protected void Start()
	{
		if (hideAtStart)
		{
			Hide(true);
		}
	}

	public void SetColor(Color c)
	{
		_color = c;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetCamera(Camera c)
	{
		_renderCamera = c;
	}

	public void Hide(bool tf)
	{
		_hidden = tf;
	}

	public bool IsHidden()
	{
		return _hidden;
	}
}

/// <summary>
/// A sprite with animations; no frame is ever shown, so playing one changes nothing.
/// </summary>
public class PackedSprite : SpriteBase
{
	public void PlayAnim(int index, int frame)
	{
	}

	public void PlayAnim(string name)
	{
	}

	public void DoAnim(string name)
	{
	}

	public void PauseAnim()
	{
	}
}

public class SimpleSprite : SpriteBase
{
}

public class SpriteText : MonoBehaviour
{
	public enum Anchor_Pos
	{
		Upper_Right
	}

	public Camera renderCamera;

	private string _text = string.Empty;
	private Color _color = Color.white;
	private Anchor_Pos _anchor;
	private float _characterSize = 1f;

	public string Text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color Color
	{
		get { return _color; }
		set { SetColor(value); }
	}

	public Anchor_Pos Anchor
	{
		get { return _anchor; }
		set { _anchor = value; }
	}

	public Camera RenderCamera
	{
		get { return renderCamera; }
		set { renderCamera = value; }
	}

	/// <summary>
	/// Height of one line in world units.
	/// </summary>
	public float LineSpan
	{
		get { return _characterSize; }
	}

	/// <summary>
	/// Width of the longest line in world units.
	/// </summary>
	public float TotalWidth
	{
		get
		{
			int longest = 0;
			foreach (string line in _text.Split('\n'))
			{
				longest = Mathf.Max(longest, line.Length);
			}
			return longest * _characterSize;
		}
	}

	// Builds the mesh in the toolkit; here there is no mesh.
	public void Start()
	{
	}

	public void UpdateMesh()
	{
	}

	public void SetColor(Color c)
	{
		_color = c;
	}

	public void SetCharacterSize(float size)
	{
		_characterSize = size;
	}

	// Hides the mesh in the toolkit; here there is no mesh.
	public void Hide(bool tf)
	{
	}

	public int GetDisplayLineCount()
	{
		return _text.Split('\n').Length;
	}

	/// <summary>
	/// World position of the character at charIndex: one character size right per column, one line
	/// span down per line from the text's position.
	/// </summary>
	public Vector3 GetInsertionPointPos(int charIndex)
	{
		int line = 0;
		int column = 0;
		for (int i = 0; i < charIndex && i < _text.Length; i++)
		{
			if (_text[i] == '\n')
			{
				line++;
				column = 0;
			}
			else
			{
				column++;
			}
		}
		return transform.position + Vector3.right * (column * _characterSize) + Vector3.down * (line * LineSpan);
	}
}
