/*
 * Shows the player's diary in two views: a page view, loaded from the diary resources for the
 * journal's current page, and a contents view drawn on a 3D sheet that flips over it. Start opens
 * the page view. The home button copies the current page into two render textures on the sheet's
 * material and plays the flip forward. A contents entry or the history button plays the same clip
 * backwards and then restores the real page. Left and right arrows step through the found pages
 * with 2D turn animations, while m_oldPrefab holds the page resting on the static sheet and
 * m_activePageIndex its position in findedPages.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


public class DiaryScreen : Screen
{
	/// <summary>
	/// Length in seconds of a left or right page turn; the rewinds keep the navigation hidden and
	/// the replaced page alive for this long.
	/// </summary>
	private const float ANIM_TIME = 1.0f;
	#region Inspector fields
	[SerializeField] private CompositionSequence m_animationClickLeft;
	[SerializeField] private CompositionSequence m_animationClickRight;
	[SerializeField] private CompositionSequence m_animationStatic;
	[SerializeField] private CompositionElement m_layerSheetStatic;
	[SerializeField] private CompositionElement m_layerSheetForLeft;
	[SerializeField] private CompositionElement m_layerSheetForRight;
	[SerializeField] private CompositionElement m_layerSheetCenterLeft;
	[SerializeField] private CompositionElement m_layerSheetCenterRight;
	[SerializeField] private Button m_buttonClose;
	[SerializeField] private Button m_buttonHome;
	[SerializeField] private Button m_buttonHistory;
	[SerializeField] private Button m_buttonLeft;
	[SerializeField] private Button m_buttonRight;
	[SerializeField] private Sprite m_buttonLeftBg;
	[SerializeField] private Sprite m_buttonRightBg;
	[SerializeField] private ActiveZone m_zoneLeftClick;
	[SerializeField] private ActiveZone m_zoneRightClick;
	[SerializeField] private Sprite m_layerSheetStaticLeft;
	[SerializeField] private Sprite m_layerSheetStaticRight;
	[SerializeField] private TextMesh m_numberCenter;
	[SerializeField] private TextMesh m_numberLeft;
	[SerializeField] private TextMesh m_numberRight;
	[SerializeField] private Sprite m_numberCenterBg;
	[SerializeField] private Sprite m_numberLeftBg;
	[SerializeField] private Sprite m_numberRightBg;
	[SerializeField] private Animation m_paperRoot;
	[SerializeField] private SkinnedMeshRenderer m_listRoot;
	[SerializeField] private GameObject m_contentsSE;
	[SerializeField] private Sprite m_layerCheck;
	
	[SerializeField] private CompositionSequence m_animationGlow;
	#endregion

	/// <summary>
	/// Cached by ValidateNavigations and read by the fade and hide helpers, which act only on the
	/// sides marked available.
	/// </summary>
	private bool m_availableLeft = true;
	private bool m_availableRight = true;
	/// <summary>
	/// Position of the shown page in findedPages; -1 when no current page is stored or it isn't in
	/// the list.
	/// </summary>
	private int m_activePageIndex = -1;
	/// <summary>
	/// Contents entries found under m_contentsSE, filled once in CreateContentsSwitch.
	/// </summary>
	private GameElement[] m_contents;

	/// <summary>
	/// Page instantiated by the latest ShowCurrentPage call; once a turn finishes it is copied into
	/// m_oldPrefab, the page resting on the static sheet.
	/// </summary>
	private GameObject m_newPrefab;
	private GameObject m_oldPrefab;

	/// <summary>
	/// Length of the paper clip, used both as the timer delay for a flip and as the start time when
	/// the clip plays backwards.
	/// </summary>
	private float m_animTime3D;

	public override void Start()
	{
		base.Start();

		// Shifts the screen right by a third of UI.leftSide and moves the paper left by the same
		// amount.
		x = UI.leftSide/3f;
		m_paperRoot.transform.position = new Vector3(m_paperRoot.transform.position.x - UI.leftSide/3f, m_paperRoot.transform.position.y, m_paperRoot.transform.position.z);

		m_animationGlow.StopAndHide();
		m_animTime3D = m_paperRoot[m_paperRoot.clip.name].length;
		// The 3D paper stays inactive until the home button shows the contents.
		m_paperRoot.gameObject.SetActiveRecursively(false);
		z = -8000;

		// The inventory panel stays frozen while the diary is open; OnLeave undoes it.
		if(GenericPanel<InventoryPanel>.instance != null)
			GenericPanel<InventoryPanel>.instance.Freeze();
		
		m_animationClickRight.StopAndHide();
		m_animationClickLeft.StopAndHide();

		m_buttonHistory.Hide();

		m_buttonClose.onMouseClick = OnCloseButtonClick;
		if (App.isPhone) {
			m_buttonLeftBg.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			m_buttonLeft.transform.localScale = new Vector3(1.2f, 1.2f, 1);
			m_buttonRightBg.transform.localScale = new Vector3(1.5f, 1.5f, 1);
			m_buttonRight.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		}
		m_buttonLeft.onMouseClick = OnLeftButtonClick;
		m_zoneLeftClick.onMouseClick = OnLeftButtonClick;
		m_buttonRight.onMouseClick = OnRightButtonClick;
		m_zoneRightClick.onMouseClick = OnRightButtonClick;
		m_buttonHome.onMouseClick = OnHomeButtonClick;
		m_buttonHistory.onMouseClick = OnHistoryButtonClick;

		m_zoneLeftClick.onMouseEnter = OnZoneLeftEnter;
		m_zoneRightClick.onMouseEnter = OnZoneRightEnter;
		m_zoneLeftClick.onMouseLeave = OnZoneLeftLeave;
		m_zoneRightClick.onMouseLeave = OnZoneRightLeave;

		if(Profiles.current.journal.currentPage != string.Empty)
		{
			// The current page is remembered under diary_add_page so that the first flip to the
			// contents makes its chapter entry glow once.
			GameState.Set("diary_add_page", Profiles.current.journal.currentPage);
			m_activePageIndex = Profiles.current.journal.findedPages.IndexOf(Profiles.current.journal.currentPage);
		}
		else
			Debug.Log("curent diary page not found");

		
		// Contents are built before the page is shown; their entries start out ignoring the mouse
		// and are enabled only after the home flip reveals them.
		CreateContentsSwitch();
		ShowCurrentPage(m_layerSheetStatic);
		ValidateNavigations();

		// The first page loaded becomes the page on the static sheet; if nothing loaded, both
		// fields stay null.
		m_oldPrefab = m_newPrefab;
		
		AddTutorial();
	}

	public override void OnLeave()
	{
		base.OnLeave();

		// Releases the Freeze from Start, but only while IngamePanel.instance is non-null.
		if(IngamePanel.instance != null)
			GenericPanel<InventoryPanel>.instance.UnFreeze();
	}

	/// <summary>
	/// Only chapters whose first page (entry name plus "_1") is in findedPages become clickable and
	/// get a copy of the check sprite placed 20 units left of and 10 below the entry; the others
	/// are dimmed to grey at a quarter alpha. ignoreMouse is set here, so entries stay inert until
	/// EnableContents runs after the flip to the contents.
	/// </summary>
	private void CreateContentsSwitch()
	{
		m_contents = m_contentsSE.GetComponentsInChildren<GameElement>();
		
		foreach(var ge in m_contents)
		{
			if(Profiles.current.journal.findedPages.Contains(ge.gameObject.name + "_1"))
			{
				ge.gameObject.AddComponent<BoxCollider>();
				
				// Hovering tints the entry's text brown; leaving restores black.
				ge.onMouseEnter = delegate(MouseResponder m){m.GetComponent<TextMesh>().renderer.material.color = new Color(0.3529412f, 0.2274509f, 0, 1);};
				ge.onMouseLeave = delegate(MouseResponder m){m.GetComponent<TextMesh>().renderer.material.color = new Color(0, 0, 0, 1);};
				ge.onMouseClick = OnContentsClick;
				ge.ignoreMouse = true;

				var check = m_layerCheck.Clone();

				check.name = "check_" + ge.name;
				check.transform.position = ge.transform.position - new Vector3(20, 10, 0);
			}
			else {
				ge.renderer.material.color = new Color(0.3529412f, 0.3529412f, 0.3529412f, 0.25f);
			}
		}

		// The template check sprite is hidden after cloning, so only the copies stay visible.
		m_layerCheck.Hide();
	}

	/// <summary>
	/// Switches from the contents to the chosen chapter's first page: the old page is destroyed and
	/// the new one loaded onto the static sheet, then copied into the sheet's textures so the
	/// reversed flip shows it before the real page is revealed.
	/// </summary>
	private void OnContentsClick(MouseResponder m)
	{

		DisableContents();
		
		m_buttonHistory.Disable();
		m_buttonHistory.FadeOutAndHide();

		m_buttonHome.Disable();
		m_buttonHome.ShowAndFadeIn();
		

		Destroy(m_oldPrefab);
		
		string page = m.name + "_1";

		// Entries get this handler only when their name plus _1 is in findedPages, so IndexOf
		// finds the page.
		m_activePageIndex = Profiles.current.journal.findedPages.IndexOf(page);
		Profiles.current.journal.currentPage = page;

		ShowCurrentPage(m_layerSheetStatic);
		
		m_oldPrefab = m_newPrefab;


		// The static sheet is shown and moved to DiaryLayer only for the two snapshots, because
		// the render camera culls every other layer; it returns to Default and is hidden straight
		// after.
		m_animationStatic.ShowAndPlay();
		SetLayer(m_animationStatic, "DiaryLayer");
		// Old snapshots are freed before new ones are made, so each flip leaves no render textures
		// behind.
		ReleaseSheetTextures();
		// The back face is taken without the page content and the front face with it.
		m_listRoot.material.SetTexture("_BackTex", GetRenderTexture(false));
		m_listRoot.material.mainTexture = GetRenderTexture(true);
		SetLayer(m_animationStatic, "Default");
		m_animationStatic.StopAndHide();

		// The real page is hidden while the 3D sheet carries its picture.
		m_oldPrefab.gameObject.SetActiveRecursively(false);

		// Playing from the clip's end at speed -1 runs the flip backwards, from contents to page.
		m_paperRoot[m_paperRoot.clip.name].speed = -1;
		m_paperRoot[m_paperRoot.clip.name].time = m_animTime3D;
		PlaySound("common/diary_move");
		m_paperRoot.Play();

		AddTimer(m_animTime3D, delegate(Timer t) {

				// Restoring forward speed and time 0 leaves the clip ready for the next home
				// click.
				m_paperRoot[m_paperRoot.clip.name].speed = 1;
				m_paperRoot[m_paperRoot.clip.name].time = 0;
				m_paperRoot.gameObject.SetActiveRecursively(false);
				m_oldPrefab.gameObject.SetActiveRecursively(true);

				m_animationStatic.ShowAndPlay();

				ValidateNavigations();
				FadeInNavigations();

				m_buttonHome.Enable();
			}, null);

	}

	private void DisableContents()
	{
		foreach(var ge in m_contents)
		{
			ge.ignoreMouse = true;
		}
	}

	/// <summary>
	/// Runs only after the flip to the contents finishes; DisableContents runs before any flip back
	/// to a page.
	/// </summary>
	private void EnableContents()
	{
		foreach(var ge in m_contents)
		{
			ge.ignoreMouse = false;
		}
	}

	/// <summary>
	/// Highlights the left half of the sheet and its number background while the pointer is over
	/// the left zone; the sheet gets a clone so the two sprites don't run one action instance.
	/// </summary>
	private void OnZoneLeftEnter(MouseResponder m)
	{

		var actionToDefault = Actions.IlluminateTo.Create(0.25f, 0.25f);
		
		m_layerSheetStaticLeft.RunAction(actionToDefault.Clone());
		m_numberLeftBg.RunAction(actionToDefault);
		
	}
	
	private void OnZoneRightEnter(MouseResponder m)
	{
		var actionToDefault = Actions.IlluminateTo.Create(0.25f, 0.25f);
		
		m_layerSheetStaticRight.RunAction(actionToDefault.Clone());
		m_numberRightBg.RunAction(actionToDefault);
	}

	/// <summary>
	/// Built with 0 in place of 0.25, this undoes the change made on enter.
	/// </summary>
	private void OnZoneLeftLeave(MouseResponder m)
	{
		var actionToDefault = Actions.IlluminateTo.Create(0.25f, 0);
		
		m_layerSheetStaticLeft.RunAction(actionToDefault.Clone());
		m_numberLeftBg.RunAction(actionToDefault);
	}
	
	private void OnZoneRightLeave(MouseResponder m)
	{
		var actionToDefault = Actions.IlluminateTo.Create(0.25f, 0);
		
		m_layerSheetStaticRight.RunAction(actionToDefault.Clone());
		m_numberRightBg.RunAction(actionToDefault);
	}

	/// <summary>
	/// Destroys the first child of the static sheet, the page shown there, before popping the
	/// screen; UnloadUnusedAssets then frees loaded assets that nothing references any more.
	/// </summary>
	private void OnCloseButtonClick(MouseResponder m)
	{
		PlaySound("common/book_close");

		if (m_layerSheetStatic.transform.GetChildCount() > 0) {
			Destroy(m_layerSheetStatic.transform.GetChild(0).gameObject);
		}
		screenStack.Pop(this);
		Resources.UnloadUnusedAssets();
	}

	private void OnLeftButtonClick(MouseResponder m)
	{
		RewindLeft();
	}
	
	private void OnRightButtonClick(MouseResponder m)
	{
		RewindRight();
	}

	/// <summary>
	/// Flips from the page to the contents: the page is copied onto the 3D sheet and hidden, then
	/// the clip plays forward; the history button and contents become usable only when the clip
	/// ends.
	/// </summary>
	private void OnHomeButtonClick(MouseResponder m)
	{
		m_buttonHome.Disable();
		m_buttonHome.FadeOutAndHide();

		m_buttonHistory.Disable();
		m_buttonHistory.ShowAndFadeIn();

		FadeOutNavigations();

		
		// The paper must be active before its textures are set and its clip is played.
		m_paperRoot.gameObject.SetActiveRecursively(true);

		SetLayer(m_animationStatic, "DiaryLayer");
		ReleaseSheetTextures();
		m_listRoot.material.mainTexture = GetRenderTexture(true);
		m_listRoot.material.SetTexture("_BackTex", GetRenderTexture(false));
		SetLayer(m_animationStatic, "Default");

		m_animationStatic.StopAndHide();
		
		m_oldPrefab.gameObject.SetActiveRecursively(false);
		PlaySound("common/diary_move");
		m_paperRoot.Play();


		AddTimer(m_animTime3D, delegate(Timer t) {

			m_buttonHistory.Enable();
			
			// The glow plays after the flip so it is seen on the contents.
			PlayAnimationGlowIfNeeded();
			EnableContents();
			
		},null);
	}

	/// <summary>
	/// Plays at most once per stored value: the key is cleared before the search, and the loop
	/// stops at the first matching entry.
	/// </summary>
	private void PlayAnimationGlowIfNeeded()
	{
		string newPageName = (string)GameState.Get("diary_add_page", string.Empty);
		
		if(newPageName != string.Empty)
		{
			GameState.Set("diary_add_page", string.Empty);
			
			foreach(var ge in m_contents)
			{
				// The stored name is a page ("chapter_08_1"); the entries are named by chapter.
				if(ge.name == newPageName.Substring(0, newPageName.LastIndexOf('_')))
				{
					// The glow sits 70 units right of and 13 below the entry's origin, at z -5.
					m_animationGlow.transform.localPosition = new Vector3(ge.x + 70, ge.y - 13, -5);
					m_animationGlow.ShowAndPlay();
					
					m_animationGlow.onFinish = delegate(CompositionSequence a) {
						m_animationGlow.Hide();
					};
					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns from the contents to the page left there without reloading: the textures set by the
	/// home click already show m_oldPrefab, so only the reversed flip is needed before the page is
	/// reactivated.
	/// </summary>
	private void OnHistoryButtonClick(MouseResponder m)
	{
		DisableContents();

		m_buttonHistory.Disable();
		m_buttonHistory.FadeOutAndHide();
		
		m_buttonHome.Disable();
		m_buttonHome.ShowAndFadeIn();


		
		m_paperRoot[m_paperRoot.clip.name].speed = -1;
		m_paperRoot[m_paperRoot.clip.name].time = m_animTime3D;
		PlaySound("common/diary_move");
		m_paperRoot.Play();
		
		AddTimer(m_animTime3D, delegate(Timer t) {

			m_paperRoot[m_paperRoot.clip.name].speed = 1;
			m_paperRoot[m_paperRoot.clip.name].time = 0;
			m_paperRoot.gameObject.SetActiveRecursively(false);
			m_oldPrefab.gameObject.SetActiveRecursively(true);
			
			m_animationStatic.ShowAndPlay();
			ValidateNavigations();
			FadeInNavigations();

			m_buttonHome.Enable();
		}, null);
	}

	/// <summary>
	/// Renders DiaryLayer once into a new screen-sized ARGB32 texture that the caller owns and must
	/// free, as ReleaseSheetTextures does. Without content, m_oldPrefab is switched off for the
	/// render and back on after it, giving the bare sheet for the back face.
	/// </summary>
	private Texture GetRenderTexture(bool withContent)
	{
		if(withContent == false)
		{
			m_oldPrefab.gameObject.SetActiveRecursively(false);
		}

		var seOwner = new GameObject("temp");
		// The camera ends up at world z -9500 (-9000 plus its local -500) and, with far 5000,
		// draws up to z -4500, a range that includes the screen placed at z -8000 in Start.
		seOwner.transform.position = new Vector3(0, 0, -9000);

		var goCamera = new GameObject("temp_camera");
		goCamera.transform.parent = seOwner.transform;
		// The horizontal centre is ScreenWidth/3.5, about 293 for a width of 1024, not the screen
		// centre; an orthographicSize of half the height makes the view exactly ScreenHeight units
		// tall.
		goCamera.transform.localPosition = new Vector3(App.ScreenWidth/3.5f, App.ScreenHeight/2, -500);

		var cameraIn = goCamera.AddComponent<Camera>();

		cameraIn.orthographic = true;
		cameraIn.orthographicSize = App.ScreenHeight/2;
		cameraIn.far = 5000;
		// Clearing to transparent black keeps everything outside the sheet see-through in the
		// texture.
		cameraIn.clearFlags = CameraClearFlags.SolidColor;
		cameraIn.backgroundColor = new Color(0, 0, 0, 0);
		cameraIn.cullingMask = 1 << LayerMask.NameToLayer("DiaryLayer");
		cameraIn.depth = -10;

		var rt = new RenderTexture(App.ScreenWidth, App.ScreenHeight, 32, RenderTextureFormat.ARGB32);
		cameraIn.targetTexture = rt;
		// Render draws immediately, so destroying the temporary camera afterwards leaves the
		// texture intact.
		cameraIn.Render();
		Destroy(seOwner);

		if(withContent == false)
		{
			m_oldPrefab.gameObject.SetActiveRecursively(true);
		}

		return rt;
	}

	/// <summary>
	/// Frees the sheet's current textures only when they are render textures; any other texture on
	/// the material is left alone.
	/// </summary>
	private void ReleaseSheetTextures()
	{
		foreach(var tex in new Texture[]{ m_listRoot.material.mainTexture, m_listRoot.material.GetTexture("_BackTex") })
		{
			var old = tex as RenderTexture;
			if(old != null)
			{
				old.Release();
				Destroy(old);
			}
		}
	}

	/// <summary>
	/// Sets the layer on the object and on every object under it, inactive ones included; objects
	/// with several components are simply set more than once.
	/// </summary>
	private void SetLayer(Component anim, string layerName)
	{
		anim.gameObject.layer = LayerMask.NameToLayer(layerName);
		var c = anim.GetComponentsInChildren<Component>(true);
		foreach(var e in c)
		{
			e.gameObject.layer = LayerMask.NameToLayer(layerName);
		}
	}

	/// <summary>
	/// Steps back one page. The index is not range-checked here; the only callers are the left
	/// button and zone, which ValidateNavigations hides at index 0 or below.
	/// </summary>
	private void RewindLeft()
	{
		m_activePageIndex--;
		Profiles.current.journal.currentPage = Profiles.current.journal.findedPages[m_activePageIndex];

		// Validation comes before HideNavigationsForAWhile because that helper, and the fade-in it
		// schedules, act only on the sides available for the new page.
		ValidateNavigations();
		HideNavigationsForAWhile(ANIM_TIME);

		// The outgoing page rides on the centre-left layer of the turn animation, while the new
		// one is loaded onto the left-facing layer beneath it.
		m_oldPrefab.transform.parent = m_layerSheetCenterLeft.transform;
		m_oldPrefab.transform.localPosition = Vector3.zero;
		m_oldPrefab.transform.localEulerAngles = Vector3.zero;
		m_oldPrefab.transform.localScale = Vector3.one;

		ShowCurrentPage(m_layerSheetForLeft);
		// With ANIM_TIME 1.0 the outgoing page starts fading at 0.5 s and is destroyed at 1.0 s.
		DestroyOldPageContent(m_layerSheetCenterLeft, ANIM_TIME);

		PlaySound("common/diary_move");


		m_animationStatic.StopAndHide();

		m_animationClickLeft.ShowAndPlay();
		var list = m_animationClickLeft.GetComponentInChild<CompositionSequence>("main_list");
		float oldZ = list.transform.localPosition.z;

		// About a quarter second into the turn, the main_list sheet is moved to z -30 so it draws
		// in front; its original z is restored when the animation finishes.
		AddTimer(0.267f, delegate(Timer t) {
			list.transform.localPosition = new Vector3(list.pos.x, list.pos.y, -30);
		},null);

		// On finish the new page becomes the resting page and is reparented to the static sheet
		// with a reset transform.
		m_animationClickLeft.onFinish = delegate(CompositionSequence a) {

			m_oldPrefab = m_newPrefab;
			m_oldPrefab.transform.parent = m_layerSheetStatic.transform;
			m_oldPrefab.transform.localPosition = Vector3.zero;
			m_oldPrefab.transform.localEulerAngles = Vector3.zero;
			m_oldPrefab.transform.localScale = Vector3.one;

			m_animationClickLeft.Hide();
			m_animationStatic.Show();
			list.transform.localPosition = new Vector3(list.pos.x, list.pos.y, oldZ);
		};

	}

	/// <summary>
	/// Mirror of RewindLeft; ValidateNavigations hides the right controls when the index is the
	/// last one.
	/// </summary>
	private void RewindRight()
	{
		m_activePageIndex++;
		Profiles.current.journal.currentPage = Profiles.current.journal.findedPages[m_activePageIndex];

		ValidateNavigations();
		HideNavigationsForAWhile(ANIM_TIME);

		m_oldPrefab.transform.parent = m_layerSheetCenterRight.transform;
		m_oldPrefab.transform.localPosition = Vector3.zero;
		m_oldPrefab.transform.localEulerAngles = Vector3.zero;
		m_oldPrefab.transform.localScale = Vector3.one;

		ShowCurrentPage(m_layerSheetForRight);
		DestroyOldPageContent(m_layerSheetCenterRight, ANIM_TIME);
		
		PlaySound("common/diary_move");

		m_animationStatic.StopAndHide();

		m_animationClickRight.ShowAndPlay();
		var list = m_animationClickRight.GetComponentInChild<CompositionSequence>("main_list");
		float oldZ = list.transform.localPosition.z;
		
		AddTimer(0.267f, delegate(Timer t) {
			list.transform.localPosition = new Vector3(list.pos.x, list.pos.y, -30);
		},null);
		
		m_animationClickRight.onFinish = delegate(CompositionSequence a) {

			m_oldPrefab = m_newPrefab;
			m_oldPrefab.transform.parent = m_layerSheetStatic.transform;
			m_oldPrefab.transform.localPosition = Vector3.zero;
			m_oldPrefab.transform.localEulerAngles = Vector3.zero;
			m_oldPrefab.transform.localScale = Vector3.one;

			m_animationClickRight.Hide();
			m_animationStatic.Show();
			list.transform.localPosition = new Vector3(list.pos.x, list.pos.y, oldZ);
		};
	}

	/// <summary>
	/// Loads the page named by journal.currentPage from the diary resources and places it on
	/// parentLayer with a reset local transform; when nothing loads, m_newPrefab keeps its previous
	/// value. Each text gets its font's material in black, localized texts are rebuilt and aligned,
	/// and sprites get z -1 so they draw in front of the sheet.
	/// </summary>
	private void ShowCurrentPage(Sprite parentLayer)
	{
		Debug.Log("ShowCurrentPage");
		Debug.Log(m_activePageIndex);
		string vname = Profiles.current.journal.currentPage;

		var res = Resources.Load("diary/" + vname);
		if(res != null)
		{
			m_newPrefab = (GameObject)Instantiate(res);
			var tmProxies = m_newPrefab.GetComponentsInChildren<TextMesh>();
			foreach(var t in tmProxies)
			{
				t.renderer.sharedMaterial = t.font.material;
				t.renderer.material.color = new Color32(0, 0, 0, 255);
			}
			var modifiers = m_newPrefab.GetComponentsInChildren<LocalizedText>();
			foreach(var m in modifiers)
			{
				m.Build();
				m.Autoalign();
			}
			var p = m_newPrefab.GetComponentsInChildren<Sprite>();
			foreach(var pe in p)
			{
				pe.z = -1;
			}
			m_newPrefab.transform.parent = parentLayer.transform;
			m_newPrefab.transform.localPosition = new Vector3(0, 0, 0);
			m_newPrefab.transform.localEulerAngles = Vector3.zero;
			m_newPrefab.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Fades out and then destroys only the first child of parentLayer. Fading starts 0.5 s before
	/// time, or at once if time is under 0.5; a GameElement is added to reach FadeOutAndHide.
	/// </summary>
	private void DestroyOldPageContent(Sprite parentLayer, float time)
	{
		if(parentLayer != null && parentLayer.transform.GetChildCount() > 0)
		{
			float t = time >= 0.5f ? time - 0.5f : 0;

			var old = parentLayer.transform.GetChild(0).gameObject;

			var ge = old.AddComponent<GameElement>();

			AddTimer(t, delegate(Timer tm) {
				ge.FadeOutAndHide();
			}, null);
			AddTimer(  time, delegate (Timer t1) {Destroy(old);}, null);
		}
	}

	/// <summary>
	/// Example: with four found pages, index 0 hides the left arrow and index 3 the right, while
	/// both show at 1 and 2.
	/// </summary>
	private void ValidateNavigations()
	{
		// The index stays -1 when no current page is stored, which hides the left arrow
		// as on the first page.
		if(m_activePageIndex <= 0)
		{
			m_availableLeft = false;
		}
		else {
			m_availableLeft = true;
		}
		m_buttonLeft.enabled = m_availableLeft;
		m_buttonLeft.visible = m_availableLeft;
		m_buttonLeftBg.visible = m_availableLeft;
		m_zoneLeftClick.visible = m_availableLeft;
		m_numberLeft.renderer.enabled = m_availableLeft;
		m_numberLeftBg.visible = m_availableLeft;
		
		if(m_activePageIndex == Profiles.current.journal.findedPages.Count - 1)
		{
			m_availableRight = false;
		}
		else {
			m_availableRight = true;
		}
		m_buttonRight.enabled = m_availableRight;
		m_buttonRight.visible = m_availableRight;
		m_buttonRightBg.visible = m_availableRight;
		m_zoneRightClick.visible = m_availableRight;
		m_numberRight.renderer.enabled = m_availableRight;
		m_numberRightBg.visible = m_availableRight;
	}

	/// <summary>
	/// Fades only the sides marked available, and number texts only while their renderer is on; the
	/// centre number is always faded.
	/// </summary>
	private void FadeOutNavigations()
	{
		if(m_availableLeft)
		{
			m_buttonLeft.Disable();
			m_buttonLeft.FadeOutAndHide();
			m_buttonLeftBg.FadeOutAndHide();
			m_zoneLeftClick.Hide();
			
			m_numberLeftBg.FadeOutAndHide();
			if (m_numberLeft.renderer.enabled)
			{
				m_numberLeft.FadeOutOldWay(0.25f);
			}
		}
		
		if(m_availableRight)
		{
			m_buttonRight.Disable();
			m_buttonRight.FadeOutAndHide();
			m_buttonRightBg.FadeOutAndHide();
			m_zoneRightClick.Hide();
			
			m_numberRightBg.FadeOutAndHide();
			if (m_numberRight.renderer.enabled)
			{
				m_numberRight.FadeOutOldWay(0.25f);
			}
		}
		m_numberCenterBg.FadeOutAndHide();
		if (m_numberCenter.renderer.enabled)
		{
			m_numberCenter.FadeOutOldWay(0.25f);
		}
	}

	/// <summary>
	/// Buttons ignore the mouse and click zones stay hidden for the 0.25 s fade, so a turn can't
	/// start before the arrows are fully back.
	/// </summary>
	private void FadeInNavigations()
	{
		if(m_availableLeft)
		{
			m_buttonLeft.ShowAndFadeIn();
			m_buttonLeft.ignoreMouse = true;
			m_buttonLeftBg.ShowAndFadeIn();
			m_zoneLeftClick.Hide();

			
			AddTimer(0.25f, delegate(Timer t) {
				m_buttonLeft.ignoreMouse = false;
				m_buttonLeft.Enable();
				m_zoneLeftClick.Show();
			},null);
			
			m_numberLeftBg.ShowAndFadeIn();
			if (m_numberLeft.renderer.enabled)
			{
				m_numberLeft.FadeInOldWay(1, 0.25f);
			}
		}
		
		if(m_availableRight)
		{
			m_buttonRight.ShowAndFadeIn();
			m_buttonRight.ignoreMouse = true;
			m_buttonRightBg.ShowAndFadeIn();
			m_zoneRightClick.Hide();

			
			AddTimer(0.25f, delegate(Timer t) {
				m_buttonRight.ignoreMouse = false;
				m_buttonRight.Enable();
				m_zoneRightClick.Show();
			}, null);
			
			m_numberRightBg.ShowAndFadeIn();
			if (m_numberRight.renderer.enabled)
			{
				m_numberRight.FadeInOldWay(1, 0.25f);
			}
		}
		m_numberCenterBg.ShowAndFadeIn();
		if (m_numberCenter.renderer.enabled)
		{
			m_numberCenter.FadeInOldWay(1, 0.25f);
		}
	}
	
	/// <summary>
	/// Hides the navigation at once and zeroes the number text alpha, then starts FadeInNavigations
	/// at time minus 0.25 so its 0.25 s fade ends with the turn: for ANIM_TIME 1.0 the fade starts
	/// at 0.75 s and the arrows are clickable at 1.0 s. The home button stays disabled for the full
	/// time.
	/// </summary>
	private void HideNavigationsForAWhile(float time)
	{
		m_buttonHome.Disable();
		
		AddTimer(time, delegate(Timer tt) {
				m_buttonHome.Enable();
		},null);

		if(m_availableLeft)
		{
			m_buttonLeft.Hide();
			m_buttonLeftBg.Hide();
			m_zoneLeftClick.Hide();

			m_numberLeftBg.Hide();
			if(m_numberLeft.renderer.enabled)
			{
				Color col = m_numberLeft.renderer.material.color;
				col.a = 0;
				m_numberLeft.renderer.material.color = col;
			}
		}
		
		if(m_availableRight)
		{
			m_buttonRight.Hide();
			m_buttonRightBg.Hide();
			m_zoneRightClick.Hide();

			m_numberRightBg.Hide();
			if(m_numberRight.renderer.enabled)
			{
				Color col = m_numberRight.renderer.material.color;
				col.a = 0;
				m_numberRight.renderer.material.color = col;
			}
		}
		m_numberCenterBg.Hide();
		if(m_numberCenter.renderer.enabled)
		{
			Color col = m_numberCenter.renderer.material.color;
			col.a = 0;
			m_numberCenter.renderer.material.color = col;
		}
		
		AddTimer(time - 0.25f, delegate(Timer t){
			FadeInNavigations();
		},null);
	}

	/// <summary>
	/// Toggles mouse input on the close button, arrows and side zones; the home and history buttons
	/// and the contents entries are not affected.
	/// </summary>
	public void SetButtonsIgnoreMouse(bool value)
	{
		m_buttonClose.ignoreMouse = value;
		
		m_buttonLeft.ignoreMouse = value;
		m_buttonRight.ignoreMouse = value;

		m_zoneLeftClick.ignoreMouse = value;
		m_zoneRightClick.ignoreMouse = value;
	}

	#region tutorial
	Tutorial tutorial;
	TutorialStep step12;

	/// <summary>
	/// Adds tutorial step 12, with an arrow 30 units left of the home button, unless game info is
	/// being collected, the tutorial is complete or it is past step 12.
	/// </summary>
	void AddTutorial()
	{
		int tutorialStep = Tutorial.currentStep;

		if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || tutorialStep > 12) {
			return;
		}

		tutorial = Tutorial.instance;

		step12 = new TutorialStep{
			number = 12,
			text = "06_diary_contents",
			actionText = null,
			position = new Vector2(360 + UI.leftSide, 300),
			screen = this,
			arrowsPos = new List<Vector2>{m_buttonHome.globalPos + new Vector2(-30, 0)},

			availableObjects = new HashSet<TutorialStep.TutorialActionObject>{ new TutorialStep.TutorialActionObject{
					alredyUsed = false,
					displayAction = TutorialStep.DisplayAction.None,
					stepAction = TutorialStep.StepAction.AcivateAllResponders,
					element = m_buttonHome,
				}
			}
		};

		// Added with += so OnHomeButtonClick still runs, followed by the step's handler.
		m_buttonHome.onMouseClick += step12.OnElementAction;



		tutorial.RegisterTutorialStep(step12);
		tutorial.Start(this, false);
	}
	#endregion tutorial
}
