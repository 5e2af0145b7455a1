/*
 * Close-up of the car where Tim waits, with zones that follow GameState flags. Freeing Tim from
 * the mousetrap enables a first dialogue. Once the handle has also been inserted in the car-door
 * zoom, the opened-door dialogue becomes available instead. That dialogue marks the car as gone,
 * plays two chained movies and reloads the tiny room, whose ValidateLayers then hides the car.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_15_zoom_car : QuestScene 
{
  // Back portal.
  [SerializeField] ActiveZone m_portal_back;

  // Zones.
  [SerializeField] ActiveZone m_zoneFindWrench;
  [SerializeField] ActiveZone m_zoneZoomCarDoor;
  [SerializeField] ActiveZone m_zoneTimCloseDoor;
  [SerializeField] ActiveZone m_zoneTimOpenedDoor;
  [SerializeField] CompositionSequence m_animTimIdle;

  [SerializeField] Sprite m_layerWrench;
  [SerializeField] CompositionElement m_layerHandle;

  [SerializeField] CompositionElement m_beholder1hide;
  [SerializeField] CompositionElement m_beholder1come;
  [SerializeField] CompositionElement m_beholder1idle;
  [SerializeField] ActiveZone m_zoneBeholder1hide;
  [SerializeField] ActiveZone m_zoneBeholder1idle;

  public override void Awake()
  {
    base.Awake();

    CreateLevelLink(m_portal_back, "15_tiny_room", Cursor.Type.MoveDown);
    CreateZoomLink(m_zoneZoomCarDoor, "15_zoom_car_door");

    m_zoneTimCloseDoor.Hide();
    m_zoneTimOpenedDoor.Hide();
    m_animTimIdle.StopAndHide();

    m_layerHandle.Hide();
  }

  public override void Start()
  {
    base.Start();

    // Eye 32 is registered under the tiny room's name rather than this scene's.
    Beholder.AddBeholderEye("15_tiny_room", 32, m_zoneBeholder1hide, 
                            (Sprite)m_beholder1hide, (Sprite)m_beholder1come, m_zoneBeholder1idle, (Sprite)m_beholder1idle);

    // The wrench found here is the "17_wrench" tool that the mousetrap zoom asks for.
    AddFindToolTask("17_wrench", m_layerWrench.gameObject, m_zoneFindWrench, (Task task) => {

    });

    AddTriggerTask(m_zoneTimCloseDoor, (Task task) => {
      m_zoneTimCloseDoor.Hide();
      // Setting this flag makes ValidateLayers keep the talk zone hidden on later visits.
      GameState.Set("15_zoom_car_first_dialogue_played");

        if(!task.complete)
          PlayMovie("15_dialog_tim_close_door", 5.0f, "15_zoom_car_before_handle_inserted.srt", 
                  delegate {
                    PlayVoice(m_sounds["dialog_tim_close_dor"]);
                  }).onFinish += delegate {
                    StopVoice(m_sounds["dialog_tim_close_dor"]);
                  };
      }, Cursor.Type.Zoom);

    // Timin movie to left from car.
    AddTriggerTask(m_zoneTimOpenedDoor, (Task task) => {
      m_zoneTimOpenedDoor.Hide();

      // Car just leave..
      GameState.Set("15_tiny_room_car_left");
      GameState.Set("15_globalhint_car_left_must_go_to_16");

      if(!task.complete)
      {
        PlayMovie("15_dialog_tim_open_door", 6.5f, "15_dialog_tim_open_door.srt", 
                delegate {
                  PlayVoice(m_sounds["dialog_tim_open_dor"]);
                })
                .onFinish += delegate {
                  StopVoice(m_sounds["dialog_tim_open_dor"]);

                  // The car-leave movie starts when the dialogue ends, and loading the tiny room
                  // afterwards lets its ValidateLayers hide the car.
                  PlayMovie("15_car_leave", 2.0f, delegate{
                              PlaySound(m_sounds["15_car_leave"], false);
                            })
                            .onFinish += delegate {
                              StopSound(m_sounds["15_car_leave"]);
                              App.LoadLevel("15_tiny_room");
                            };
                };
      }
    }, Cursor.Type.Zoom);

    ValidateLayers();
  }

  public override void OnZoomClose(ZoomScene zoom)
  {
    base.OnZoomClose(zoom);

    ValidateLayers();
  }

  void ValidateLayers()
  {
    // Remove old flag.
    if(GameState.Has("15_zoom_mousetrap_tim_free_must_go_to_zoom_car"))
      GameState.Remove("15_zoom_mousetrap_tim_free_must_go_to_zoom_car");

    // Mousetrap opened.
    if(GameState.Has("15_zoom_mousetrap_tim_free"))
    {
      // Tim idle show.
      m_animTimIdle.ShowAndPlay();

      // Allow talking.
      m_zoneTimCloseDoor.Show();
    }

    // First dialogue played.
    if(GameState.Has("15_zoom_car_first_dialogue_played"))
      // Hide talk zone.
      m_zoneTimCloseDoor.Hide();

    // Handle inserted.
    if(GameState.Has("15_zoom_car_door_handle_inserted"))
      m_layerHandle.Show();

    // With both flags set, the closed-door zone gives way to the opened-door dialogue.
    if(GameState.Has("15_zoom_car_door_handle_inserted") && GameState.Has("15_zoom_mousetrap_tim_free"))
    {
      m_zoneTimCloseDoor.Hide();
      m_zoneTimOpenedDoor.Show();
    }
  }
}
