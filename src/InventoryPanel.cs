/*
 * Drives a slide-up inventory bar that shows a window of the live tools in a fixed set of slots
 * and lets the player take a tool either by a single click or by dragging. Each update, OnUpdate
 * opens or closes the bar from the mouse position, the lock flag, the click-close state and any
 * tool held by click, and moves the drag container after the cursor. Reload runs Clear then Load,
 * which fills the slots from the tool list. Scrolling rotates the slot list through a spare slot,
 * and m_scrollOffset counts how far the window has moved. Slot clicks set the active tool, icon
 * and slot, and DropActiveTool returns or consumes that tool and resets those fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Actions;

using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;

public partial class InventoryPanel : GenericPanel<InventoryPanel>
{
    public const int INV_HEIGHT = 150;
	/// <summary>
	/// Spare slot kept outside the visible row. Scrolling slides it in with the incoming tool, and
	/// the slot pushed out becomes the new spare.
	/// </summary>
	public InventorySlot m_extraSlot;

	[SerializeField]
    private Button m_buttonScrollLeft;
	[SerializeField]
    private Button m_buttonScrollRight;

    [SerializeField]
    private Button m_btnInventoryLocked;
    public Button btnInventoryLocked { get { return m_btnInventoryLocked; } }
    [SerializeField]
    private Button m_btnInventoryUnlocked;
    public Button btnInventoryUnlocked { get { return m_btnInventoryUnlocked; } }

    /// <summary>
    /// Designer-assigned visible slots. Their count becomes c_capacity in OnAwake, and their order
    /// seeds m_slots.
    /// </summary>
    [SerializeField]
	private InventorySlot[] m_slotsEx;

    /// <summary>
    /// Open/close animation. Rewind(true) gives the opened pose and Rewind(false) the closed one,
    /// as ValidateLockState pairs them with m_open.
    /// </summary>
    [SerializeField]
    private CompositionSequence m_anim_inv_open;
    [SerializeField]
    private CompositionElement m_invTitle;
    /// <summary>
    /// When true, OnUpdate leaves the bar open after the mouse leaves. DoClose, SafeClose and
    /// OnToolPicked reset it.
    /// </summary>
    private bool m_stayOpened = false;
    public bool stayOpend 
    {
        set 
        {
            m_stayOpened = value;
        }
        get 
        {
            return m_stayOpened;
        }
    }
    /// <summary>
    /// Cleared by each successful DoOpen and DoClose.
    /// </summary>
    private static bool m_closeOnNextMouseUp = false; 
    public static bool closeOnNextMouseUp
    {
        get
        {
            return m_closeOnNextMouseUp;
        }
        set 
        {
            m_closeOnNextMouseUp = value;
        }
    }
    /// <summary>
    /// Set for the 0.5 s of an animated scroll so a second scroll cannot start before StopScrolling
    /// runs.
    /// </summary>
    private bool m_scrollingInProgress = false;
    public bool scrollingInProgress { get { return m_scrollingInProgress; } }
    /// <summary>
    /// Number of tools scrolled past. The first visible slot shows m_currentTools[m_scrollOffset].
    /// </summary>
    private int m_scrollOffset = 0;
    #region inventory controlling
    /// <summary>
    /// Hover results for this frame and the previous one, so OnUpdate can close the bar on the
    /// frame the mouse leaves.
    /// </summary>
    private bool m_mouseInsideInventory = false;
    private bool m_mouseWasInsideInventory = false;
    /// <summary>
    /// While true, OnUpdate skips the hover logic, and DoOpen and DoClose do nothing.
    /// ValidateLockState clears it.
    /// </summary>
    private bool m_ignoreMouse = false;

    public bool IgnoreMouse 
    {
        set 
        {
            m_ignoreMouse = value;
        }
        get 
        {
            return m_ignoreMouse;
        }
    }

    /// <summary>
    /// Mirrors the "inventory_locked" game-state flag. While it is set, DoClose, FastOpen and
    /// FastClose do nothing.
    /// </summary>
    private bool m_invLocked = false;

    public bool inventoryLocked 
    {
        get
        {
            return m_invLocked;
        }
    }
    /// <summary>
    /// Guard held for one animation length by SafeOpen and SafeClose.
    /// </summary>
    private bool m_invAnimLocked = false;
    #endregion
    private int m_toolsCount = 0;
    /// <summary>
    /// Set when a title click closed the bar, so hovering does not reopen it until the mouse has
    /// left the hover area.
    /// </summary>
    private bool m_invCloseByClick = false;
	/// <summary>
	/// Parent GameObject of each entry of m_slots, index for index. Scrolling reattaches slots to
	/// these parents before the lists are rotated.
	/// </summary>
	private List<GameObject> m_slotParents = new List<GameObject>();
	/// <summary>
	/// Number of visible slots. The 9 is replaced by m_slotsEx.Length in OnAwake.
	/// </summary>
	private int c_capacity = 9;
	private float m_dropToolFlyTime = 0.4f;
	private Sprite m_toolBacklight = null;
	private TextMesh m_titleShadow = null;

	private List<InventorySlot> m_slots;
	private Tool m_activeTool = null;
	private Sprite m_activeToolIcon = null;
	/// <summary>
	/// Temporary object created for a drag. OnUpdate moves it after the cursor, and DoUpdate
	/// destroys it once no icon is tracked.
	/// </summary>
	private GameObject m_activeToolIconContainer = null;
	private InventorySlot m_activeToolSlot = null;
    public InventorySlot activeToolSlot { get { return m_activeToolSlot; } }
	/// <summary>
	/// Tools in display order after Load. It may hold more than c_capacity entries; the rest are
	/// reached by scrolling.
	/// </summary>
	private List<Tool> m_currentTools = null;
	private bool m_open = false;
	private TextMesh m_title = null;
	/// <summary>
	/// True while a tool is held by a single click. OnUpdate will not close the bar then.
	/// </summary>
	private bool m_toolTakedByClick = false;

	/// <summary>
	/// Shared pending timer for the 0.2 s press-and-hold check in PrepareSlotClick.
	/// </summary>
	private static Timer s_prepareDragTimer;

	#region
	static void GetIconSeek(ref Vector2 iconSeek)
	{}
	static void GetTitleSeek(ref Vector3 titleSeek)
	{}
	/// <summary>
	/// Starts from zero and returns the value after GetIconSeek may adjust it by reference.
	/// OnUpdate subtracts it from the drag clamp bounds.
	/// </summary>
	public static Vector2 iconSeek 
	{
		get 
		{
			Vector2 iconSeek = Vector2.zero;
			GetIconSeek(ref iconSeek);
			return iconSeek;
		}
	}

	/// <summary>
	/// Same pattern for the title offset that OnSlotSingleClick passes to CreateToolTitle.
	/// </summary>
	public static Vector3 titleSeek
	{
		get{
			Vector3 titleSeek = Vector3.zero;
			GetTitleSeek(ref titleSeek);
			return titleSeek;
		}
	}
	#endregion

	/// <summary>
	/// Parents the panel under the in-game panel at z -500 and copies the serialized slots into
	/// m_slots, which Awake must create first. It then records the slot parents and wires the spare
	/// slot, scroll, lock and title handlers. The left scroll button calls ScrollRight and the
	/// right one calls ScrollLeft. The lock buttons' handlers are assigned rather than added, so
	/// they replace any earlier ones.
	/// </summary>
	void OnAwake()
	{
		transform.parent = IngamePanel.instance.transform;
		transform.localPosition = new Vector3(0, 0, -500);
        c_capacity = m_slotsEx.Length;
        foreach (InventorySlot m_slot in m_slotsEx)
        {
            m_slots.Add(m_slot);
        }
		foreach( InventorySlot slot in m_slots )
			m_slotParents.Add(slot.transform.parent.gameObject);
        m_extraSlot = this.GetObject<InventorySlot>("item_slot_ex", true);
        m_extraSlot.onMouseClick += OnSlotClick;
        m_extraSlot.onRightMouseDown += OnSlotRightDown;

		m_buttonScrollLeft.onMouseClick += ScrollRight;
		m_buttonScrollRight.onMouseClick += ScrollLeft;
        m_btnInventoryLocked.onMouseClick = UnlockInventory;
        m_btnInventoryUnlocked.onMouseClick = LockInventory;
        m_invTitle.onMouseClick += OpenInventoryByClick;
        m_anim_inv_open.Stop();
	}
    void OnStart()
    {
        ValidateLockState();
    }

    /// <summary>
    /// Reads the lock flag from GameState and shows the matching button. It snaps the animation,
    /// without sound, to the opened pose when locked or the closed pose otherwise, then re-enables
    /// mouse handling.
    /// </summary>
    public void ValidateLockState()
    {
        m_invLocked = GameState.Has("inventory_locked");
        m_btnInventoryLocked.visible = m_invLocked;
        m_btnInventoryUnlocked.visible = !m_invLocked;
        if (m_invLocked)
        {
            m_anim_inv_open.Rewind(true);
            m_open = true;
        }
        else
        {
            m_anim_inv_open.Rewind(false);
            m_open = false;
        }
        m_ignoreMouse = false;
    }

	/// <summary>
	/// Colours the title and adds a black TextMesh child at local offset (3, -3, 1) as its drop
	/// shadow. The title's text, font, anchor and size are copied once, at creation.
	/// </summary>
	void CreateToolTitleEx()
	{
        // Colour channels are written as 0–255 values divided by 255.
        m_title.renderer.material.color = new Color(( 151f / 255f ), ( 211f / 255f ), ( 247f / 255f ), 1f );
        m_titleShadow = (new GameObject("toolTitleShadow")).AddComponent<TextMesh>();
        m_titleShadow.transform.parent = m_title.transform;
        m_titleShadow.transform.localPosition = new Vector3(3, -3, 1);
        m_titleShadow.text = m_title.text;
        m_titleShadow.font = m_title.font;
        m_titleShadow.anchor = m_title.anchor;
        m_titleShadow.characterSize = m_title.characterSize;
        m_titleShadow.transform.localScale = Vector3.one;
        var renderer = (MeshRenderer)m_titleShadow.gameObject.GetComponent<MeshRenderer>();
        renderer.castShadows = false;
        renderer.receiveShadows = false;                
        renderer.material = m_titleShadow.font.material;
        renderer.material.mainTexture = m_titleShadow.renderer.material.mainTexture;
        renderer.material.shader = m_titleShadow.renderer.material.shader;
        m_titleShadow.renderer.material.color = new Color(0f, 0f, 0f, 1f);
	}


    /// <summary>
    /// Clears any previous highlight and title first, so at most one backlight exists. The
    /// backlight is centred on the slot by placing its hot spot at half its size, sits at local z
    /// -10 and lets clicks pass through. On phones it is scaled by 1.3.
    /// </summary>
    void IlluminateToolOn(InventorySlot slot)
    {
        IlluminateToolOff();
		m_toolBacklight = Sprite.Create("backlight", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("gui/common/light"));
		m_toolBacklight.hotSpot = new Vector2(m_toolBacklight.width/2f, m_toolBacklight.height/2f);
		m_toolBacklight.Resize();
		m_toolBacklight.transform.parent = slot.transform;
        m_toolBacklight.pos = Vector2.zero;
        m_toolBacklight.z = -10f;
        m_toolBacklight.ignoreMouse = true;
        if ( App.isPhone ) m_toolBacklight.transform.localScale *= 1.3f;
	}

    /// <summary>
    /// Removes the title, its shadow and the backlight, skipping any that are null.
    /// </summary>
    void IlluminateToolOff()
    {
        if ( m_title != null )
            GameObject.DestroyObject(m_title);
        if ( m_titleShadow != null )
            GameObject.DestroyObject(m_titleShadow);
		if ( m_toolBacklight != null )
			m_toolBacklight.Destroy();
	}
    /// <summary>
    /// Returns early while hidden. A mouse within ±760 px of the screen centre counts as inside the
    /// bar when its y is below 80, or below 150 while the bar is open, so the open bar has a taller
    /// hover band. On a 1920 px screen the range is x 200 to 1720.
    /// </summary>
    void OnUpdate(float timeDelta)
    {
        if ( !visible )
            return;
		var mousePos = App.mousePosition;
		if ( !m_ignoreMouse ) {
			float centerLine = (float)App.ScreenWidth/2f;
			var checkingInRange = mousePos.x > centerLine - 760f && mousePos.x < centerLine + 760f;
			var checkingInTopArea = mousePos.y < 80f;
			var checkingInDownArea = mousePos.y < 150f;
			
			m_mouseInsideInventory =
				checkingInRange &&
					(
						checkingInTopArea ||
							(checkingInDownArea && 
							 m_open)
						);
			// Hovering opens the bar unless a title click closed it. Otherwise a close is
			// considered when the mouse has just left, or, after a click-close, whenever the mouse
			// is outside. The bar closes only if no tool is held by click, stayOpend is off and
			// the bar is open. If the bar is already closed, the click-close flag is cleared so
			// the next hover can reopen it.
			if (m_mouseInsideInventory && !m_invCloseByClick) {
				DoOpen();
			} else if (!m_mouseInsideInventory || m_invCloseByClick) {
				if ((!m_invCloseByClick && 
				     m_mouseWasInsideInventory) ||
				    (m_invCloseByClick &&
				     !m_mouseInsideInventory))
				{
					if  (!toolTakedByClick &&
					     !stayOpend &&
					     m_open)
					{
						m_invCloseByClick = false;
                        DoClose();
					}
					else if (!m_open)
					{
						m_invCloseByClick = false;
					}
				}
			}
			m_mouseWasInsideInventory = m_mouseInsideInventory;
		}
		
		// The drag container follows the cursor at z -9990, and clamping keeps the whole icon on
		// screen. With a 100 px wide icon whose hot spot is at 50, zero icon seek and a 1920 px
		// screen, x is held between 50 and 1870.
		if ( m_activeToolIconContainer != null )
		{
			var pos = new Vector3(mousePos.x, mousePos.y, -9990f);
			if ( m_activeToolIcon != null )
			{
				pos.x = Mathf.Clamp( pos.x, m_activeToolIcon.hotSpot.x - iconSeek.x, App.ScreenWidth - (m_activeToolIcon.width - m_activeToolIcon.hotSpot.x) - iconSeek.x );
				pos.y = Mathf.Clamp( pos.y, m_activeToolIcon.hotSpot.y - iconSeek.y, App.ScreenHeight - (m_activeToolIcon.height - m_activeToolIcon.hotSpot.y) - iconSeek.y );
			}
			m_activeToolIconContainer.transform.position = pos;
		}
    }

    public bool opened { get { return m_open; } }
    /// <summary>
    /// Lets the visible and spare slots receive the mouse again. DoOpen calls this, and DoClose
    /// calls DisabledSlotRespond as its counterpart.
    /// </summary>
    void EnableSlotsRespond()
    {
        foreach (InventorySlot slot in m_slots)
        {
            slot.ignoreMouse = false;
        }
        m_extraSlot.ignoreMouse = false;
    }
    void DisabledSlotRespond()
    {
        foreach (InventorySlot slot in m_slots)
        {
            slot.ignoreMouse = true;
        }
        m_extraSlot.ignoreMouse = true;
    }
    /// <summary>
    /// Acts only when an instance exists, the bar is closed and mouse handling is on. Repeated
    /// calls therefore play the sound once.
    /// </summary>
    public static void DoOpen()
    {
        if (s_instance != null && !s_instance.m_open && !s_instance.m_ignoreMouse)
        {
            s_instance.EnableSlotsRespond();
            s_instance.m_open = true;
            s_instance.m_anim_inv_open.Play();
            AudioSystem.PlaySound("common/inventory_move_up", false);
            closeOnNextMouseUp = false;
        }
    }
    /// <summary>
    /// Does nothing while the bar is locked, already closed or ignoring the mouse. If the open
    /// animation is within its last 0.01 s, it is stopped and rewound to the opened pose so the
    /// reverse play starts from the end.
    /// </summary>
    public static void DoClose()
    {
        if (s_instance != null && s_instance.m_open && !s_instance.m_invLocked && !s_instance.m_ignoreMouse)
        {
            s_instance.DisabledSlotRespond();
            if (s_instance.m_anim_inv_open.currentTime > s_instance.m_anim_inv_open.duration - 0.01f)
            {
                s_instance.m_anim_inv_open.Stop();
                s_instance.m_anim_inv_open.Rewind(true);
            }
            s_instance.m_open = false;
            s_instance.m_anim_inv_open.PlayBackwards();
            AudioSystem.PlaySound("common/inventory_move_down", false);
            s_instance.stayOpend = false;
            closeOnNextMouseUp = false;
        }
    }
    /// <summary>
    /// Opens the bar, then blocks further SafeOpen and SafeClose calls until a timer of one
    /// animation length clears the guard. The guard is set even if DoOpen declined.
    /// </summary>
    public static void SafeOpen()
    {
        if (s_instance.m_invAnimLocked)
            return;
        DoOpen();
        s_instance.m_invAnimLocked = true;
        s_instance.AddTimer(s_instance.m_anim_inv_open.duration, delegate(Timer t)
        {
            s_instance.m_invAnimLocked = false;
        });        
    }
    /// <summary>
    /// Works like SafeOpen, but clears stayOpend before closing.
    /// </summary>
    public static void SafeClose()
    {
        if (s_instance.m_invAnimLocked)
            return;
        s_instance.stayOpend = false;
        DoClose();
        s_instance.m_invAnimLocked = true;
        s_instance.AddTimer(s_instance.m_anim_inv_open.duration, delegate (Timer t)
        {
            s_instance.m_invAnimLocked = false;
        });        
    }
    /// <summary>
    /// Snaps the animation to the opened pose without sound and without changing m_open. It is
    /// ignored while locked.
    /// </summary>
    public static void FastOpen()
    {
        if(!s_instance.m_invLocked)
            s_instance.m_anim_inv_open.Rewind(true);
    }
    /// <summary>
    /// Snaps the animation to the closed pose under the same rule as FastOpen.
    /// </summary>
    public static void FastClose()
    {
        if (!s_instance.m_invLocked)
            s_instance.m_anim_inv_open.Rewind(false);
    }
    /// <summary>
    /// Stores the flag in GameState so ValidateLockState restores it on the next start, then swaps
    /// the buttons. The bar is not opened here; the lock only stops DoClose.
    /// </summary>
    public void LockInventory(MouseResponder responder = null)
    {
        GameState.Set("inventory_locked", true);
        AudioSystem.PlaySound("common/inventory_lock", false);
        m_invLocked = true;
        m_btnInventoryUnlocked.Hide();
        m_btnInventoryLocked.Show();
    }
    public void UnlockInventory(MouseResponder responder = null)
    {
        GameState.Remove("inventory_locked");
        AudioSystem.PlaySound("common/inventory_unlock", false);
        m_invLocked = false;
        m_btnInventoryUnlocked.Show();
        m_btnInventoryLocked.Hide();
    }
    /// <summary>
    /// A title click closes only a fully open bar, marking the close as by click, and opens only a
    /// fully closed one. Clicks during the animation are ignored.
    /// </summary>
    private void OpenInventoryByClick(MouseResponder sender)
    {
        if (m_open && m_anim_inv_open.currentTime > m_anim_inv_open.duration - 0.01f)
        {
            m_invCloseByClick = true;
            DoClose();
        }
        else if (m_anim_inv_open.currentTime < 0.01f)
        {
            DoOpen();
        }
    }

	/// <summary>
	/// Shifts the window one tool further along the list. It returns when a scroll is running or no
	/// tool lies past the window: with 12 tools and 9 slots it runs for offsets 0 to 2 and stops at
	/// 3.
	/// </summary>
	void ScrollLeft(MouseResponder button = null)
	{
		if ( m_scrollingInProgress || m_toolsCount - m_scrollOffset <= c_capacity )
			return;

		m_buttonScrollLeft.Disable();
		m_buttonScrollRight.Disable();

        m_scrollingInProgress = true;
		m_scrollOffset++;


		// Records each slot's position so slot i can take the place of slot i-1 before anything
		// moves.
		List<Vector2> slotDestinations = new List<Vector2>();
		for (var indx = 1; indx < c_capacity; indx++)
			slotDestinations.Add(m_slots[indx-1].pos);

		for (var indx = 1; indx < c_capacity; indx++)
		{
			var slot = m_slots[indx];
			var parent = m_slotParents[indx-1];
			Vector3 dest = slotDestinations[indx-1];
			slot.AttachTo(parent);
			slot.angle = 0;
			slot.MoveTo(dest, 0, 0.5f);
		}

		// The first slot leaves the row. It is reparented under the animation object and moved to
		// local (-615, -700) over 0.5 s.
		var leftmost = m_slots[0];
		leftmost.Detach();
		leftmost.transform.parent = m_anim_inv_open.transform;
		leftmost.RunAction( Actions.LocalMoveTo.Create(0.5f, new Vector3(-615f, -700f, leftmost.z)) );

		// The spare slot enters at the last parent from a (50, -150) offset and receives the tool
		// at index capacity+offset-1. With 9 slots and the offset now 1, that is index 9, the
		// tenth tool.
		m_extraSlot.AttachTo(m_slotParents[c_capacity - 1]);
		m_extraSlot.pos = new Vector2(50f, -150f);
        m_extraSlot.angle = 0f;
		m_extraSlot.MoveTo(slotDestinations[c_capacity - 2], 0, 0.5f);
		m_extraSlot.tool = m_currentTools[c_capacity + m_scrollOffset - 1];

		// Must run after the reattachments above, because it rebuilds the parent list from each
		// slot's current parent.
		ReenumerateSlotsLeft();

		// Matches the 0.5 s moves. StopScrolling then re-enables the buttons and clears the busy
		// flag.
		Invoke("StopScrolling", 0.5f);
	}
    /// <summary>
    /// Performs the same shift as ScrollLeft but places everything instantly. It ignores
    /// m_scrollingInProgress, revalidates the buttons at once and reports whether a shift happened.
    /// </summary>
    public bool FastScrollLeft()
    {
        if (m_toolsCount - m_scrollOffset <= c_capacity)
            return false;
        m_buttonScrollLeft.Disable();
        m_buttonScrollRight.Disable();

        m_scrollOffset++;


        List<Vector2> slotDestinations = new List<Vector2>();
        for (var indx = 1; indx < c_capacity; indx++)
            slotDestinations.Add(m_slots[indx - 1].pos);

        for (var indx = 1; indx < c_capacity; indx++)
        {
            var slot = m_slots[indx];
            var parent = m_slotParents[indx - 1];
            Vector3 dest = slotDestinations[indx - 1];
            slot.AttachTo(parent);
            slot.angle = 0;
            slot.transform.localPosition = new Vector3(dest.x, dest.y, 0);
        }

        var leftmost = m_slots[0];
        leftmost.Detach();
        leftmost.transform.parent = m_anim_inv_open.transform;
        leftmost.transform.localPosition = new Vector3(-312, -484, leftmost.z);

        m_extraSlot.AttachTo(m_slotParents[c_capacity - 1]);
        m_extraSlot.pos = new Vector2(50, -150);
        m_extraSlot.angle = 0;
        m_extraSlot.transform.localPosition = new Vector3(slotDestinations[c_capacity - 2].x, slotDestinations[c_capacity - 2].y, 0);
        m_extraSlot.tool = m_currentTools[c_capacity + m_scrollOffset - 1];

        ReenumerateSlotsLeft();
        ValidateScrollButtons();
        return true;
    }

	/// <summary>
	/// Shifts the window one tool back and needs an offset of at least 1. After the decrement, the
	/// spare slot enters at the first parent from (-50, -150) with tool m_currentTools[offset].
	/// Each slot i takes slot i+1's recorded place and parent, and the last slot moves to local
	/// (615, -700).
	/// </summary>
	void ScrollRight(MouseResponder button = null)
	{
		if ( m_scrollingInProgress || m_scrollOffset < 1 )
			return;

		m_buttonScrollLeft.Disable();
		m_buttonScrollRight.Disable();
        m_scrollingInProgress = true;
		m_scrollOffset--;

		List<Vector2> slotDestinations = new List<Vector2>();
		for (var indx = 0; indx < c_capacity; indx++)
			slotDestinations.Add(m_slots[indx].pos);

		m_extraSlot.AttachTo(m_slotParents[0]);
		m_extraSlot.pos = new Vector2(-50f, -150f);
        m_extraSlot.angle = 0f;
		m_extraSlot.MoveTo(slotDestinations[0], 0, 0.5f);
		m_extraSlot.tool = m_currentTools[m_scrollOffset - 0];

		for (var indx = 0; indx < c_capacity - 1; indx++) 
		{
			var slot = m_slots[indx];
			var parent = m_slotParents[indx + 1];
			Vector3 dest = slotDestinations[indx + 1];
            slot.AttachTo(parent);
            slot.angle = 0f;
			slot.MoveTo(dest, 0, 0.5f);
		}

		var rightmost = m_slots[c_capacity - 1];
		rightmost.Detach();
		rightmost.transform.parent = m_anim_inv_open.transform;
		rightmost.RunAction( Actions.LocalMoveTo.Create(0.5f, new Vector3(615f, -700f, rightmost.z)) );


		ReenumerateSlotsRight();
						
		Invoke("StopScrolling", 0.5f);
	}
    /// <summary>
    /// Instant form of ScrollRight. It returns false when the window is already at the start.
    /// </summary>
    public bool FastScrollRight()
    {
        if ( m_scrollOffset < 1 )
            return false;

        m_buttonScrollLeft.Disable();
        m_buttonScrollRight.Disable();
        m_scrollOffset--;

        List<Vector2> slotDestinations = new List<Vector2>();
        for (var indx = 0; indx < c_capacity; indx++)
            slotDestinations.Add(m_slots[indx].pos);

        m_extraSlot.AttachTo(m_slotParents[0]);
        m_extraSlot.pos = new Vector2(-50, -150);
        m_extraSlot.angle = 0;
        m_extraSlot.transform.localPosition = new Vector3(slotDestinations[0].x, slotDestinations[0].y, 0);
        m_extraSlot.tool = m_currentTools[m_scrollOffset - 0];

        for (var indx = 0; indx < c_capacity - 1; indx++)
        {
            var slot = m_slots[indx];
            var parent = m_slotParents[indx + 1];
            Vector3 dest = slotDestinations[indx + 1];
            slot.AttachTo(parent);
            slot.angle = 0;
            slot.transform.localPosition = new Vector3(dest.x, dest.y, 0);
        }

        var rightmost = m_slots[c_capacity - 1];
        rightmost.Detach();
        rightmost.transform.parent = m_anim_inv_open.transform;
        rightmost.transform.localPosition = new Vector3(615, -700, rightmost.z);

        ReenumerateSlotsRight();
        ValidateScrollButtons();
        return true;
    }

	/// <summary>
	/// Rotates the slot list after a left shift and recycles the dropped slot as the spare. With
	/// slots s0..s8 and spare e, the list becomes s1..s8, e, and s0 becomes the spare.
	/// </summary>
	void ReenumerateSlotsLeft()
	{
        InventorySlot slot = m_slots[0];
        m_slots = new List<InventorySlot>(m_slots.GetRange(1, c_capacity - 1));
        m_slots.Add(m_extraSlot);
        m_slotParents.Clear();
        foreach (InventorySlot sl in m_slots)
        {
            m_slotParents.Add(sl.transform.parent.gameObject);
        }
        m_extraSlot = slot;
	}

	/// <summary>
	/// Mirror of ReenumerateSlotsLeft: s0..s8 with spare e becomes e, s0..s7, and s8 becomes the
	/// spare.
	/// </summary>
	void ReenumerateSlotsRight()
	{
        var slot = m_slots[c_capacity - 1];
        m_slots = new List<InventorySlot>(m_slots.GetRange(0, c_capacity - 1));
        m_slots.Insert(0, m_extraSlot);
        m_slotParents.Clear();
        foreach (InventorySlot sl in m_slots)
        {
            m_slotParents.Add(sl.transform.parent.gameObject);
        }
        m_extraSlot = slot;
    }

	/// <summary>
	/// Slides every slot one place along while an empty spare enters at the first position, without
	/// changing m_scrollOffset or the tools. A slot still moving targets its pending destination
	/// rather than its current position, so calls made during a move line up on the final places.
	/// </summary>
	public void PlayScrollingAnimation()
	{
        m_scrollingInProgress = true;

		List<Vector2> slotDestinations = new List<Vector2>();
		for (var indx = 0; indx < c_capacity; indx++)
		{
			var slot = m_slots[indx];
			slotDestinations.Add( slot.destination.HasValue ? slot.destination.Value : slot.pos );
		}

		m_extraSlot.AttachTo(m_slotParents[0]);
		m_extraSlot.pos = new Vector2(-50f, -150f);
        m_extraSlot.angle = 0f;
		m_extraSlot.MoveTo(slotDestinations[0], 0, 0.5f);
		m_extraSlot.tool = null;

		for (var indx = 0; indx < c_capacity - 1; indx++) 
		{
			var slot = m_slots[indx];
			var parent = m_slotParents[indx + 1];
			Vector3 dest = slotDestinations[indx + 1];

			slot.AttachTo(parent);
            slot.angle = 0f;
			slot.MoveTo(dest, 0, 0.5f);
		}

		var rightmost = m_slots[c_capacity - 1];
		rightmost.Detach();
		rightmost.transform.parent = m_anim_inv_open.transform;
		rightmost.MoveTo(new Vector2(-3.25f, -732f), 0.5f);
		

		ReenumerateSlotsRight();
		
		Invoke("StopScrolling", 0.5f);
	}

	/// <summary>
	/// The left button, which calls ScrollRight, is enabled while the offset is above zero. The
	/// right button, which calls ScrollLeft, is enabled while tools remain past the window. With 12
	/// tools, 9 slots and offset 3, 12-3 is not above 9, so the right button is disabled.
	/// </summary>
	void ValidateScrollButtons()
	{
		m_buttonScrollLeft.enabled = m_scrollOffset > 0;
		m_buttonScrollRight.enabled = m_toolsCount - m_scrollOffset > c_capacity;
	}

	void StopScrolling()
	{
		ValidateScrollButtons();
        m_scrollingInProgress = false;
	}

	/// <summary>
	/// Load fills slots from the start of the list, so the offset returns to 0 together with it.
	/// </summary>
	void OnClear()
	{
		m_scrollOffset = 0;
		m_extraSlot.tool = null;
	}

	void OnLoad()
	{
		m_toolsCount = m_currentTools.Count;
        ValidateScrollButtons();
	}

	void OnActiveToolClick()
	{
		AudioSystem.PlaySound("common/take_item_from_inv", false);
	}

	void OnIncompleteToolClick()
	{
        IngamePanel.ShowTip( Localization.GetString( "incomplete_tool" , "tips" ));
	}

	void OnToolPicked()
	{
		stayOpend = false;
	}

    public Tool activeTool { get { return m_activeTool; } }


	/// <summary>
	/// Sets the shared instance and creates m_slots before OnAwake fills it. Slot handlers are
	/// wired afterwards so they cover the serialized slots; the spare was wired in OnAwake.
	/// </summary>
	void Awake()
	{
		s_instance = this;
		m_slots = new List<InventorySlot>();

		OnAwake();

		foreach (var slot in m_slots)
		{
			slot.onMouseClick += OnSlotClick;
			slot.onRightMouseDown += OnSlotRightDown;
		}
	}

	/// <summary>
	/// Fills the slots, then applies the saved lock state.
	/// </summary>
	void Start()
	{
		Reload();
		OnStart();
		
		SubstituteHDTextures.SubstituteIfHDDevice(this);
	}

	/// <summary>
	/// Destroys a leftover drag container whose icon is no longer tracked. This is how the
	/// container is removed after a tool flies back.
	/// </summary>
	public override void DoUpdate(float timeDelta)
	{
		if ( m_activeToolIconContainer != null &&
		     m_activeToolIcon == null ) {
			UnityEngine.GameObject.DestroyObject(m_activeToolIconContainer);
			m_activeToolIconContainer = null;
		}
		
		OnUpdate(timeDelta);
	}

	/// <summary>
	/// Builds a TextMesh copy of the slot's title under the given parent. It is placed at the tool
	/// icon plus the slot's own title-to-slot offset and titleSeek, and its material takes the slot
	/// title's texture and shader.
	/// </summary>
	void CreateToolTitle(InventorySlot slot, Transform parent, Vector3 titleSeek)
	{
		var slotTitle = slot.title;
		m_title = new GameObject("toolTitle").AddComponent<TextMesh>();
		m_title.gameObject.AddComponent<MonoBehaviourEx>();
		m_title.transform.parent = parent;
		Vector2 titleOffset = slot.title.transform.position - slot.transform.position;
		m_title.transform.position = slot.toolIcon.transform.position + new Vector3(titleOffset.x + titleSeek.x, titleOffset.y + titleSeek.y, titleSeek.z);
		m_title.text = slotTitle.text;
		m_title.font = slotTitle.font;
		m_title.anchor = slotTitle.anchor;
		m_title.characterSize = slotTitle.characterSize;
		m_title.transform.localScale = slotTitle.transform.localScale;
		var renderer = (MeshRenderer)m_title.gameObject.GetComponent<MeshRenderer>();
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		
		renderer.material = m_title.font.material;
		renderer.material.mainTexture = slotTitle.renderer.material.mainTexture;
		renderer.material.shader = slotTitle.renderer.material.shader;
		
		CreateToolTitleEx();
	}

	void CreateToolTitle(InventorySlot slot, Transform parent)
	{
		CreateToolTitle(slot, parent, Vector3.zero);
	}

	/// <summary>
	/// A right press on any slot returns the held tool to its slot with animation.
	/// </summary>
	void OnSlotRightDown(MouseResponder slot)
	{
		DropActiveTool(true);
	}

	public bool toolTakedByClick { get { return m_toolTakedByClick; } }

	/// <summary>
	/// Click-to-take mode: a click while a tool is active only drops it. Otherwise the slot's tool
	/// becomes active, unless it is a multi-piece tool still missing pieces. With pieces 3 and
	/// piecesFound 2, a tip is shown and nothing is taken, while a single-piece tool is always
	/// taken. A taken tool is highlighted, titled and flagged as taken by click so the bar stays
	/// open, and Scene.m_dontDropTool is set. Clicking an empty slot clears the highlight.
	/// </summary>
	public void OnSlotSingleClick(MouseResponder slotObject)
	{
		if( !DropActiveTool() ) {
			if ( (m_activeTool == null) || 
			     (m_activeTool != (slotObject as InventorySlot).tool) ) {
				var slot = (slotObject as InventorySlot);
				m_activeTool = slot.tool;
				if( m_activeTool != null ) {
					if ( ( m_activeTool.pieces > 1 ) && 
					     ( m_activeTool.piecesFound < m_activeTool.pieces ) ) {
						OnIncompleteToolClick();
						m_activeTool = null;
					} else {
						IlluminateToolOn(slot);
						OnActiveToolClick();
						m_toolTakedByClick = true;
						m_activeToolSlot = slot;
						m_activeToolIcon = slot.toolIcon;
						
						Scene.m_dontDropTool = true;
						
						CreateToolTitle( slot, slot.transform.parent, titleSeek );
					}
				}
				else
				{
                    IlluminateToolOff();
					m_toolTakedByClick = false;
				}
			}
		}
	}

	/// <summary>
	/// Waits 0.2 s before starting a drag, and a second press while waiting restarts the wait on
	/// the same shared timer. When the timer fires with the left button still held, any click-taken
	/// tool is dropped and the slot's tool is picked up for dragging.
	/// </summary>
	void PrepareSlotClick(MouseResponder slotObject)
	{
		if ( s_prepareDragTimer != null )
		{
			s_prepareDragTimer.timeToFire = 0.2f;
			return;
		}

		OnToolPicked();
		s_prepareDragTimer = AddTimer(0.2f, delegate(Timer t) {
			s_prepareDragTimer = null;
			if ( slotObject != null &&
                (UnityEngine.Input.GetMouseButton(0)) )
			{
				if (toolTakedByClick)
					DropActiveTool();

				OnSlotClick(slotObject);
			}
		});
	}

	/// <summary>
	/// Drag mode: after the same drop and incomplete-tool checks as OnSlotSingleClick, the icon's
	/// actions are cancelled. The icon then moves into a new container at its current world
	/// position, which OnUpdate moves after the cursor, and the cursor shows a hand.
	/// </summary>
	void OnSlotClick(MouseResponder slotObject)
	{
		if( !DropActiveTool() ) {
			var slot = (slotObject as InventorySlot);
			m_activeTool = slot.tool;
			if( m_activeTool != null ) {
				if ( ( m_activeTool.pieces > 1 ) && 
				     ( m_activeTool.piecesFound < m_activeTool.pieces ) ) {
					OnIncompleteToolClick();
					m_activeTool = null;
				} else {
					OnActiveToolClick();
					m_activeToolSlot = slot;
					m_activeToolIcon = slot.toolIcon;
					m_activeToolIconContainer = new GameObject("activeToolIconContainer");
					m_activeToolIconContainer.transform.position = m_activeToolIcon.transform.position;
					m_activeToolIcon.actionManager.RemoveAllActions();
					m_activeToolIcon.transform.parent = m_activeToolIconContainer.transform;
					m_activeToolIcon.transform.localPosition = Vector3.zero;
					
					OnToolPicked();
					
					App.OverrideCursor(Cursor.Type.Hand);
					
					Scene.m_dontDropTool = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns false when no tool is active. With goBack and an icon, the icon is reparented to its
	/// slot and either flies back over 0.4 s to local (0, 0, -25), with the tool marked as flying
	/// until the flight ends, or is placed there at once. Without goBack, a complete tool triggers
	/// Reload. Reload's Clear calls this method again with goBack and no animation, which snaps the
	/// icon home and clears the active fields before the slots refill.
	/// </summary>
	public bool DropActiveTool(bool goBack = true, bool dynamically = true)
	{
		if( m_activeTool != null )
		{
			if ( goBack && 
			     m_activeToolIcon != null ) {
				m_activeToolIcon.transform.parent = m_activeToolSlot.transform;
				m_activeToolIcon.transform.localRotation = Quaternion.identity;
				var actionManager = m_activeToolIcon.GetComponent<Actions.ActionManager>();
				if ( actionManager != null )
					actionManager.RemoveAllActions();
                if ( dynamically ) {
                    // Held in a local because m_activeTool is cleared below, before the callback
                    // runs.
                    var tool = m_activeTool;
                    tool.flying = true;
                    m_activeToolIcon.RunAction( Actions.Sequence.Create(
                        Actions.LocalMoveTo.Create(
                        m_dropToolFlyTime, new Vector3(0f, 0f, -25f) ),
                        Actions.CallFunc.Create( ()=>{ tool.flying = false; })
                        ) );
                } else {
					m_activeToolIcon.transform.localPosition = new Vector3(0f, 0f, -25f);
                }
			}
			else
			{
				if ( m_activeTool.pieces <= 1 ||
				     m_activeTool.piecesFound >= m_activeTool.pieces )
					Reload();
			}

			// After a goBack the icon is still tracked at this point, so the emptied container
			// stays until DoUpdate removes it.
			if ( m_activeToolIconContainer != null &&
			     m_activeToolIcon == null ) {
				Object.DestroyObject(m_activeToolIconContainer);
				m_activeToolIconContainer = null;
			}

			m_activeTool = null;
			m_activeToolIcon = null;
			m_activeToolSlot = null;
			
			m_toolTakedByClick = false;
            IlluminateToolOff();

			App.OverrideCursor(null);

			return true;
		}

	    return false;
	}


	/// <summary>
	/// Puts any held tool back without animation, empties every visible slot and resets scrolling.
	/// </summary>
	public void Clear()
	{
		DropActiveTool(true, false);
		foreach (var slot in m_slots)
			slot.tool = null;

		OnClear();
	}

	/// <summary>
	/// Does nothing until slots exist. Without flying tools, it keeps tools that are not flying,
	/// plus flying multi-piece tools with more than one piece found. The list is reversed and
	/// copied into the slots in order until they run out. With 12 tools and 9 slots, the first 9
	/// are shown and m_toolsCount becomes 12, which enables scrolling.
	/// </summary>
	public void Load(bool withFlyingTools = true)
	{
		if ( m_slots.Count == 0 )
		{
			Debug.Log("slots not ready");
			return;
		}

        if (withFlyingTools)
        {
            m_currentTools = Tools.GetAllAlive();
        }
        else
        {
            m_currentTools.Clear();
            foreach (Tool tool in Tools.GetAllAlive())
            {
                
                if (!tool.flying || 
                    (tool.pieces > 1 && 
                     tool.piecesFound > 1))
                {
                    m_currentTools.Add(tool);
                }
            }
        }
        m_currentTools.Reverse();

        var index = 0;
        foreach (var tool in m_currentTools)
        {
            if (index == m_slots.Count)
                break;
            m_slots[index].tool = tool;
            index++;
        }
	    OnLoad();
	}

    public void ResetToolsFlyingState() {
        foreach (Tool tool in Tools.GetAllAlive())
        {            
            tool.flying = false;            
        }
    }
	
	/// <summary>
	/// Does nothing when no instance exists.
	/// </summary>
	public static void Reload(bool withFlyingTools = true)
	{
		if ( s_instance != null )
		{
			s_instance.Clear();
			s_instance.Load(withFlyingTools);
		}
	}

	public Vector3 getFirstSlot()
	{
		return getPosForSlot(m_slots[0]);
	}

	/// <summary>
	/// Returns the position of the first empty slot, or a fixed fallback point when every slot
	/// holds a tool.
	/// </summary>
	public Vector3 getFreeSlot()
	{
		foreach( InventorySlot slot in m_slots )
			if( slot.tool == null )
				return getPosForSlot(slot);
		return new Vector3(512f, 25f, -5750f);
	}

	/// <summary>
	/// Finds the first visible slot whose tool has the given name. pos stays zero when none
	/// matches.
	/// </summary>
	public bool getSlotForTool(string toolName, out Vector3 pos)
	{
		pos = Vector3.zero;
		foreach( InventorySlot slot in m_slots )
			if( slot.tool != null && slot.tool.name == toolName ) {
				pos = getPosForSlot(slot);
				return true;
			}
		return false;
	}

    public Sprite activeToolIcon { get { return m_activeToolIcon; } }

    /// <summary>
    /// Returns the slot's world position with z decreased by 25, matching the -25 local z a
    /// returned icon takes.
    /// </summary>
    Vector3 getPosForSlot(InventorySlot slot)
	{
		Vector3 v = slot.transform.position;
		v.z -= 25f;
        return v;
	}

	public List<InventorySlot> slots {get{return m_slots;}}

    public bool open { get { return m_open; } }

	/// <summary>
	/// Outlines the App screen size in blue in the Scene view.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = UnityEngine.Color.blue;
		Gizmos.DrawLine(Vector2.zero, new Vector3(App.ScreenWidth, 0));
		Gizmos.DrawLine(new Vector3(App.ScreenWidth, 0), new Vector3(App.ScreenWidth, App.ScreenHeight));
		Gizmos.DrawLine(new Vector3(App.ScreenWidth, App.ScreenHeight), new Vector3(0, App.ScreenHeight));
		Gizmos.DrawLine(new Vector3(0, App.ScreenHeight), Vector2.zero);
	}
}
