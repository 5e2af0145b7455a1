/*
 * Shows scrolling credits. Start builds one localized label per key of the "credits" table and
 * stacks them downward inside a child object. DoUpdate moves that object up each frame and loads
 * the main menu once it has passed the end, which the close button also does.
 */
using System;
using UnityEngine;

public class credits : Screen
{
    [SerializeField]
    private float ScrollSpeed = 30f;

    [SerializeField]
    private Vector2 Size = new Vector2(1920f, 1080f);

    [SerializeField]
    private Font MainFont;

    private GameObject m_ScrolledObject;
    private float m_MaxPositionY;

	protected Button m_closeButton;
	
	public override void Awake()
	{
		base.Awake();
		// The texture and size are static, so they load once and are shared by later instances.
		if (s_closeButtonTexture == null)
		{
			var buttonCloseFilename = App.isPhone? "gui/zoom/button_close_ios": "gui/zoom/button_close";
			s_closeButtonTexture = WebPTexturesCache.GetTextureEx(buttonCloseFilename);
			s_closeButtonSize = App.isPhone? new Vector2(86, 86): new Vector2(54, 54);
		}
		m_closeButton = Button.Create("close_button", null, s_closeButtonTexture, s_closeButtonSize);
		m_closeButton.transform.parent = transform;
		m_closeButton.transform.position = new Vector3(1632, 1033, -5);
		m_closeButton.MouseEnterSound = "common/button_enter";
		m_closeButton.MouseClickSound = "common/button_click";
		m_closeButton.onMouseClick += mr => { App.LoadLevel("main_menu"); };
	}
	
	
	protected static Texture s_closeButtonTexture = null;
	static private Vector2 s_closeButtonSize = Vector2.zero;

    public override void Start()
	{
		base.Start();

        AudioSystem.PlayMusic("ds_fon");

        if (IngamePanel.instance != null)
        {
            IngamePanel.Hide();
        }

        if (GenericPanel<InventoryPanel>.instance != null)
        {
            GenericPanel<InventoryPanel>.Hide();
        }


        m_ScrolledObject = new GameObject("ScrolledArea");

        m_ScrolledObject.transform.parent = gameObject.transform;
        m_ScrolledObject.transform.localPosition = new Vector3(960f, 100, -50);
		m_ScrolledObject.AddComponent<GameElement>();

        m_MaxPositionY = 0f;

        // m_MaxPositionY is the running Y of the next label, starting 25 below the top; after the
        // loop it marks the bottom of the last label.
        m_MaxPositionY -= 25f;
		
		var keys = Localization.TableKeys("credits");

        foreach (var key in keys)
        {
            LocalizedText pLabel = LocalizedText.Create(key, "credits");
            pLabel.AttachTo(m_ScrolledObject);

            pLabel.transform.localScale = new Vector3(10, 10, 1);
            TextMesh pLabelMesh = pLabel.GetComponent<TextMesh>();

            pLabelMesh.font = MainFont;
            pLabelMesh.lineSpacing = 1;
            pLabelMesh.renderer.sharedMaterial = MainFont.material;
            pLabelMesh.AlignWords(367);

            pLabelMesh.alignment = TextAlignment.Center;
            pLabelMesh.anchor = TextAnchor.UpperCenter;

			// Keys containing "title" turn yellow and get 20 extra units of space above them.
			if (key.Contains("title"))
			{
	            pLabelMesh.renderer.material.color = Color.yellow;
				m_MaxPositionY -= 20;
			}

            pLabel.transform.localPosition = new Vector3(0f, m_MaxPositionY, 0f);

            // Each label takes its height plus a 10 unit gap; a 40 unit label placed at -25 moves
            // the next one to -75.
            m_MaxPositionY -= pLabel.renderer.bounds.size.y + 10f;
        }

        // The area stays hidden for half a second, although DoUpdate already moves it during that
        // time.
        m_ScrolledObject.SetActive(false);
        AddTimer(0.5f, t =>
        {
            m_ScrolledObject.SetActive(true);
        });
    }

    public override void DoUpdate(float timeDelta)
    {
        base.DoUpdate(timeDelta);

        if (m_ScrolledObject != null)
        {
            m_ScrolledObject.transform.localPosition += new Vector3(0f, timeDelta * ScrollSpeed, 0f);

            // Ends once the area has risen past the content height plus 1.3 screens. With
            // m_MaxPositionY at -2000 and Size.y at 1080 the limit is 3404, which the area reaches
            // from 100 at 30 units per second after about 110 seconds.
            if (m_ScrolledObject.transform.localPosition.y > Math.Abs(m_MaxPositionY - Size.y * 1.3f))
            {
                App.LoadLevel("main_menu");
            }
        }
    }
}
