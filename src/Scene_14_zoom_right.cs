/*
 * Runs the right altar zoom, a shorter chain than the left one: the fire sign uncovers the panel
 * zone, opening the panel uncovers the button, and pushing it sets 14_zoom_right_button_pushed and
 * loads the dreamworld. Finding the pliers is not tied to that chain. The zoom closes once the
 * pliers are found and the button is pushed.
 */
using UnityEngine;

public class Scene_14_zoom_right : ZoomSceneTall {
    [SerializeField] private ActiveZone m_zoneApplyFireSign;
    [SerializeField] private ActiveZone m_zonePushButton;
    [SerializeField] private ActiveZone m_zoneOpenPanel;
    [SerializeField] private ActiveZone m_zoneFindPliers;
    [SerializeField] private Sprite m_layerFireSign;
    [SerializeField] private Sprite m_layerPlateClosed;
    [SerializeField] private Sprite m_layerPlateOpened;
    [SerializeField] private Sprite m_layerButtonUnpressed;
    [SerializeField] private Sprite m_layerPliers;

    //==============================
    public override void Awake() {
        base.Awake();

        m_zonePushButton.Hide();
        m_zoneOpenPanel.Hide();
        m_layerPlateOpened.Hide();
        m_layerFireSign.Hide();       

        ShowTipOnClick(m_zoneApplyFireSign, "14_centre_altar_right_click");
    }

    //===============================
    public override void Start() {
        base.Start();

        // The task's tool id is 08_boltcutters and it sets 14_zoom_left_pliers_found; the altar
        // reads that same flag to hide its pliers layer and, once the right button is pushed, this
        // zoom's zone.
        var find_pliers = AddFindToolTask("08_boltcutters", m_layerPliers.gameObject, m_zoneFindPliers, (task) => {
            GameState.Set("14_zoom_left_pliers_found");
        });

        AddApplyToolTask("14_fire_sign", m_zoneApplyFireSign, (task) => {
            // As in the other tasks, the sound is skipped when the task is already complete, while
            // the zones, layer and flag are still updated.
            if (!task.complete)
            {
                PlaySound(m_sounds["apply_sign"]);
            }
            m_zoneApplyFireSign.Hide();
            m_zoneOpenPanel.Show();
            m_layerFireSign.Show();
            GameState.SetIfNot("14_zoom_right_fire_sign_inserted");
        });

        AddTriggerTask(m_zoneOpenPanel, (task) => {

            if (!task.complete)
            {
                PlaySound(m_sounds["open_plate"]);
            }

            m_zoneOpenPanel.Hide();
            m_layerFireSign.Hide();
            m_layerPlateClosed.Hide();
            m_zonePushButton.Show();
            m_layerPlateOpened.Show();
            GameState.SetIfNot("14_zoom_right_open_plate");
        }, Cursor.Type.HandAnimated);

        var push_button = AddTriggerTask(m_zonePushButton, (task) => {
            GameState.Set("14_zoom_right_button_pushed");

            m_zonePushButton.Hide();
            m_layerButtonUnpressed.Hide();
            if (!task.complete)
            {
                PlaySound(m_sounds["push_button"]);
                App.LoadLevel("13_dreamworld_3");
            }
        }, Cursor.Type.HandAnimated);

        MakeCompositeTask("comp_task", find_pliers, push_button).onComplete += (a) => {
            DisableAt(ZoomDisablingTime);            
        };
    }    
}
