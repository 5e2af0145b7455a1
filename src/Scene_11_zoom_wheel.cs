/*
 * Holds two find-tool tasks, a magnet and a nail, each of which hides its shadow layer when found.
 * The zoom is disabled once a composite task built from both of them completes.
 */
using UnityEngine;
using Inspiration.Task;

public class Scene_11_zoom_wheel : ZoomSceneWide {

    #region IBACKGROUND

    public override void Awake() {
        base.Awake();
    }

    public override void Start() {
        base.Start();

        var magnetFind = AddFindToolTask("11_magnet", m_layerMagnet.gameObject, m_zoneFindMagnet, delegate(Task task) {
            m_layerMagnetShadow.Hide();
        });
        
        var nailFind = AddFindToolTask("10_nail#3", m_layerNail.gameObject, m_zoneFindNail, delegate(Task task) {
            m_layerNailShadow.Hide();
        });

        // The composite completes only when both finds are done, in either order, so the zoom
        // cannot close with one item still left.
        var compTask = MakeCompositeTask("comp_task", magnetFind, nailFind);
        compTask.onComplete += delegate(Task task) {
            DisableAt(Scene_11_zoom_wheel.ZoomDisablingTime);
        };
    }

    #endregion

    #region FIELDS

    [SerializeField] private ActiveZone m_zoneFindNail;
    [SerializeField] private ActiveZone m_zoneFindMagnet;
    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private Sprite m_layerNailShadow;
    [SerializeField] private Sprite m_layerMagnet;
    [SerializeField] private Sprite m_layerMagnetShadow;

    #endregion
}
