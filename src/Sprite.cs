using UnityEngine;

/// <summary>
/// A textured quad. The texture may be an atlas of colsCount x rowsCount frames (frame 0 at the top
/// left, row by row) played at FPS by PlayAnimation according to ChangeType. Also tweens its local
/// position (MoveTo) and angle (Rotate) itself, frame by frame, while not frozen.
/// </summary>
public class Sprite : SpriteBase
{
	private Texture m_texture;
	private int m_colsCount = 1;
	private int m_rowsCount = 1;
	private int m_framesCount = 1;
	private int m_frame = 0;
	private ChangeType m_autoPlayType = ChangeType.None;

	private bool m_playing = false;
	private ChangeType m_playType = ChangeType.None;
	private float m_playTime = 0;

	private Vector2 m_moveFrom;
	private Vector2 m_moveTarget;
	private float m_moveDelay;
	private float m_moveTime;
	private float m_moveElapsed;

	private bool m_rotating = false;
	private float m_rotateFrom;
	private float m_rotateTo;
	private float m_rotateTime;
	private float m_rotateElapsed;

	/// <summary>
	/// A texture under Resources loaded through WebPTexturesCache by loadWebPTexture; empty for none.
	/// </summary>
	public string webpTexturePath = string.Empty;

	/// <summary>
	/// Raised once when a non-cyclic PlayAnimation ends; cleared before it is called.
	/// </summary>
	public System.Action onFinish;

	public System.Action<MouseResponder> onRightMouseDown;
	public System.Action<MouseResponder> onRightMouseClick;

	private bool m_rightPressed = false;

	/// <summary>
	/// Frames per second of PlayAnimation.
	/// </summary>
	public float FPS = 24;

	#region Creation

	public static Sprite Create(string name, Shader shader, Texture texture)
	{
		Sprite sprite = new GameObject(name).AddComponent<Sprite>();
		sprite.Init(shader, texture);
		return sprite;
	}

	public static Sprite Create(string name, Shader shader, Texture texture, Vector2 size)
	{
		return Create(name, shader, texture, Vector2.zero, size);
	}

	public static Sprite Create(string name, Shader shader, Texture texture, Vector2 hotSpot, Vector2 size)
	{
		return Build<Sprite>(name, shader, texture, hotSpot, size);
	}

	/// <summary>
	/// A new object named name carrying a T showing texture at size, pivot at hotSpot.
	/// </summary>
	protected static T Build<T>(string name, Shader shader, Texture texture, Vector2 hotSpot, Vector2 size) where T : Sprite
	{
		T sprite = new GameObject(name).AddComponent<T>();
		sprite.Init(shader, texture);
		sprite.size = size;
		sprite.hotSpot = hotSpot;
		return sprite;
	}

	/// <summary>
	/// Builds the renderer with a material of shader (the default sprite shader for null) showing
	/// texture; the size becomes one frame of the texture.
	/// </summary>
	public void Init(Shader shader, Texture texture)
	{
		CreateRenderer(shader);
		this.texture = texture;
		FitToFrame();
	}

	/// <summary>
	/// A copy of the object beside this one (same parent and local placement).
	/// </summary>
	public Sprite Clone()
	{
		GameObject copy = (GameObject)Object.Instantiate(gameObject);
		copy.name = gameObject.name;
		copy.transform.parent = transform.parent;
		copy.transform.localPosition = transform.localPosition;
		copy.transform.localRotation = transform.localRotation;
		copy.transform.localScale = transform.localScale;
		Sprite sprite = copy.GetComponent<Sprite>();
		// The copy gets a mesh and a material of its own, so resizing or fading it leaves this one alone.
		MeshFilter filter = copy.GetComponent<MeshFilter>();
		if (filter != null)
		{
			filter.sharedMesh = null;
			sprite.Resize();
		}
		Renderer r = copy.GetComponent<Renderer>();
		if (r != null && r.sharedMaterial != null)
		{
			Material own = new Material(r.sharedMaterial.shader);
			own.mainTexture = r.sharedMaterial.mainTexture;
			r.sharedMaterial = own;
			sprite.ApplyColor(EffectiveOpacity(copy.transform));
		}
		return sprite;
	}

	#endregion

	#region Texture

	public Texture texture
	{
		get { return m_texture; }
		set
		{
			m_texture = value;
			if (material == null)
			{
				CreateRenderer(null);
			}
			material.mainTexture = value;
			if (size == Vector2.zero)
			{
				FitToFrame();
			}
		}
	}

	/// <summary>
	/// Sizes the quad to one frame of the texture.
	/// </summary>
	public void FitToFrame()
	{
		if (m_texture != null)
		{
			size = new Vector2(m_texture.width / (float)m_colsCount, m_texture.height / (float)m_rowsCount);
		}
		else
		{
			Resize();
		}
	}

	/// <summary>
	/// Shows the texture at webpTexturePath, sized to it.
	/// </summary>
	public void loadWebPTexture()
	{
		texture = WebPTexturesCache.GetTextureEx(webpTexturePath);
		FitToFrame();
	}

	/// <summary>
	/// Lets go of the texture.
	/// </summary>
	public void resetTexture()
	{
		texture = null;
	}

	#endregion

	#region Frames

	public int colsCount
	{
		get { return m_colsCount; }
		set
		{
			m_colsCount = Mathf.Max(1, value);
			UpdateUV();
		}
	}

	public int rowsCount
	{
		get { return m_rowsCount; }
		set
		{
			m_rowsCount = Mathf.Max(1, value);
			UpdateUV();
		}
	}

	public int framesCount
	{
		get { return m_framesCount; }
		set { m_framesCount = Mathf.Max(1, value); }
	}

	/// <summary>
	/// The frame shown; values wrap around framesCount (frame++ on the last frame shows frame 0).
	/// </summary>
	public int frame
	{
		get { return m_frame; }
		set
		{
			m_frame = ((value % m_framesCount) + m_framesCount) % m_framesCount;
			UpdateUV();
		}
	}

	protected override Rect uvRect
	{
		get
		{
			float w = 1f / m_colsCount;
			float h = 1f / m_rowsCount;
			int col = m_frame % m_colsCount;
			int row = m_frame / m_colsCount;
			return new Rect(col * w, 1 - (row + 1) * h, w, h);
		}
	}

	/// <summary>
	/// Setting it plays the frames that way at once (None stops them).
	/// </summary>
	public ChangeType autoPlayType
	{
		get { return m_autoPlayType; }
		set
		{
			m_autoPlayType = value;
			PlayAnimation(value);
		}
	}

	/// <summary>
	/// Plays the autoPlayType way, or once from start to end when that is None.
	/// </summary>
	public Sprite PlayAnimation()
	{
		return PlayAnimation(m_autoPlayType != ChangeType.None ? m_autoPlayType : ChangeType.StartToEnd);
	}

	public Sprite PlayAnimation(ChangeType type)
	{
		m_playType = type;
		m_playTime = 0;
		m_playing = type != ChangeType.None;
		if (m_playing)
		{
			bool finished;
			frame = FrameAt(type, 0, m_framesCount, out finished);
		}
		return this;
	}

	public void StopAnimation()
	{
		m_playing = false;
	}

	/// <summary>
	/// Plays the frames of a video atlas from the start, looping when cyclic.
	/// </summary>
	public void PlayVideo(bool cyclic)
	{
		PlayAnimation(cyclic ? ChangeType.StartToEndCycled : ChangeType.StartToEnd);
	}

	/// <summary>
	/// The frame shown step frames after the start of a play of that type over count frames; finished
	/// when a non-cyclic play has run past its end.
	/// </summary>
	protected static int FrameAt(ChangeType type, int step, int count, out bool finished)
	{
		finished = false;
		int last = count - 1;
		switch (type)
		{
		case ChangeType.StartToEnd:
			finished = step >= count;
			return Mathf.Min(step, last);
		case ChangeType.StartToEndCycled:
			return step % count;
		case ChangeType.EndToStart:
			finished = step >= count;
			return Mathf.Max(last - step, 0);
		case ChangeType.EndToStartCycled:
			return last - step % count;
		case ChangeType.PingPong:
			// 0 .. last .. 0, each frame once except the turning one.
			finished = step >= 2 * count - 1;
			if (finished)
			{
				return 0;
			}
			return step <= last ? step : 2 * last - step;
		case ChangeType.PingPongCycled:
			if (count == 1)
			{
				return 0;
			}
			int m = step % (2 * last);
			return m <= last ? m : 2 * last - m;
		default:
			return 0;
		}
	}

	/// <summary>
	/// True when frames are not advanced by the sprite's own update.
	/// </summary>
	protected virtual bool animationHeld
	{
		get { return false; }
	}

	private void AdvanceAnimation(float timeDelta)
	{
		m_playTime += timeDelta;
		bool finished;
		int f = FrameAt(m_playType, Mathf.FloorToInt(m_playTime * FPS), m_framesCount, out finished);
		if (f != m_frame)
		{
			frame = f;
		}
		if (finished)
		{
			m_playing = false;
			System.Action handler = onFinish;
			onFinish = null;
			if (handler != null)
			{
				handler();
			}
		}
	}

	#endregion

	#region Motion

	/// <summary>
	/// Local x,y the sprite is moving to, null when it is not moving.
	/// </summary>
	public Vector2? destination
	{
		get;
		private set;
	}

	public void MoveTo(Vector3 pos, float time)
	{
		MoveTo(pos, 0, time);
	}

	/// <summary>
	/// Slides the local x,y (z is kept) to pos in time seconds, starting after delay.
	/// </summary>
	public void MoveTo(Vector3 pos, float delay, float time)
	{
		m_moveTarget = new Vector2(pos.x, pos.y);
		m_moveDelay = delay;
		m_moveTime = time;
		m_moveElapsed = 0;
		m_moveFrom = this.pos;
		destination = m_moveTarget;
		if (delay <= 0 && time <= 0)
		{
			this.pos = m_moveTarget;
			destination = null;
		}
	}

	/// <summary>
	/// Rotation about z, in degrees.
	/// </summary>
	public float angle
	{
		get { return transform.localEulerAngles.z; }
		set
		{
			m_rotating = false;
			SetAngle(value);
		}
	}

	private void SetAngle(float value)
	{
		Vector3 e = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(e.x, e.y, value);
	}

	/// <summary>
	/// Turns to angle degrees in time seconds.
	/// </summary>
	public void Rotate(float angle, float time)
	{
		if (time <= 0)
		{
			this.angle = angle;
			return;
		}
		m_rotating = true;
		m_rotateFrom = this.angle;
		m_rotateTo = angle;
		m_rotateTime = time;
		m_rotateElapsed = 0;
	}

	private void AdvanceMotion(float timeDelta)
	{
		if (destination.HasValue)
		{
			if (m_moveDelay > 0)
			{
				m_moveDelay -= timeDelta;
				m_moveFrom = pos;
			}
			else
			{
				m_moveElapsed += timeDelta;
				float t = m_moveTime > 0 ? Mathf.Clamp01(m_moveElapsed / m_moveTime) : 1;
				pos = Vector2.Lerp(m_moveFrom, m_moveTarget, t);
				if (t >= 1)
				{
					destination = null;
				}
			}
		}
		if (m_rotating)
		{
			m_rotateElapsed += timeDelta;
			float t = Mathf.Clamp01(m_rotateElapsed / m_rotateTime);
			SetAngle(Mathf.Lerp(m_rotateFrom, m_rotateTo, t));
			m_rotating = t < 1;
		}
	}

	#endregion

	public override void DoUpdate(float timeDelta)
	{
		base.DoUpdate(timeDelta);
		if (m_playing && !animationHeld)
		{
			AdvanceAnimation(timeDelta);
		}
		AdvanceMotion(timeDelta);
	}

	/// <summary>
	/// Shows the sprite from fully transparent and fades it in.
	/// </summary>
	public void ShowAndFadeIn()
	{
		opacity = 0;
		Show();
		FadeIn();
	}

	public override void RightMouseDown(Vector2 p)
	{
		base.RightMouseDown(p);
		if (frozen)
		{
			return;
		}
		m_rightPressed = true;
		if (onRightMouseDown != null)
		{
			onRightMouseDown(this);
		}
	}

	public override void RightMouseUp(Vector2 p)
	{
		base.RightMouseUp(p);
		bool click = m_rightPressed;
		m_rightPressed = false;
		if (!frozen && click && onRightMouseClick != null)
		{
			onRightMouseClick(this);
		}
	}
}
