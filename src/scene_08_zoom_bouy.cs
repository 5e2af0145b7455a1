/*
 * Zoom on the buoy with two find-tool tasks, the growth accelerator and a ring. Both are grouped
 * into one composite task, and the zoom disables itself once that composite completes. Finding the
 * accelerator also sets its found flag.
 */
using UnityEngine;

public class Scene_08_zoom_bouy : ZoomSceneTall
{
	#region === Serialized Fields ===
	[SerializeField] private Sprite m_layerGrowthAccelerator;
    [SerializeField] private ActiveZone m_zoneFindAccelerator;

    [SerializeField] private Sprite m_layerRing;
    [SerializeField] private ActiveZone m_zoneFindRing;

    private static System.Action<Task> rt;
    #endregion

    public override void Awake()
	{
		base.Awake();
    }

	public override void Start()
	{
		base.Start();
        FindToolTask a1 = AddFindToolTask(
     "08_growth_accelator",
         m_layerGrowthAccelerator.gameObject,
         m_zoneFindAccelerator,
         (task) =>
         {
             GameState.SetIfNot("08_zoom_bouy_buttle_found");
         });

        FindToolTask a2 = base.AddFindToolTask(
        "08_ring#1",
            m_layerRing.gameObject,
            m_zoneFindRing);

        // The composite completes only after both find tasks do, whichever order they are found
        // in.
        var chessTask = this.MakeCompositeTask("find_compos",
            new Task[] 
            {
                a1, a2
            });
        chessTask.onComplete += (Task a) => { DisableAt(ZoomDisablingTime); };
    }
}
