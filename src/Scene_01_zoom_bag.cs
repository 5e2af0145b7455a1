/*
 * Runs a three-stage puzzle in one zoom view: applying the scalpel cuts the strap, the bag can
 * then be opened, and finding the bell ends it. Each stage's callback hides its own zone and
 * reveals the next one. It does so either when that stage's sequence finishes or, if the task is
 * already complete, at once. The flags set with GameState.SetIfNot, 01_zoom_bag_open_bag and
 * 01_zoom_bag_find_bell, are read by Scene_01_zoom_car to update its layers.
 */
using UnityEngine;

public class Scene_01_zoom_bag : ZoomSceneWide
{
    [SerializeField] CompositionSequence m_animCut;
    [SerializeField] CompositionSequence m_animOpenBag;
    
    [SerializeField] CompositionElement m_layerBell;
    [SerializeField] Sprite m_strap2;

    [SerializeField] ActiveZone m_zoneApplyScalpel;
    [SerializeField] ActiveZone m_zoneFindBell;
    [SerializeField] ActiveZone m_zoneOpenBag;

    public override void Awake()
    {
        base.Awake();
        // Both sequences are stopped and the later zones hidden, so only the scalpel zone is
        // active until the chain advances.
        m_animCut.Stop();
        m_animOpenBag.Stop();

        m_zoneOpenBag.Hide();
        m_zoneFindBell.Hide();

        ShowTipOnClick(m_zoneApplyScalpel, "01_zoom_bag_closed_bag");
    }
    
    public override void Start()
    {
        base.Start();
        PlaySound("01/01_car_internoise", true);

        AddApplyToolTask("03_scalpel", m_zoneApplyScalpel, (Task task) =>
        {
            m_zoneApplyScalpel.Hide();


            GameState.SetIfNot("01_zoom_bag_scalpel_applyed");

            // A fresh apply plays the clip and the cut sequence; when the task is already
            // complete, the else branch sets the sequence with Rewind(true) and shows the next
            // zone with no sound.
            if (!task.complete)
            {
                PlaySound(m_sounds["apply_clip"], false);
                m_animCut.Play();
                // The open-bag zone appears only when the cut sequence reports its finish, not
                // when it starts.
                m_animCut.onFinish += (finish) =>
                                        {
                                            m_zoneOpenBag.Show();
                                        };
            }
            else
            {
                m_animCut.Rewind(true);
                m_zoneOpenBag.Show();
            }
        }, false);

        AddTriggerTask(m_zoneOpenBag, (Task task) =>
        {
            m_zoneOpenBag.Hide();
            

            GameState.SetIfNot("01_zoom_bag_open_bag");

            if (!task.complete)
            {
                PlaySound(m_sounds["open_bag"], false);
                m_animOpenBag.Play();
                m_animOpenBag.onFinish += (finish) =>
                                        {
                                            // m_strap2 is hidden on both paths, so a fresh and a
                                            // restored open leave the same layers.
                                            m_strap2.Hide();
                                            m_zoneFindBell.Show();
                                            
                                        };
            }
            else
            {
                m_animOpenBag.Rewind(true);
                m_zoneFindBell.Show();
                m_strap2.Hide();
            }
        }, Cursor.Type.HandAnimated);

        AddFindToolTask("01_bell", m_layerBell.gameObject, m_zoneFindBell, (Task task) =>
            {
                GameState.SetIfNot("01_zoom_bag_find_bell");

                // Only a freshly completed find schedules DisableAt; a restored find leaves the
                // zoom active.
                if (!task.complete)
                {
                    DisableAt(ZoomDisablingTime);
                }
            });
    }
}
