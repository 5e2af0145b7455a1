/*
 * Shows one tool in an inventory grid cell: a centred icon sprite, a hover title with a drop
 * shadow, and a found/total pieces counter for multi-piece tools. Awake builds the title and
 * shadow once, and assigning the tool property tears down the previous icon and builds a new one
 * through CreateToolRepresentation. The title stays hidden until the mouse enters a slot that
 * holds a tool. DoUpdate hides it again whenever the inventory panel has an active tool. The
 * pieces counter is created lazily and destroyed when the slot's tool no longer has more than one
 * piece.
 */
using UnityEngine;

public class InventorySlot : Sprite
{
    private TextMesh m_titleShadow;
    private Tool m_tool;
    private Sprite m_toolIcon;
    private GameObject m_toolRep;
    private TextMesh m_title;
    private TextMesh m_piecesCountTitle;

    /// <summary>
    /// Shared by all slots and loaded once, on first need, by dummyIcon.
    /// </summary>
    private static Texture s_toolDummyIcon = null;

    /// <summary>
    /// Builds the title label inactive, so nothing shows until MouseEntered turns it on.
    /// </summary>
    void OnAwake()
    {
        GameObject t = new GameObject("title");
        m_title =  t.AddComponent<TextMesh>();
        t.transform.parent = transform;
        t.transform.localPosition = new Vector3(0, 80, -175);
        m_title.text = string.Empty;
        m_title.font = Resources.Load("gui/font/nrkis") as Font;
        m_title.anchor = TextAnchor.MiddleCenter;
        m_title.characterSize = 26;
        m_title.fontSize = 20;
        m_title.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
        m_title.transform.localEulerAngles = Vector3.zero;
        MeshRenderer rend = t.GetComponent<MeshRenderer>();
        rend.castShadows = false;
        rend.receiveShadows = false;
        rend.material.shader = Shader.Find("evnodor/Sprites/Normal");
        m_title.renderer.sharedMaterial = m_title.font.material;
        rend.material.color = new Color(151f / 255, 211f / 255, 247f / 255);

        GameObject st = new GameObject("shadow");
        m_titleShadow = st.AddComponent<TextMesh>();
        // Parented to the title rather than the slot, so it inherits the title's 0.5 scale (hence
        // localScale one) and its active state; the offset (3, -3, 1) puts it lower right and
        // behind the text.
        m_titleShadow.transform.parent = m_title.transform;
        m_titleShadow.transform.localPosition = new Vector3(3, -3, 1);
        m_titleShadow.text = string.Empty;
        m_titleShadow.font = Resources.Load("gui/font/nrkis") as Font;
        m_titleShadow.anchor = TextAnchor.MiddleCenter;
        m_titleShadow.characterSize = 26;
        m_titleShadow.fontSize = 20;
        m_titleShadow.transform.localScale = Vector3.one;
        m_titleShadow.transform.localEulerAngles = Vector3.zero;
        rend = st.GetComponent<MeshRenderer>();
        rend.castShadows = false;
        rend.receiveShadows = false;
        rend.material.shader = Shader.Find("evnodor/Sprites/Normal");
        m_titleShadow.renderer.sharedMaterial = m_titleShadow.font.material;
        rend.material.color = new Color(0, 0, 0, 1);

        m_title.gameObject.SetActive(false);
    }

    /// <summary>
    /// Relies on OnAwake having created m_title and m_titleShadow, since both texts are set here
    /// without a null check.
    /// </summary>
    void CreateToolRepresentation(Tool tool)
    {
		string toolName = tool.name;

        m_toolRep = new GameObject("tool_" + toolName);
        m_toolIcon = m_toolRep.AddComponent<Sprite>();
        // Falls back to the shared placeholder texture when the tool has no icon.
        m_toolIcon.Init(null, (tool.icon) ? tool.icon : dummyIcon());
        // Hot spot at the texture centre, e.g. 64,64 for a 128x128 icon, so the icon sits centred
        // on the slot.
        m_toolIcon.hotSpot = new Vector2(m_toolIcon.texture.width / 2, m_toolIcon.texture.height / 2);
        m_toolIcon.Resize();
        // The icon keeps no collider of its own.
        Destroy(m_toolRep.GetComponent<MeshCollider>());
        m_toolRep.transform.parent = transform;
        m_toolRep.transform.localPosition = new Vector3(0, 0, -25);
        m_toolRep.transform.localEulerAngles = Vector3.zero;

        m_title.text = tool.localizedName;
        m_titleShadow.text = tool.localizedName;

        // The counter appears only for multi-piece tools; e.g. a tool with 2 of 5 pieces found
        // shows "2/5".
        if (tool.pieces > 1)
        {
            // Reused across tool changes and created only the first time a multi-piece tool
            // arrives.
            if (m_piecesCountTitle == null)
            {
                GameObject g = new GameObject("pctitle");
                m_piecesCountTitle = g.AddComponent<TextMesh>();
                g.transform.parent = transform;
                g.transform.localPosition = new Vector3(32, -55, -75);
                g.transform.localEulerAngles = new Vector3(0, 0, 0);
                m_piecesCountTitle.text = string.Empty;
                m_piecesCountTitle.font = Resources.Load("gui/font/nrkis") as Font;
                m_piecesCountTitle.anchor = TextAnchor.UpperRight;
                m_piecesCountTitle.characterSize = 16;
                m_piecesCountTitle.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);

                MeshRenderer rend = g.GetComponent<MeshRenderer>();
                rend.castShadows = false;
                rend.receiveShadows = false;
                rend.material.shader = Shader.Find("evnodor/Sprites/Normal");
                m_piecesCountTitle.renderer.sharedMaterial = m_piecesCountTitle.font.material;
                rend.material.color = new Color(151f / 255, 211f / 255, 247f / 255);
            }

            m_piecesCountTitle.text = tool.piecesFound.ToString() + "/" + tool.pieces.ToString();
        }
        else if (m_piecesCountTitle != null)
        {
            // A single-piece tool removes any counter left from a previous tool.
            Destroy(m_piecesCountTitle.gameObject);
            m_piecesCountTitle = null;
        }
        if (App.isPhone)
        {
            // Enlarges the icon by 30% on phones, applied after Resize.
            m_toolIcon.scale *= 1.3f;
        }
    }

    /// <summary>
    /// Loads the placeholder on the first call and caches it in the static field for every later
    /// slot.
    /// </summary>
    private static Texture dummyIcon()
    {
        if (s_toolDummyIcon == null)
        {
            s_toolDummyIcon = WebPTexturesCache.GetTextureEx("tools/dummy_item_icon");
        }
        return s_toolDummyIcon;
    }

    public TextMesh title { get { return m_title; } }

	/// <summary>
	/// Awake runs only OnAwake's setup.
	/// </summary>
	public override void Awake()
	{
		OnAwake();
	}

    public Sprite toolIcon { get {  return m_toolIcon; } }
    /// <summary>
    /// Setting the same tool again does nothing; a different tool replaces the old icon object, and
    /// null also clears the title text and removes the counter.
    /// </summary>
    public Tool tool
    {
        get { return m_tool; }
        set
        {
            if (m_tool != value)
            {
                // Nothing to tear down on the first assignment, when no icon object exists yet.
                if (m_toolRep != null)
                {
                    Destroy(m_toolRep);
                    m_toolIcon = null;
                    // title hide-or-not in DoUpdate()
                    if (value == null)
                    {
                        if (m_title != null)
                        {
                            m_title.text = string.Empty;
                        }
                        if (m_piecesCountTitle != null)
                        {
                            Destroy(m_piecesCountTitle.gameObject);
                            m_piecesCountTitle = null;
                        }
                    }
                }
                m_tool = value;
                if (m_tool != null)
                {
                    CreateToolRepresentation(m_tool);
                }
            }
        }
    }

    public override void MouseEntered(Vector2 mp)
    {
        base.MouseEntered(mp);
        // The title appears only for an occupied slot.
        if (m_title != null && tool != null)
        {
            m_title.gameObject.SetActive(true);       
        } 
    }

    public override void MouseLeft(Vector2 mp)
    {
        base.MouseLeft(mp);
        if (m_title != null)
        {
            m_title.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// While the inventory panel has an active tool, every title is hidden and only the slot
	/// holding that tool hides its counter; otherwise the counter is shown again unless the slot's
	/// tool is flying.
	/// </summary>
	public override void DoUpdate(float timeDelta)
    {
        if (GenericPanel<InventoryPanel>.instance != null && GenericPanel<InventoryPanel>.instance.activeTool != null)
        {
            if (m_title != null)
            {
                m_title.gameObject.SetActive(false);
            }
            if (m_piecesCountTitle != null)
            {
                bool showPctFlag = GenericPanel<InventoryPanel>.instance.activeTool != tool;
                m_piecesCountTitle.renderer.enabled = showPctFlag;
                // Toggles every child renderer of the counter as well as its own.
                foreach (Renderer rend in m_piecesCountTitle.GetObjects<Renderer>(true))
                {
                    rend.enabled = showPctFlag;
                }
            }
        }
        else if (m_piecesCountTitle != null && tool != null && !tool.flying)
        {
            m_piecesCountTitle.renderer.enabled = true;
            foreach (Renderer rend in m_piecesCountTitle.GetObjects<Renderer>(true))
            {
                rend.enabled = true;
            }
        }
        // The base update runs after the visibility changes on every frame.
        base.DoUpdate(timeDelta);
	}
}
