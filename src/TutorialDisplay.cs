/*
 * Builds and drives the on-screen tutorial panel: a window sprite holding a message and an action
 * prompt, a skip button, and animated arrows pointing at targets, all parented to one root object.
 * The constructor creates the window, texts and skip button hidden and sets the root's depth by
 * screen. SetWindow fills the texts, moves the window and builds the arrows; ShowWindow and
 * HideWindow toggle all of it, and FadeIn and FadeOut set its opacity. Arrows are built only while
 * the list is empty, so ResetArrows must run before a step with different targets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Actions;

public class TutorialDisplay
{
	private GameObject m_tutorialObject;
	/// <summary>
	/// Passed to AlignWords for both text meshes each time their text changes, so wrapping uses one
	/// value.
	/// </summary>
	private const float TEXT_ALIGMENT = 371f;
	
	private Sprite m_window;
	private TextMesh m_text;
	private TextMesh m_actionText;
	private TextButton m_skipButton;
	private Screen m_currentScreen;	

	private List<Sprite> m_arrows = new List<Sprite>();

	Vector2 WINDOW_SIZE = new Vector2( 497, 353 );
	Vector2 SKIP_BTN_SIZE = new Vector2( 270, 75 );
	Vector2 ARROW_SIZE = new Vector2( 167, 71 );
	
	/// <summary>
	/// Set to the window sprite by the constructor and cleared by Destroy; a later constructed
	/// display overwrites it.
	/// </summary>
	public static Sprite CurrentTutorilWindow
	{
		get;
		private set;
	}	

	public TutorialDisplay(Screen screen)
	{
		if(m_tutorialObject == null)
		{
			m_currentScreen = screen;
			m_tutorialObject = new GameObject("tutorial");

			m_window = Sprite.Create("window", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("tutorial/texture/tutorial_window"), WINDOW_SIZE);
			m_window.transform.parent = m_tutorialObject.transform;
			m_window.HotSpotToCenter();
			m_window.Hide();

			CurrentTutorilWindow = m_window;
			
			GameObject textGameObject = new GameObject("text_area");
			textGameObject.AddComponent<GameElement>();
			textGameObject.transform.parent = m_window.transform;
			// Message sits 110 units above the window centre, at z -2 so it draws in front of the
			// window.
			textGameObject.transform.localPosition = new Vector3(0, 110, -2);
			
			m_text = textGameObject.AddComponent<TextMesh>();
			m_text.font = (Font)Resources.Load("gui/font/nrkis");
			m_text.anchor = TextAnchor.UpperCenter;
			m_text.alignment = TextAlignment.Center;
			m_text.characterSize = 7;
			
			MeshRenderer textRenderer = textGameObject.GetComponent<MeshRenderer>();
			textRenderer.castShadows = true;
			textRenderer.receiveShadows = true;
			textRenderer.material = m_text.font.material;			
			textRenderer.material.color = new Color32(238, 215, 137, 255);
			
			m_text.AlignWords(TEXT_ALIGMENT);
			
			// Text renderers start disabled; ShowWindow enables them and HideWindow disables them
			// again.
			textRenderer.enabled = false;;

			GameObject actionTextGameObject = new GameObject("click_text_area");
			actionTextGameObject.AddComponent<GameElement>();
			actionTextGameObject.transform.parent = m_window.transform;
			// Anchored LowerCenter at -120, so extra prompt lines grow upward from the window's
			// lower part.
			actionTextGameObject.transform.localPosition = new Vector3(0, -120, -2);
			
			m_actionText = actionTextGameObject.AddComponent<TextMesh>();
			m_actionText.font = (Font)Resources.Load("gui/font/nrkis");
			m_actionText.anchor = TextAnchor.LowerCenter;
			m_actionText.alignment = TextAlignment.Center;
			m_actionText.characterSize = 6;
			m_actionText.lineSpacing = 0.8f;
			
			MeshRenderer actionTextRenderer = actionTextGameObject.GetComponent<MeshRenderer>();
			actionTextRenderer.castShadows = true;
			actionTextRenderer.receiveShadows = true;
			actionTextRenderer.material = m_actionText.font.material;
			actionTextRenderer.material.color = new Color32(200, 255, 255, 255);
			
			m_actionText.AlignWords(TEXT_ALIGMENT);

			actionTextRenderer.enabled = false;;
			
			m_skipButton = TextButton.Create("skip_button", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("tutorial/texture/tutorial_btn_skip"), SKIP_BTN_SIZE);
			m_skipButton.transform.parent = m_tutorialObject.transform;
			m_skipButton.transform.localPosition = new Vector3(1670 - UI.leftSide, 950, -50);
			m_skipButton.MouseEnterSound = "common/button_enter";
			m_skipButton.MouseClickSound = "common/button_click";
			m_skipButton.m_text.font = (Font)Resources.Load("gui/font/psicopatologia");
			m_skipButton.m_text.renderer.material = m_skipButton.m_text.font.material;
			m_skipButton.m_text.text = Localization.GetString("tutorial_skip_button");
			m_skipButton.m_text.characterSize = 11;
			m_skipButton.m_defaultColor = new Color(1.0f, 0.92156863f, 0.59607846f, 1.0f);
			m_skipButton.m_overColor = new Color(0.99215686f, 1.0f, 0.80784315f, 1.0f);
			m_skipButton.m_pressedColor = new Color(0.91764706f, 0.95686275f, 0.7490196f, 1.0f);
			m_skipButton.m_disableColor = new Color(0.68235296f, 0.6862745f, 0.654902f, 1.0f);
			// The label starts in the default colour, which is written into the shared material.
			m_skipButton.m_text.renderer.sharedMaterial.color = m_skipButton.m_defaultColor;
			m_skipButton.Hide();
		}
		
		// Diary screen puts the root at z -9000, other screens at -6000; only the second branch
		// also resets scale.
		if(screen != null && screen.name == "diary_screen")
		{
			m_tutorialObject.transform.localPosition = new Vector3(0, 0, -9000f);
		}
		else
		{
			m_tutorialObject.transform.localPosition = new Vector3(0, 0, -6000f);	
			m_tutorialObject.transform.localScale = Vector3.one;
		}
	}
	
	public TextButton skipButton
	{
		get {return m_skipButton;}
	}
	
	public Screen currentScreen
	{
		get {return m_currentScreen;}
	}

	public List<Sprite> arrows
	{
		get { return m_arrows; }
	}

	public void Destroy()
	{
		if(m_tutorialObject != null)
		{
			UnityEngine.Object.Destroy(m_tutorialObject);
			m_tutorialObject = null;
			CurrentTutorilWindow = null;
		}
	}
	
	public void FadeIn()
	{
		SetOpacity(1);
	}
	
	public void FadeOut()
	{
		SetOpacity(0);
	}
	
	private void SetOpacity(float opacity)
	{
		foreach (Sprite sprite in m_arrows)
		{
			sprite.opacity = opacity;
		}

		SetLayerOpacity(m_window, opacity);
		m_skipButton.opacity = opacity;
	}
	
	/// <summary>
	/// Fades the layer and every GameElement below it; the text areas got a GameElement component,
	/// which is how they fade with the window.
	/// </summary>
	private void SetLayerOpacity(GameElement layer, float opacity)
	{
		layer.opacity = opacity;
		
		List<GameElement> elements = layer.GetObjects<GameElement>(true);
		foreach (GameElement element in elements)
		{
			element.opacity = opacity;
		}
	}
	
	public void SetWindow(string text, string actionText, Vector2 position, List<Vector2> arrowsPos)
	{
		if(actionText != null)
		{
			m_actionText.text = Localization.GetString(actionText, "tutorial");
			m_actionText.AlignWords(TEXT_ALIGMENT);
			// Position is reset on every call so the -60 shift in the other branch never
			// accumulates across calls.
			m_text.transform.localPosition = new Vector3(0, 110, -2);
		}
		else
		{
			// With no action prompt the message is shifted 60 units down in world space from its
			// default place, and any previous action text is cleared.
			m_actionText.text = "";
			m_text.transform.localPosition = new Vector3(0, 110, -2);
			m_text.transform.position += new Vector3(0, -60f, 0);
		}

		m_text.text = Localization.GetString(text, "tutorial");
		m_text.AlignWords(TEXT_ALIGMENT);	

		// The window is placed before SetArrows because arrow angles and offsets are computed from
		// m_window.pos.
		m_window.pos = position;

		SetArrows( arrowsPos );
	}

	public void ShowWindow()
	{
		m_actionText.renderer.enabled = true;;
		m_text.renderer.enabled = true;;
		m_window.Show();
		m_window.ignoreMouse = true;
		m_skipButton.Show();
		ShowArrows();
	}

	public void HideWindow()
	{
		m_actionText.renderer.enabled = false;;
		m_text.renderer.enabled = false;;
		m_window.Hide();
		m_skipButton.Hide();
		HideArrows();
	}

	/// <summary>
	/// When arrows already exist, arrowsPos is ignored and the existing arrows are only shown
	/// again.
	/// </summary>
	public void SetArrows(List<Vector2> arrowsPos)
	{
		if(m_arrows.Count == 0)
		{
			foreach (Vector2 position in arrowsPos)
			{
				float angle;
				Vector2 finalPosition;
				CalculateArrowDirectionAndPosition(out angle, out finalPosition, position);
				
				Sprite arrow = Sprite.Create("tutorial_arrow", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("tutorial/texture/tutorial_arrow"), ARROW_SIZE);
				arrow.transform.parent = m_tutorialObject.transform;
				arrow.HotSpotToCenter();
				arrow.transform.localPosition = new Vector3(finalPosition.x, finalPosition.y, -25);
				arrow.transform.eulerAngles = new Vector3(0,0,angle);
				arrow.Hide();	
				m_arrows.Add(arrow);
				
				// dir points from the window to the target; anim_pos1 lies 20 units further toward
				// the target than the resting point.
				Vector2 dir = (position - m_window.pos).normalized;
				Vector2 anim_pos1 = finalPosition + (dir * 20);
				
				
				LocalMoveTo moveTo  = LocalMoveTo.Create(0.5f, new Vector3(anim_pos1.x, anim_pos1.y, -360f));
				LocalMoveTo rmoveTo = LocalMoveTo.Create(0.5f, new Vector3(finalPosition.x, finalPosition.y, -360f));
				// Two 0.5-second moves, out toward the target and back to the resting point,
				// chained and passed to Repeat with count -1.
				Repeat repeat = Repeat.Create(Sequence.Create(moveTo, rmoveTo), -1);
				
				arrow.RunAction(repeat);

			}
			
		}
		
		ShowArrows();		
	}
	
	public void HideArrow(int index)
	{
		// Indices at or past the list count are ignored.
		if(index < m_arrows.Count && m_arrows[index] != null)
		{
			m_arrows[index].Hide();
		}
	}
	
	public void ShowArrows()
	{
		foreach (Sprite sprite in m_arrows)
		{
			sprite.Show();
			sprite.ignoreMouse = true;
		}		
	}
	
	public void HideArrows()
	{
		foreach (Sprite sprite in m_arrows)
		{
			sprite.Hide();
		}		
	}

	/// <summary>
	/// Destroys each arrow object and empties the list, so the next SetArrows builds new arrows
	/// from its positions.
	/// </summary>
	public void ResetArrows()
	{
		foreach (Sprite arrow in m_arrows)
		{
			UnityEngine.Object.Destroy(arrow.gameObject);
		}
		
		m_arrows.Clear();		
	}
	
	/// <summary>
	/// Angle is the direction in degrees from the window to the target, and the position lies
	/// ARROW_SIZE.x (167) units from the target back toward the window.
	/// </summary>
	private void CalculateArrowDirectionAndPosition(out float angle, out Vector2 position, Vector2 targetPosition)
	{
		Vector2	p1 = m_window.pos;
		Vector2	p2 = targetPosition;
		Vector2	p3 = new Vector2(p2.x, p1.y);
		
		float a = p1.y - p2.y;
		float b = p2.x - p1.x;
		float c = p1.y - p3.y;
		float t = p3.x - p1.x;
		
		// Single.Epsilon is the smallest positive float, so only exactly equal coordinates take
		// these two branches.
		if(Math.Abs(p1.y - p2.y) < Single.Epsilon)
		{
			angle = (p1.x > p2.x) ? 180 : 0;
		}
		else if(Math.Abs(p1.x - p2.x) < Single.Epsilon)
		{
			angle = (p1.y > p2.y) ? 270 : 90;
		}
		else 
		{
			// With p3 = (p2.x, p1.y), c is 0 and t equals b, so this reduces to -atan(a / b).
			// Example: window (0,0), target (-100,-100): a = 100, b = -100, -atan(-1) = 45, then
			// the lower-left case below adds 180, giving 225.
			angle = (-Mathf.Atan((a*t - c*b) / (a*c + b*t)))*Mathf.Rad2Deg;
			if(p1.y > p2.y && p1.x > p2.x)
			{
				angle = angle + 180; // first quarter
			}
			
			if(p1.x > p2.x && p1.y < p2.y)
			{
				angle = angle - 180; // second quarter
			}
			
		}
		
		// calculate position
		var dir = (p1 - p2).normalized;
		// Same example: dir is (0.707, 0.707), so the arrow sits at (-100,-100) + 118.1 each way,
		// about (18.1, 18.1). If window and target coincide, dir is the zero vector and the arrow
		// sits on the target.
		position = targetPosition + (dir * ARROW_SIZE.x);
	}
}
