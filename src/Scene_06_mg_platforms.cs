/*
 * Runs a lever puzzle on a row of platforms, each of which is either up or down, and the puzzle is
 * won once every platform is up. Each of four handle zones plays its lever animation and then
 * toggles a fixed set of three platforms. Play only begins after the zoom scene sets
 * "06_zoom_handle_inserted". Start handles the case where that flag was set earlier, and
 * OnZoomClose handles the case where it is set while this scene is open. Platform poses are
 * written to GameState as "06_platform_is_up_<index>" on leave and read back in Awake. Winning, or
 * skipping, raises every platform, then shows the chess find task, whose completion reveals the
 * portal.
 */
using UnityEngine;
using System;

public class Scene_06_mg_platforms : MinigameScene {

	/// <summary>
	/// Hidden in Awake and shown only when the chess is found, or directly by OnSkip.
	/// </summary>
	[SerializeField] private ActiveZone m_portal_08_Dreamworld_2;
	[SerializeField] private ActiveZone m_zoneZoomHandle;
	[SerializeField] private ActiveZone m_zoneFindChess;

	/// <summary>
	/// Clickable levers, matched by index to m_handles. Each zone toggles a different set of
	/// platforms in AddHandlesLogic.
	/// </summary>
	[SerializeField] private ActiveZone[] m_handleZones;
	[SerializeField] private ActiveZone m_zoneClick;

	[SerializeField] private CompositionSequence[] m_platformsTextures;
	[SerializeField] private CompositionSequence[] m_handles;

	[SerializeField] private Sprite m_layerChess;
	[SerializeField] private Sprite m_layerChessShadow;
	[SerializeField] private Sprite m_layerSandman;

	/// <summary>
	/// Built from m_platformsTextures, so its length and order follow that array.
	/// </summary>
	private Platform[] m_platforms;
	/// <summary>
	/// Stops OnZoomClose from starting the game when it has already been started.
	/// </summary>
	private bool m_gameStarted;

	public override void Awake(){
		base.Awake ();

		m_returnLocationID = "06_dreamworld_1";
		m_portal_08_Dreamworld_2.Hide ();
		m_handles [2].Hide ();

		m_zoneFindChess.Hide ();

		foreach (CompositionSequence a in m_handles){
			a.Stop ();
		}

		foreach (ActiveZone a in m_handleZones){
			a.Hide ();
		}

		// Index 0 is only written once the handle is inserted, so before that every load applies
		// the default poses again.
		if (GameState.Has("06_platform_is_up_0")){
			LoadSavedPoses();
		}else{
			InitDefaulPoses();
		}
		m_zoneClick.cursor = Cursor.Type.Zoom;
	}

	public override void Start ()
	{
		base.Start ();
		this.CreateLevelLink(m_portal_08_Dreamworld_2,"08_dreamworld_2");
		this.CreateZoomLink (m_zoneZoomHandle,"06_zoom_handle");
		GenericPanel<InventoryPanel>.Show();
		GenericPanel<MinigamePanel>.Hide();
		readyToPlay = false;
		// A solved puzzle only restores its won state, and an inserted handle starts play. With
		// neither flag, the handles stay hidden until OnZoomClose.
		if (GameState.Has("06_mg_platforms_are_in_right_poses")) {
			m_handles [2].Show ();
			this.IfWin ();
		} else if (GameState.Has("06_zoom_handle_inserted")){
			GenericPanel<InventoryPanel>.Hide();
			GenericPanel<MinigamePanel>.Show();
			readyToPlay = true;
			m_handles [2].Show ();
			StartGame();
		}
		// The callback sets a flag, hides the shadow and opens the portal to "08_dreamworld_2".
		AddFindToolTask( "06_chess#1" , m_layerChess.gameObject,m_zoneFindChess, delegate(Task task) {
			GameState.Set("06_mg_platforms_find_ches", true);
			m_layerChessShadow.Hide();
			m_portal_08_Dreamworld_2.Show();
		});
		AddTriggerTask(m_zoneClick, delegate(Task task) {
			m_zoneClick.Hide();
			m_layerSandman.Hide();
			// The movie and voice play only on the first trigger. On later visits the zone and the
			// sandman layer are just hidden.
			if(!task.complete)
			{
				Movie sandManFile = PlayMovie("06_sandman", 28, "06_sandman.srt", delegate {
					PlayVoice (m_sounds ["sendman"]);
				});

				sandManFile.onFinish += delegate {
					StopVoice (m_sounds ["sendman"]);
				};
			}
		});
	}

	public override void OnSkip(){
		// Raises the platforms and schedules the win state before the base skip runs. The portal
		// is shown at once instead of waiting for the chess to be found.
		OnComplete();
		base.OnSkip ();
		m_portal_08_Dreamworld_2.Show ();
	}

	public override void OnLeave(){
		// Saves poses before the base leave, so the puzzle state survives the scene change.
		SavePlatfomsPoses ();
		base.OnLeave ();
	}

	public override void OnZoomClose (ZoomScene zoom)
	{
		// Starts play when the handle was inserted in the zoom just closed, but only if play has
		// not started and the puzzle is not already solved.
		if (GameState.Has("06_zoom_handle_inserted") && !m_gameStarted && !GameState.Has("06_mg_platforms_are_in_right_poses")) {
			GenericPanel<InventoryPanel>.Hide();
			GenericPanel<MinigamePanel>.Show();
			m_handles [2].Show ();
			StartGame();
		}
		base.OnZoomClose (zoom);
	}

	private void StartGame(){
		m_gameStarted = true;
		foreach (ActiveZone a in m_handleZones) {
			a.Show();
		}
		AddHandlesLogic ();
	}

	private void AddHandlesLogic(){
		foreach (ActiveZone a in m_handleZones) {
			// Each click plays the lever sound and then the stone sound. It blocks input while the
			// lever animates, and the three platform moves wait for the lever animation's
			// onFinish.
			a.onMouseClick += delegate(MouseResponder mr) {
				PlaySound (m_sounds ["push_lever"], false).onFinish += delegate(AudioItem obj) {
					PlaySound(m_sounds["move_stones"], false);
				};

				ActiveZone click = mr as ActiveZone;
				m_inputBlocker.Show ();
				
				// For example, from the default poses (2, 3, 5 and 6 up), handle 0 toggles 0, 4
				// and 6, leaving 0, 2, 3, 4 and 5 up. Handle 1 then toggles 1, 6 and 7, which
				// raises 0 through 7.
				if (click == m_handleZones [0]) {
					m_handles [0].Play ();
					m_handles [0].onFinish = delegate(CompositionSequence seq) {
						m_platforms [0].Move ();
						m_platforms [4].Move ();
						m_platforms [6].Move ();
					};
				}
				if (click == m_handleZones [1]) {
					m_handles [1].Play ();
					m_handles [1].onFinish = delegate(CompositionSequence seq) {
						m_platforms [1].Move ();
						m_platforms [6].Move ();
						m_platforms [7].Move ();
					};
				}
				if (click == m_handleZones [2]) {
					m_handles [2].Play ();
					m_handles [2].onFinish = delegate(CompositionSequence seq) {
						m_platforms [0].Move ();
						m_platforms [2].Move ();
						m_platforms [7].Move ();
					};
				}
				if (click == m_handleZones [3]) {
					m_handles [3].Play ();
					m_handles [3].onFinish = delegate(CompositionSequence seq) {
						m_platforms [1].Move ();
						m_platforms [3].Move ();
						m_platforms [4].Move ();
					};
				}
				// The delay is handle 0's animation length plus 0.2 s. After it, input is
				// unblocked and the win is checked.
				AddTimer(m_handles[0].duration + 0.2f, delegate(Timer timer) {
					m_inputBlocker.Hide();
					if (CheckWinPoses()){
						OnComplete();
					}
				});
			}; 
		}
	}

	private void InitPlatforms(){
		m_platforms = new Platform[m_platformsTextures.Length];
		for (int i = 0; i<m_platformsTextures.Length; i++) {
			m_platforms [i] = new Platform();
			m_platforms[i].texture = m_platformsTextures[i];
		}
	}

	/// <summary>
	/// Positions are offset relative to the authored placement, so the authored placement
	/// corresponds to down and up is 200 units higher. By default platforms 2, 3, 5 and 6 start up.
	/// </summary>
	private void InitDefaulPoses(){
		InitPlatforms ();
		
		m_platforms [2].isUp = true;
		m_platforms [2].texture.transform.position += new Vector3(0f,200f,0f);
		
		m_platforms [3].isUp = true;
		m_platforms [3].texture.transform.position += new Vector3(0f,200f,0f);
		
		m_platforms [5].isUp = true;
		m_platforms [5].texture.transform.position += new Vector3(0f,200f,0f);
		
		m_platforms [6].isUp = true;
		m_platforms [6].texture.transform.position += new Vector3(0f,200f,0f);
	}

	private void SavePlatfomsPoses(){
		// Nothing is written before the handle is inserted, which keeps Awake on the default-pose
		// path until then.
		if (GameState.Has ("06_zoom_handle_inserted")) {
			for(int i = 0; i< m_platforms.Length; i++){
				if (m_platforms [i].isUp){
					GameState.Set ("06_platform_is_up_" + i, true);
				}else{
					GameState.Set ("06_platform_is_up_" + i, false);
				}
			}
		}
	}

	private void LoadSavedPoses(){
		InitPlatforms ();
		for (int i = 0; i<m_platforms.Length; i++) {
			// Each raised platform gets the same +200 offset as in InitDefaulPoses, so the saved
			// flags and the sprite positions stay consistent.
			if ((bool)GameState.Get("06_platform_is_up_" + i)){
				m_platforms[i].isUp = true;
				m_platforms[i].texture.transform.position += new Vector3(0f,200f,0f);
			}else{
				m_platforms[i].isUp = false;
			}
		}
	}

	private bool CheckWinPoses(){
		// Returns false at the first lowered platform. An empty array counts as a win.
		foreach (Platform a in m_platforms){
			if (!a.isUp){
				return false;
			}
		}
		return true;
	}

	private void IfWin(){
		// Sets the flag that makes Start restore this state directly. It also hides the levers and
		// shows the chess find zone.
		GameState.Set("06_mg_platforms_are_in_right_poses");
		GenericPanel<InventoryPanel>.Show();
		GenericPanel<MinigamePanel>.Hide();
		foreach (ActiveZone a in m_handleZones) {
			a.Hide();
		}
		m_zoneFindChess.Show ();
	}

	public override void OnComplete ()
	{
		// Keeps the player in this location after completion, since the chess and the portal are
		// still here.
		m_needReturnToParentLocationOnComplete = false;
		// Raises only the platforms that are down, so at the end all of them are up whether the
		// puzzle was solved or skipped.
		for(int i = 0; i< m_platforms.Length; i++){
			if (!m_platforms [i].isUp){
				m_platforms[i].Move ();
			}
		}
		AddTimer(m_handles[0].duration + 0.2f, delegate(Timer timer) {
			m_inputBlocker.Hide();
			base.OnComplete();
			IfWin();
		});
	}
}

/// <summary>
/// Pairs a platform's up/down flag with the sprite sequence that is moved to show it.
/// </summary>
public class Platform {
	public bool isUp;
	public CompositionSequence texture;

	public Platform(){

	}

	/// <summary>
	/// Flips isUp at once and starts a 1 s move of 200 units down or up. The flag therefore changes
	/// before the animation ends.
	/// </summary>
	public void Move(){
		if (isUp){
			Actions.MoveBy a = Actions.MoveBy.Create(1f, new Vector3(0f,-200f,0f));
			texture.RunAction(a);
			isUp = false;
		}else{
			Actions.MoveBy a = Actions.MoveBy.Create(1f, new Vector3(0f,200f,0f));
			texture.RunAction(a);
			isUp = true;
		}
	}
}
