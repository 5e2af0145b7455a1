/*
 * Runs the cabin door zoom. Applying the 108_key tool sets 111_apply_key, which
 * Scene_111_snowmobile reads to open the door, and clears the 111_need_open_cabin_door hint flag
 * registered in Awake. It then swaps in the inserted-key layer and closes the zoom.
 */
using UnityEngine;

public class Scene_111_zoom_door : ZoomSceneWide
{
    [SerializeField] Sprite m_layerBack;
    [SerializeField] Sprite m_layerKeyInserted;
    [SerializeField] ActiveZone m_zoneAppllyKey;

    public override void Awake()
    {
        base.Awake();
        m_layerKeyInserted.Hide();

        GlobalHint.RegisterMiniQuestInfo(name, m_zoneAppllyKey.name, "111_need_open_cabin_door", true);
    }

    public override void Start()
    {
        base.Start();

        ShowTipOnClick(m_zoneAppllyKey, "111_zoom_door_click");

        AddApplyToolTask("108_key", m_zoneAppllyKey,
				(task) =>
				{
					m_zoneAppllyKey.Hide();
				    GameState.SetIfNot("111_apply_key");
				    GameState.Remove("111_need_open_cabin_door");
                    // Only a fresh apply plays the sound; the layer swap and closing run either
                    // way.
                    if(task.complete==false)
                    {
                        PlaySound(m_sounds["111_apply_key"]);
                        m_layerBack.Hide();
                        m_layerKeyInserted.Show();
                        DisableAt(ZoomDisablingTime);
                    }
                    else
                    {
                        m_layerBack.Hide();
                        m_layerKeyInserted.Show();
                        DisableAt(ZoomDisablingTime);
                    }    
				},
				isTest: false);
    }
}
