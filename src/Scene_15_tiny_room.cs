/*
 * Sets up the tiny room. Awake creates its portals, zoom links and global hint entries, and Start
 * registers the beholder eyes and the cat-movie trigger. Which layers are shown depends on
 * GameState flags set by the zoom scenes, and ValidateLayers reapplies them after Start and after
 * every zoom closes. OnZoomClose also plays one-time movies for the car arriving and the cat
 * running off; SetIfNot guards each one so it plays only once.
 */
using UnityEngine;

public class Scene_15_tiny_room : QuestScene 
{
  // Hardcode refs.
  [SerializeField] ActiveZone m_portal_back;
  [SerializeField] ActiveZone m_portal_16_tiny_stairs;
  [SerializeField] ActiveZone m_zoneCatMovie;
  [SerializeField] ActiveZone m_zoneZoomTable;
  [SerializeField] ActiveZone m_zoneZoomChair;
  [SerializeField] ActiveZone m_zoneZoomTimCat;
  [SerializeField] ActiveZone m_zoneZoomCar;
  [SerializeField] CompositionSequence m_animCatIdle;
  [SerializeField] CompositionSequence m_animTimIdle;
  [SerializeField] CompositionElement m_layerBalloonTrash;
  [SerializeField] CompositionElement m_layerCar;
  [SerializeField] CompositionElement m_layerRibbon;
  [SerializeField] CompositionElement m_layerMousetrap;
  [SerializeField] CompositionElement m_layerMousetrapTim;
  [SerializeField] Sprite m_layerBalloon;
  [SerializeField] CompositionElement m_beholder2hide;
  [SerializeField] CompositionElement m_beholder2come;
  [SerializeField] CompositionElement m_beholder2idle;
  [SerializeField] CompositionElement m_beholder3hide;
  [SerializeField] CompositionElement m_beholder3come;
  [SerializeField] CompositionElement m_beholder3idle;
  [SerializeField] ActiveZone m_zoneBeholder2hide;
  [SerializeField] ActiveZone m_zoneBeholder2idle;
  [SerializeField] ActiveZone m_zoneBeholder3hide;
  [SerializeField] ActiveZone m_zoneBeholder3idle;

  public override void Awake()
  {
    base.Awake();

    // Create portals.
    CreateLevelLink(m_portal_back, "13_dreamworld_3", Cursor.Type.MoveDown);
    CreateLevelLink(m_portal_16_tiny_stairs, "16_tiny_stairs", Cursor.Type.MoveUp);
    // Create zooms.
    CreateFSZoomLink(m_zoneZoomCar, "15_zoom_car", Cursor.Type.Zoom);
    CreateZoomLink(m_zoneZoomTable, "15_zoom_table");
    CreateZoomLink(m_zoneZoomChair, "15_zoom_chair");
    CreateZoomLink(m_zoneZoomTimCat, "15_zoom_tim_cat");

    // The car-zoom hint keys on a flag that the mousetrap zoom sets and the car zoom later
    // removes.
    GlobalHint.RegisterMiniQuestInfo(name, m_zoneZoomCar.name, "15_zoom_mousetrap_tim_free_must_go_to_zoom_car", readOnce: true);
    GlobalHint.RegisterMiniQuestInfo(name, m_portal_16_tiny_stairs.name, "15_globalhint_car_left_must_go_to_16", readOnce: true);

    // Hiding.
    m_zoneZoomCar.Hide(); // after replace bracket.
    m_animTimIdle.StopAndHide();
    m_layerBalloonTrash.Hide();
    m_layerCar.Hide();
    m_layerBalloon.Hide();
  }

  public override void Start()
  {
    base.Start();

    // Stop internoise.
    AudioSystem.StopInternoise();

    // Beholders #2, #3.
    Beholder.AddBeholderEye(name, 30, m_zoneBeholder2hide, (Sprite)m_beholder2hide, (Sprite)m_beholder2come, m_zoneBeholder2idle, (Sprite)m_beholder2idle);
    Beholder.AddBeholderEye(name, 31, m_zoneBeholder3hide, (Sprite)m_beholder3hide, (Sprite)m_beholder3come, m_zoneBeholder3idle, (Sprite)m_beholder3idle);

    Beholder.SetLevelBeholdersCount(name, 4);

    // Play movie register.
    AddTriggerTask(m_zoneCatMovie, (Task task) => {
      m_zoneCatMovie.Hide();

      // The movie plays only on a first trigger; on a restored completion the zone is just hidden.
      if(!task.complete)
        PlayMovie("15_traped_tim", 9.0f, "15_traped_tim.srt",
                delegate {
                  PlayVoice(m_sounds["traped_tim"]);
                }).onFinish += delegate{
                                StopVoice(m_sounds["traped_tim"]);
                                ShowTip("15_room_after_movie");
                              };
    }, Cursor.Type.Zoom);

    // Check layers.
    ValidateLayers();
  }

  public override void OnZoomClose(ZoomScene zoom)
  {
    base.OnZoomClose(zoom);

    // Car arrive.
    if(GameState.Has("15_zoom_chair_button_pressed_first") &&
       GameState.SetIfNot("15_tiny_room_car_arrived", true))
    {
      Movie m = PlayMovie("15_car_arrive", 4.0f, delegate{
                              PlaySound(m_sounds["15_car_arrive"], false);
                            });
                            m.onFinish += delegate{
                              StopSound(m_sounds["15_car_arrive"]);
                            };
    }

    // Cat ran away.
    if(GameState.Has("15_zoom_tim_cat_bolloon_bursted") &&
       GameState.SetIfNot("15_tiny_room_cat_ran_away", true))
    {
        Movie m = PlayMovie("15_scared_cat", 3.0f, delegate{
                              PlaySound(m_sounds["15_scared_cat"], false);
                            });
                            m.onFinish += delegate{
                              StopSound(m_sounds["15_scared_cat"]);
                              ShowTip("15_room_after_movie_cat_out");
                            };
    }

    // Check layers.
    ValidateLayers();
  }

  // Show layer by condition.
  void ValidateLayers()
  {
    // Balloon.
    if(GameState.Has("15_zoom_tim_cat_balloon_applied"))
      m_layerBalloon.Show();

    // Cat ran away.
    if(GameState.Has("15_tiny_room_cat_ran_away"))
    {
      // Once the cat has gone, the balloon is replaced by its trash layer, even if the
      // applied-balloon check above showed it.
      m_animCatIdle.Hide();
      m_layerBalloonTrash.Show();
      m_layerBalloon.Hide();
    }

    // Mousetrap opened.
    if(GameState.Has("15_zoom_mousetrap_tim_free"))
    {
      m_layerMousetrapTim.Hide();
      m_animTimIdle.ShowAndPlay();
    }

    if(GameState.Has("15_tiny_room_car_arrived"))
    {
      m_zoneZoomCar.Show();
      m_layerCar.Show();
    }

    // Checked after the car-arrived step, so when both flags exist the car and its zone end up
    // hidden, and Tim's idle animation, started for the freed mousetrap, is stopped again.
    if(GameState.Has("15_tiny_room_car_left"))
    {
      m_zoneZoomCar.Hide();
      m_layerCar.Hide();

      // Tim idle hide.
      m_animTimIdle.StopAndHide();
    }
  }

  protected override void OnFirstVisit()
  {
    base.OnFirstVisit();

    // Shows the tip for the first visit to the room.
    ShowTip("15_room_firts_visit");
  }
}
