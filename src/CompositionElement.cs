using UnityEngine;

/// <summary>
/// A sprite that is part of a composition (an animation made of layers). Its Animator holds its keyed
/// opacity, position, rotation and life time on the composition's time line. With manualUpdate the
/// owning CompositionSequence drives it through UpdateAt; otherwise its frames and its Animator run by
/// themselves. paused holds its frame animation.
/// </summary>
public class CompositionElement : Sprite
{
	private bool m_manualUpdate = false;

	/// <summary>
	/// A display-only element (no collider, ignores the mouse) driven by its sequence, showing the
	/// texture under Resources at texturePath.
	/// </summary>
	public static CompositionElement Create(string texturePath)
	{
		CompositionElement element = new GameObject(System.IO.Path.GetFileName(texturePath)).AddComponent<CompositionElement>();
		element.manualUpdate = true;
		element.omitColliderAutoCreation = true;
		element.ignoreMouse = true;
		element.Init(Shader.Find(DefaultShader), SubstituteHDTextures.ResourcesLoad(texturePath));
		return element;
	}

	public static CompositionElement Create(string texturePath, Vector2 size)
	{
		CompositionElement element = Create(texturePath);
		element.size = size;
		return element;
	}

	/// <summary>
	/// Every element carries its keyframe animator from the start; builders fetch it with GetComponent.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		if (GetComponent<Animator>() == null)
		{
			gameObject.AddComponent<Animator>().manualUpdate = m_manualUpdate;
		}
	}

	/// <summary>
	/// The element's keyframe animator, added on first use.
	/// </summary>
	public Animator animator
	{
		get
		{
			Animator a = GetComponent<Animator>();
			if (a == null)
			{
				a = gameObject.AddComponent<Animator>();
				a.manualUpdate = m_manualUpdate;
			}
			return a;
		}
	}

	/// <summary>
	/// True when the owning sequence drives this element (and its Animator).
	/// </summary>
	public bool manualUpdate
	{
		get { return m_manualUpdate; }
		set
		{
			m_manualUpdate = value;
			Animator a = GetComponent<Animator>();
			if (a != null)
			{
				a.manualUpdate = value;
			}
		}
	}

	public bool paused
	{
		get;
		set;
	}

	protected override bool animationHeld
	{
		get { return paused || m_manualUpdate; }
	}

	/// <summary>
	/// Puts the element in its state at time on its sequence's time line: the auto-play frame and the
	/// Animator's keyed values.
	/// </summary>
	public virtual void UpdateAt(float time)
	{
		if (autoPlayType != ChangeType.None && framesCount > 1)
		{
			bool finished;
			frame = FrameAt(autoPlayType, Mathf.FloorToInt(time * FPS), framesCount, out finished);
		}
		Animator a = GetComponent<Animator>();
		if (a != null)
		{
			a.time = time;
		}
	}
}
