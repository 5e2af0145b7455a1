/*
 * Runs the left altar zoom as a chain of tasks, each revealing the next zone: the handle uncovers
 * the ice axe, the snowflake sign uncovers the plate, and opening the plate uncovers the chip and
 * the button. Each step also sets a GameState flag that the altar and dreamworld scenes read.
 * Pushing the button records 14_zoom_left_button_pushed and loads the dreamworld, where the left
 * stairs are revealed.
 */
using UnityEngine;

public class Scene_14_zoom_left : ZoomSceneTall {
    [SerializeField] private ActiveZone m_zoneFindIceAxe;
    [SerializeField] private ActiveZone m_zoneApplySnowflakeSign;
    [SerializeField] private ActiveZone m_zoneOpenPlate;
    [SerializeField] private ActiveZone m_zonePushButton;
    [SerializeField] private ActiveZone m_zoneApplyHandle;
    [SerializeField] private ActiveZone m_zoneFindChip;
    [SerializeField] private Sprite m_layerPlateClosed;
    [SerializeField] private Sprite m_layerPlateOpened;
    [SerializeField] private Sprite m_layerSnowflakeSign;
    [SerializeField] private Sprite m_layerIceAxe;
    [SerializeField] private Sprite m_layerHandle;
    [SerializeField] private Sprite m_layeButtonUnPushed;
    [SerializeField] private Sprite m_layerChip;

    //==================================================================
    public override void Awake() {
        base.Awake();

        // These zones start hidden and are shown only by the task before them in the chain, so no
        // step can be skipped.
        m_zoneOpenPlate.Hide();
        m_zonePushButton.Hide();
        m_zoneFindIceAxe.Hide();
        m_layerChip.Hide();
        m_zoneFindChip.Hide();
        

        ShowTipOnClick(m_zoneApplySnowflakeSign, "14_center_altar_left_click");
        ShowTipOnClick(m_zoneApplyHandle, "14_center_altar_left_axe_click");

        m_layerSnowflakeSign.Hide();
        m_layerPlateOpened.Hide();
        m_layerHandle.Hide();
    }

    //=================================================================
    public override void Start() {
        base.Start();

        // Sets 14_zoom_left_handle_applyed, which the altar reads to show the handle layer while
        // the axe is still there.
        AddApplyToolTask("28_handle", m_zoneApplyHandle, (task) => {
            m_zoneApplyHandle.Hide();
            m_layerHandle.Show();
            m_zoneFindIceAxe.Show();
            GameState.Set("14_zoom_left_handle_applyed");
        });

        // The zoom closes once the ice axe is taken, the chip is found and the button is pushed.
        var find_ice_axe = AddFindToolTask("14_ice_axe", m_layerIceAxe.gameObject, m_zoneFindIceAxe, (task) => {
            GameState.SetIfNot("14_zoom_left_ice_axe_found");            
        });

        AddApplyToolTask("14_snowflake_sign", m_zoneApplySnowflakeSign, (task) => {
            m_zoneApplySnowflakeSign.Hide();
            m_zoneOpenPlate.Show();
            m_layerSnowflakeSign.Show();
            if (!task.complete)
            {
                PlaySound(m_sounds["apply_sign"]);
            }
            GameState.SetIfNot("14_zoom_left_snowflake_sign_inserted");
        });
        // Opening the plate replaces the sign layer with the open plate and exposes both the chip
        // and the button.
        AddTriggerTask(m_zoneOpenPlate, (task) => {

            if (!task.complete)
            {
                PlaySound(m_sounds["open_plate"]);
            }

            m_zoneOpenPlate.Hide();
            m_layerSnowflakeSign.Hide();
            m_layerPlateClosed.Hide();
            m_zonePushButton.Show();
            m_layerPlateOpened.Show();
            m_layerChip.Show();
            m_zoneFindChip.Show();

            GameState.SetIfNot("14_zoom_left_open_plate");
        }, Cursor.Type.HandAnimated);

        var find_chip = AddTriggerTask(m_zoneFindChip, (task) => {
            m_zoneFindChip.Hide();

            // On a first find, the chip goes to the in-game panel as clock part 6 with an empty
            // callback; when the task is already complete, only the layer is hidden.
            if (!task.complete)
            {
                IngamePanel.instance.GetClockPart(m_layerChip, 6, () =>
                {
                });
            }
            else
            {
                m_layerChip.Hide();
            }
        }, Cursor.Type.HandAnimated);

        var push_button = AddTriggerTask(m_zonePushButton, (task) => {
            GameState.Set("14_zoom_left_button_pushed");

            m_zonePushButton.Hide();
            m_layeButtonUnPushed.Hide();
            // The sound and the level load happen only when the task is not yet complete, so the
            // dreamworld loads at the moment of pushing, and there its ValidateLayers plays the
            // left stair reveal.
            if (!task.complete)
            {
                PlaySound(m_sounds["push_button"]);
                App.LoadLevel("13_dreamworld_3");
            }
        }, Cursor.Type.HandAnimated);

        MakeCompositeTask("comp_task", find_ice_axe, find_chip, push_button).onComplete += (a) => {
            DisableAt(ZoomDisablingTime);
        };
    }
}
