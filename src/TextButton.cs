using UnityEngine;

/// <summary>
/// A button with a text label (m_text, a TextMesh child centred on the button) whose colour follows
/// the button's state: default, mouse over, pressed, disabled.
/// </summary>
public class TextButton : Button
{
	public TextMesh m_text;

	public Color m_defaultColor = Color.white;
	public Color m_overColor = Color.white;
	public Color m_pressedColor = Color.white;
	public Color m_disableColor = Color.white;

	/// <summary>
	/// Box the label is fitted into by Autoalign.
	/// </summary>
	public float alignWidth
	{
		get;
		set;
	}

	public float alignHeight
	{
		get;
		set;
	}

	public static new TextButton Create(string name, Shader shader, Texture texture, Vector2 size)
	{
		TextButton button = Build<TextButton>(name, shader, texture, Vector2.zero, size);
		GameObject label = new GameObject("text");
		label.transform.parent = button.transform;
		label.transform.localPosition = new Vector3(size.x / 2, size.y / 2, -1);
		button.m_text = label.AddComponent<TextMesh>();
		button.m_text.anchor = TextAnchor.MiddleCenter;
		button.m_text.alignment = TextAlignment.Center;
		return button;
	}

	public override void Awake()
	{
		base.Awake();
		if (m_text == null)
		{
			m_text = GetComponentInChildren<TextMesh>();
		}
	}

	/// <summary>
	/// Wraps and scales the label into alignWidth x alignHeight.
	/// </summary>
	public void Autoalign()
	{
		m_text.AlignWords(alignWidth, alignHeight);
	}

	private void SetTextColor(Color c)
	{
		if (m_text != null)
		{
			Renderer r = m_text.GetComponent<Renderer>();
			if (r != null && r.sharedMaterial != null)
			{
				r.sharedMaterial.color = c;
			}
		}
	}

	public override void Enable()
	{
		base.Enable();
		SetTextColor(mouseOver ? m_overColor : m_defaultColor);
	}

	public override void Disable()
	{
		base.Disable();
		SetTextColor(m_disableColor);
	}

	public override void MouseEntered(Vector2 p)
	{
		base.MouseEntered(p);
		if (isEnabled && !frozen)
		{
			SetTextColor(m_overColor);
		}
	}

	public override void MouseLeft(Vector2 p)
	{
		base.MouseLeft(p);
		if (isEnabled)
		{
			SetTextColor(m_defaultColor);
		}
	}

	public override void LeftMouseDown(Vector2 p)
	{
		base.LeftMouseDown(p);
		if (isEnabled && !frozen)
		{
			SetTextColor(m_pressedColor);
		}
	}

	public override void LeftMouseUp(Vector2 p)
	{
		if (isEnabled && !frozen)
		{
			SetTextColor(m_overColor);
		}
		base.LeftMouseUp(p);
	}
}
