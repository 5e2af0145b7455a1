/*
 * Runs the zoom onto Tim. Clicking the chain zone removes the chain and exposes the clock key,
 * which can then be picked up through a find-tool task. The find zone and the key layer start
 * hidden, so the key cannot be taken before the chain is cleared. The trigger's visual swap runs
 * whether or not its task is complete.
 */
using UnityEngine;

public class Scene_05_zoom_tim : QuestScene
{
    [SerializeField] private ActiveZone m_portalBack;
    [SerializeField] private ActiveZone m_zoneTip;
    [SerializeField] private ActiveZone m_zoneGetKey;
    [SerializeField] private ActiveZone m_zoneFindKey;
    [SerializeField] private Sprite m_layerChain;
    [SerializeField] private Sprite m_layerKey;

    public override void Awake()
    {
        base.Awake();
        PlaySound(m_sounds["internoise"]);
        this.CreateLevelLink(m_portalBack, "05_tim_room", Cursor.Type.MoveDown);
        ShowTipOnClick(m_zoneTip, "05_zoom_tim_click_tim");
        m_zoneFindKey.Hide();
        m_layerKey.Hide();
    }

    public override void Start()
    {
        base.Start();

        AddTriggerTask(m_zoneGetKey, task =>
        {
            m_zoneGetKey.Hide();
            m_layerChain.Hide();
            m_zoneFindKey.Show();
            m_layerKey.Show();

            if (!task.complete)
            {
                PlaySound(m_sounds["find_key"]);
            }
        }, Cursor.Type.HandAnimated);

        this.AddFindToolTask("05_clock_key", m_layerKey.gameObject, m_zoneFindKey, task =>
        {

        });
    }
}
