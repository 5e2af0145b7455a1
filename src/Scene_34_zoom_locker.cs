/*
 * Sets up the locker zoom with two find-tool tasks, a picture part and a soap ball, joined into
 * one composite task. Once both are found, the composite's onComplete disables the zoom at
 * ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_34_zoom_locker : ZoomSceneTall
{
    [SerializeField]
    Sprite m_layerPicturePart;
    [SerializeField]
    ActiveZone m_zoneFindPicture;
    [SerializeField]
    Sprite m_layerBomb;
    [SerializeField]
    ActiveZone m_zoneFindBomb;

    public override void Awake()
    {
        base.Awake();
    }
       
    public override void Start()
    {
        base.Start();
        var task = MakeCompositeTask
        (
            "composit",
            AddFindToolTask("33_picture_part#3", m_layerPicturePart.gameObject, m_zoneFindPicture),
            AddFindToolTask("34_soap_ball", m_layerBomb.gameObject, m_zoneFindBomb)
        );
        task.onComplete += complite => {
                DisableAt(ZoomDisablingTime);
        };
    }
}
