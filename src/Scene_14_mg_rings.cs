/*
 * Runs a rotating-rings puzzle that starts when the player applies the "08_ring" tool, which plays
 * an insert animation, reveals the movable rings and calls StartGame. StartGame sets up
 * drag-to-rotate handlers on every ring. On a first start it records the "14_mg_rings_started"
 * flag; on later starts it restores angles that OnLeave saved under keys built from MG_RINGS_PREF
 * plus the ring index. When every ring rests at exactly zero after a release, or when the puzzle
 * is skipped, Complite shows the final animation and the diary zone. Triggering the diary shows
 * the sphere zone, and finding the sphere ends the minigame after m_disableTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_14_mg_rings : MinigameScene 
{
  // Settings.
  private const string MG_RINGS_PREF = "14_mg_rings"; 

  // Layers.
  [SerializeField] List<Sprite> m_layerRings;
  [SerializeField] Sprite m_layerSphere;
  [SerializeField] Sprite m_layerDiary;

  // Animations.
  [SerializeField] CompositionSequence m_animInsertRings;
  [SerializeField] CompositionSequence m_animFinal;
  [SerializeField] CompositionSequence m_animIdle;

  // Zones.
  [SerializeField] ActiveZone m_zoneFindSphere;
  [SerializeField] ActiveZone m_zoneApplyRings;
  [SerializeField] ActiveZone m_zoneFindDiary;

  /// <summary>
  /// Seconds between finding the sphere and calling OnComplete.
  /// </summary>
  float m_disableTime = 1.5f;

  public override void Awake ()
  {
    base.Awake();

    // Hiding animations.
    m_animInsertRings.StopAndHide();
    m_animFinal.StopAndHide();
    
    // Hiding layers.
    m_layerRings[1].Hide();
    m_layerRings[3].Hide();

    // Hiding zones.
    m_zoneFindSphere.Hide();
    m_zoneFindDiary.Hide();

    m_returnLocationID = "14_center_altar";

    ShowTipOnClick(m_zoneApplyRings, "14_mg_rings_click");
  }

  public override void Start()
  {
    base.Start();

    // The puzzle takes no input until StartGame sets this back to true after the ring is applied.
    readyToPlay = false;

    GenericPanel<InventoryPanel>.Show();
    GenericPanel<MinigamePanel>.Hide();

    // Add apply task for zone.
    AddApplyToolTask("08_ring", m_zoneApplyRings,
                    (Task task)=>{
                        m_zoneApplyRings.Hide();

                        // On a restored completion the insert animation is skipped, and the same
                        // reveal-and-start steps run at once.
                        if(!task.complete)
                         PlayAnimWithSound(m_animInsertRings, m_sounds["insert"], false).
                          onFinish += (CompositionSequence a)=>{
                              m_animInsertRings.Hide();
                              m_animIdle.StopAndHide();

                              // Show movable rings.
                              m_layerRings[1].Show();
                              m_layerRings[3].Show();
                        
                              StartGame();
                          };
                        else
                        {
                          m_animIdle.StopAndHide();

                          // Show movable rings.
                          m_layerRings[1].Show();
                          m_layerRings[3].Show();

                          StartGame();
                        }
                    }, false);

    // Add trigger task.
    AddTriggerTask(m_zoneFindDiary, 
                      (Task task) => {
                          // Hiding the diary zone and showing the sphere zone means the sphere can
                          // only be found after the diary has been triggered.
                          m_zoneFindDiary.Hide();
                          m_zoneFindSphere.Show();

                          if(!task.complete)
                            ShowPostCard("chapter_06", 
                              ()=>{
                                  FlyToDiary(m_layerDiary, "chapter_06");
                              });
                          else
                          {
                            // On restore the chapter is registered directly and the diary layer is
                            // hidden, with no postcard or fly animation.
                            Profiles.current.journal.FindChapter("chapter_06");
                            m_layerDiary.Hide();
                          }
                      }, Cursor.Type.HandAnimated);

    AddFindToolTask("08_sphere_3", m_layerSphere.gameObject, m_zoneFindSphere, 
      (Task task) => {
        // The hint flag is set as soon as the sphere is found, while the completion flag and
        // OnComplete wait for the timer.
        GameState.SetIfNot("hint_14_to_08_zoom_sphere");

        // Completing.
        AddTimer(m_disableTime, 
          (Timer t) => {
            GameState.SetIfNot("14_mg_rings_sphere_find");
            OnComplete();
          });
      });
  }

  void StartGame()
  {
    readyToPlay = true;

    GenericPanel<InventoryPanel>.Hide();
    GenericPanel<MinigamePanel>.Show();

    // An already completed puzzle skips the rotation logic and goes straight to the completed
    // state.
    if(!GameState.Has("14_mg_rings_complite"))
    {
      // Adding rings logic.
      AddRingsLogic();

      // Check if started.
      if(!GameState.Has("14_mg_rings_started"))
        // Saving started game.
        GameState.Set("14_mg_rings_started");
      else
        // Load current pos of rings.
        LoadRingsPos();
    }
    else
      // Complite game.
      Complite();
  }

  // Adding rings rotate logic when mouse down.
  void AddRingsLogic()
  {
    // Each ring gets a hover shine, drag rotation and a win check on release. The handlers are
    // assigned with = rather than added with +=, so they replace any handler already set.
    foreach (var item in m_layerRings) 
    {
      // Set animated hand cursor.
      item.cursor = Cursor.Type.HandAnimated;

      // Set shine if mouse over.
      if(item.mouseOver)
        item.renderer.material.SetFloat("_Shininess", 0.8f);

      // On mouse enter.
      item.onMouseEnter = 
        (MouseResponder m) => {
          (m as Sprite).renderer.material.SetFloat("_Shininess", 0.8f);
        };
        
      // On mouse leave.
      item.onMouseLeave = 
        (MouseResponder m) => {
          (m as Sprite).renderer.material.SetFloat("_Shininess", 0);
        };
      
        // On rings mouse down.
        item.onMouseDown = 
        (MouseResponder mr) => {
          Sprite currDisk = mr as Sprite;

          // Change cursor.
          currDisk.cursor = Cursor.Type.Hand;

          // Rings position.
          Vector2 start = currDisk.transform.position;

          // Startint angle.
          float oldAngle = GetAngle(start, App.mousePosition2D);

          // Started mouse tracking.
          App.TrackMouse((Vector2 mp) => {
            // Calculate delta.
            float angle = GetAngle(start, mp);

            // Rotate the disk.            
            currDisk.transform.eulerAngles += new Vector3(0,0,angle - oldAngle);
            oldAngle = angle;
            
          }, (Vector2 mp) => {
            // Reset cursor.
            currDisk.cursor = Cursor.Type.HandAnimated;

            // Rounding position.
            if(currDisk.transform.eulerAngles.z > 350 || currDisk.transform.eulerAngles.z < 10)
              currDisk.transform.eulerAngles = Vector3.zero;

            // Check win position.
            if(CheckWinPos()) Complite();
          });
        };
    }
  }

  // Save current rings position.
  void SaveRingsPos()
  {
    // Stores each ring's z angle under its index key.
    for(byte i = 0; i < m_layerRings.Count; i++)
      GameState.Set(MG_RINGS_PREF + i, m_layerRings[i].transform.eulerAngles.z);
  }

  // Load current rings position.
  void LoadRingsPos()
  {
    // Check if saving is exist.
    if(GameState.Has(MG_RINGS_PREF + "0"))
    {
      // Load saving.
      for(byte i = 0; i < m_layerRings.Count; i++)
      {
        Vector3 v = Vector3.zero;
        // The stored value is cast to float and then truncated to int, so 123.7 is restored as
        // 123.
        v.z = (int)(float)GameState.Get(MG_RINGS_PREF + i);
        m_layerRings[i].transform.eulerAngles = v;
      }
    }
  }

  // Spining rings to win position.
  void WinRingGame()
  {
    // Calls Rotate on each ring and sets ignoreMouse, so the rings stop reacting to the pointer
    // while the skip timer runs.
    foreach(var item in m_layerRings)
    {
      // Spining.
      item.Rotate(0, 1.0f);

      // Ignoring touches.
      item.ignoreMouse = true;
    }
  }

  // Cheking rotations position.
  bool CheckWinPos()
  {
    // The puzzle is won only when every ring's z angle is exactly 0; the snapping on release is
    // what lets angles near zero count.
    bool result = true;

    for(int i = 0; i < m_layerRings.Count; i++)
      if(m_layerRings[i].transform.eulerAngles.z != 0)
      {
        result = false;
        break;
      }

    return result;
  }

  // Get angle between rings position and hero touch.
  float GetAngle(Vector2 pos, Vector2 mp)
  {
    // Vector2.Angle gives an unsigned angle from the up vector, from 0 to 180. Mirroring it when
    // the pointer is right of center turns it into a full 0 to 360 angle measured
    // counterclockwise. A pointer straight right gives 90, which becomes 270; a pointer straight
    // left stays 90.
    float result = Vector2.Angle(mp - pos, new Vector2(0,1.0f));
    if(mp.x > pos.x) result = 360 - result;
    return result;
  }

  public override void OnSkip()
  {
    // Spining rings.
    WinRingGame();

    // Complite waits one second so the spin is visible before the puzzle closes.
    AddTimer(1.0f, (Timer timer) => {
      // Close mini game.
      Complite();
    });
  }
  
  public override void OnLeave()
  {
    // Save rotation.
    SaveRingsPos();

    base.OnLeave();
  }

  public void Complite()
  {
    // When SetIfNot reports the flag as newly set, the final animation plays with sound and the
    // panels and diary zone switch once it finishes. Otherwise the same end state is shown at
    // once, with the animation rewound.
    if(GameState.SetIfNot("14_mg_rings_complite"))
      PlayAnimWithSound(m_animFinal, m_sounds["final"], false).
        onFinish += (CompositionSequence a) => { 
          GenericPanel<InventoryPanel>.Show();
          GenericPanel<MinigamePanel>.Hide();
          m_zoneFindDiary.Show();
        };
    else
    {
      // No any sounds.
      m_animFinal.Show();
      m_animFinal.Rewind();
      GenericPanel<InventoryPanel>.Show();
      GenericPanel<MinigamePanel>.Hide();
      m_zoneFindDiary.Show();
    }

    // Hiding idle movable rings.
    foreach(Sprite item in m_layerRings)
      item.Hide();
  }

  public override void OnComplete()
  {
    base.OnComplete();
  }
}
