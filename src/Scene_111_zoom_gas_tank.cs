/*
 * Runs the gas tank zoom in a fixed order: open the cover, set the 104_jarrycan canister, insert
 * the 106_hose, then take the filled canister as 108_gasoline. Each step sets a flag with
 * SetIfNot, and ValidateLayers rebuilds layers and zones from those flags, which
 * Scene_111_snowmobile also reads. The zoom also holds eye 254, registered under 111_snowmobile,
 * and closes after the gasoline is taken only if that eye has been found.
 */
using UnityEngine;

public class Scene_111_zoom_gas_tank : ZoomSceneTall
{
    [SerializeField] Sprite m_layerCover1;
    [SerializeField] Sprite m_layerCover2;
    [SerializeField] Sprite m_layerCanister;
    [SerializeField] Sprite m_layerHose;

    [SerializeField] Sprite m_layerComeBeh;
    [SerializeField] Sprite m_layerHideBeh;
    [SerializeField] Sprite m_layerIdleBeh;
    [SerializeField] ActiveZone m_zoneComeBeh;
    [SerializeField] ActiveZone m_zoneTakeBeh;

    [SerializeField] ActiveZone m_zoneCover;
    [SerializeField] ActiveZone m_zoneCanister;
    [SerializeField] ActiveZone m_zoneHose;

    [SerializeField] ActiveZone m_zoneTakeCanister;

    public override void Start()
    {
        base.Start();

        // The eye is registered under the location name, not this zoom's name, so it counts toward
        // the snowmobile's three eyes.
        Beholder.AddBeholderEye("111_snowmobile", 254, m_zoneComeBeh, m_layerHideBeh, m_layerComeBeh, m_zoneTakeBeh, m_layerIdleBeh);

        // All action zones start hidden. The final ValidateLayers in Start shows the ones the
        // current flags allow.
        m_zoneCover.Hide();
        m_zoneCanister.Hide();
        m_zoneHose.Hide();
        m_zoneTakeCanister.Hide();

        ShowTipOnClick(m_zoneCanister, "not_tip");
        ShowTipOnClick(m_zoneHose, "111_zoom_gas_tank_click_tank");

        AddTriggerTask(m_zoneCover,
            (task) =>
            {
                GameState.SetIfNot("111_gastank_cover_opened");
                ValidateLayers();
            },
            Cursor.Type.HandAnimated);
        AddApplyToolTask("104_jarrycan", m_zoneCanister,
            (task) =>
            {
                GameState.SetIfNot("111_gastank_canister_setted");
                // On restore the callback skips ValidateLayers, and the call at the end of Start
                // covers that case.
                if (task.complete == false)
                    ValidateLayers();
            },
            isTest: false);
        AddApplyToolTask("106_hose", m_zoneHose,
            (task) =>
            {
                GameState.SetIfNot("111_gastank_hose_inserted");
                if (task.complete == false)
                    ValidateLayers();

                // The take zone is shown in both cases, so the gasoline can be picked up on a
                // later visit.
                m_zoneTakeCanister.Show();
            },
            isTest: false);
        AddFindToolTask("108_gasoline", m_layerCanister.gameObject, m_zoneTakeCanister,
            (Task) =>
            {
                GameState.SetIfNot("111_gastank_canister_taken");
                m_layerHose.Hide();

                // If eye 254 is still unfound, the zoom is not closed here.
                if (Beholder.IsFindBeholder(254) == true)
                    DisableAt(ZoomDisablingTime);
            });
        
        ValidateLayers();
    }

    /// <summary>
    /// This restores every layer and zone from the saved flags. The hose zone appears only when the
    /// cover is open and the canister is set; once the gasoline is taken, canister and hose are gone.
    /// </summary>
    void ValidateLayers()
    {
        if (GameState.Has("111_gastank_cover_opened") == true)
        {
            m_zoneCover.Hide();
            m_layerCover1.Hide();
            m_layerCover2.Show();
        }
        else
        {
            m_zoneCover.Show();
            m_layerCover1.Show();
            m_layerCover2.Hide();
        }

        if (GameState.Has("111_gastank_canister_setted") == true)
        {
            m_zoneCanister.Hide();
            m_layerCanister.Show();
        }
        else
        {
            m_zoneCanister.Show();
            m_layerCanister.Hide();
        }

        if (GameState.Has("111_gastank_hose_inserted") == true)
        {
            m_zoneHose.Hide();
            m_layerHose.Show();
        }
        else
        {
            if (GameState.Has("111_gastank_cover_opened") == true && GameState.Has("111_gastank_canister_setted") == true)
            {
                m_zoneHose.Show();
            }
            m_layerHose.Hide();
        }

        if (GameState.Has("111_gastank_canister_taken") == true)
        {
            m_layerCanister.Hide();
            m_layerHose.Hide();
        }
    }
}
