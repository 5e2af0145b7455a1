/*
 * Close-up of the chair with its remote. Inserting batteries plays the insert animation and then
 * the lamp-start animation with input blocked, and reveals the first button. Pressing the button
 * sets "15_zoom_chair_button_pressed_first", which the tiny room uses to play the car-arrival
 * movie when a zoom closes. The zoom is disabled from the onComplete of a composite task built
 * from the lamp find, the ring find and the button press.
 */
using UnityEngine;

public class Scene_15_zoom_chair : ZoomSceneWide
{
  // Zones.
  [SerializeField] ActiveZone m_zoneInsertBattery;
  [SerializeField] ActiveZone m_zonePressButtonFirst;
  [SerializeField] ActiveZone m_zoneFindLamp;
  [SerializeField] ActiveZone m_zoneFindRing;
  [SerializeField] CompositionSequence m_batteryInsert;
  [SerializeField] CompositionSequence m_lampsIdle;
  [SerializeField] CompositionSequence m_lampsStart;
  [SerializeField] CompositionSequence m_buttonPress;

  [SerializeField] Sprite m_layerLamp;
  [SerializeField] Sprite m_layerRing;

  public override void Awake()
  {
    base.Awake();

    // Zone first button.
    m_zonePressButtonFirst.Hide();

    m_lampsIdle.StopAndHide();
    m_lampsStart.StopAndHide();
    m_batteryInsert.Stop();
    m_buttonPress.Stop();

    ShowTipOnClick(m_zoneInsertBattery, "15_room_tv_pult_click");
  }

  public override void Start()
  {
    base.Start();

    var lamp = AddFindToolTask("17_lamps#1", m_layerLamp.gameObject, m_zoneFindLamp, (Task task) => {
      
    });

    var ring = AddFindToolTask("08_ring#2", m_layerRing.gameObject, m_zoneFindRing);

    AddApplyToolTask("15_batteries", m_zoneInsertBattery, (Task task) => {
      m_zoneInsertBattery.Hide();

        if(!task.complete)
        {
          // Block input before batteries inserting animation ending.
          m_inputBlocker.Show();

          // Show first button.
          m_zonePressButtonFirst.Show();

          PlayAnimWithSound(m_batteryInsert, m_sounds["15_zoom_chair_battary"], false)
            .onFinish += (CompositionSequence a) => {
                m_lampsStart.ShowAndPlay();
                // This handler is attached inside the battery finish, so the idle loop starts only
                // after both animations have ended in turn.
                m_lampsStart.onFinish += (CompositionSequence b) => {
                  m_lampsStart.Hide();
                  m_lampsIdle.ShowAndPlay();
                  m_inputBlocker.Hide();
                };
            };
        }
        else
        {
          // On restore the scene jumps to the end state without animation: blocker off, battery
          // animation rewound, lamps idling and button available.
          m_inputBlocker.Hide();
          m_batteryInsert.Rewind();
          m_lampsIdle.ShowAndPlay();
          m_zonePressButtonFirst.Show();
        }
    }, false);

    // First button click.
    var firstButton = AddTriggerTask(m_zonePressButtonFirst, (Task task) => {
      // Setting the flag here is what lets the tiny room play the car-arrival movie on its next
      // zoom close.
      PlaySound(m_sounds["15_najatie_na_knopku_pulta"], false);
      m_zonePressButtonFirst.Hide();
      GameState.Set("15_zoom_chair_button_pressed_first");
      m_buttonPress.Play();
    }, Cursor.Type.HandAnimated);

    MakeCompositeTask("comp_task", lamp, ring, firstButton)
      .onComplete = (complete) => {
        DisableAt(ZoomDisablingTime);
      };
  }
}
