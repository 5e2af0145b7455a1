/*
 * Runs the box zoom. Applying the level 16 puzzle part unlocks the box. Opening the box reveals
 * the mask and the thread. Finding the mask reveals the sphere lamp. When the mask, the sphere and
 * the thread have all been found, the zoom disables itself. The valve is a separate find task
 * outside that group.
 */
using UnityEngine;

public class Scene_17_zoom_box : ZoomSceneWide
{
    [SerializeField] private ActiveZone m_zoneApplyPuzzlePart;
    [SerializeField] private ActiveZone m_zoneFindValve;
    [SerializeField] private ActiveZone m_zoneOpenBox;
    
    [SerializeField] private ActiveZone m_zoneFindMask;
    [SerializeField] private ActiveZone m_zoneFindLamp;
    [SerializeField] private ActiveZone m_zoneFindThread;
    
    [SerializeField] private Sprite m_layerValve;
    [SerializeField] private Sprite m_layerPuzzlePart;
    [SerializeField] private Sprite m_layerPuzzlePartGlow;
    
    [SerializeField] private Sprite m_layerClosedBox;
    [SerializeField] private Sprite m_layerOpenedBox;
    [SerializeField] private Sprite m_layerMask;
	[SerializeField] private Sprite m_layerLamp;
	[SerializeField] private Sprite m_layerThread;
    
    public override void Awake()
    {
		base.Awake();
        // The open-box zone, the three item zones and the open and glowing layers start hidden.
        // Each one is revealed by the task before it in Start.
        m_zoneOpenBox.Hide();
        m_zoneFindMask.Hide();
        m_zoneFindLamp.Hide();
        m_zoneFindThread.Hide();
        
        m_layerOpenedBox.Hide();
        m_layerPuzzlePart.Hide();
        m_layerPuzzlePartGlow.Hide();
        
        ShowTipOnClick(m_zoneApplyPuzzlePart, "17_zoom_box_close");
    }
    
    public override void Start()
    {
        base.Start();
        
        PlaySound(m_sounds["17_laboratory_internoise"], true);
        
            AddFindToolTask("17_valve", m_layerValve.gameObject, m_zoneFindValve, (task) => {});
            AddApplyToolTask("16_box_puzzle_part", m_zoneApplyPuzzlePart, (task) => 
            {
                // The sound plays only when task.complete is false. The visual state changes run
                // in both cases, so the box looks right when the task is already done.
                if(!task.complete) PlaySound(m_sounds["17_zoom_box_crystall"], false);
                m_zoneApplyPuzzlePart.Hide();
                m_zoneOpenBox.Show();
                m_layerPuzzlePart.Show();
                m_layerPuzzlePartGlow.Show();
            },false);

            // Hides the closed box and the puzzle part, shows the opened box, and makes the mask
            // and thread zones clickable.
            AddTriggerTask(m_zoneOpenBox, (task) => {
                if(!task.complete) PlaySound(m_sounds["17_zoom_box_open"], false);
                m_zoneOpenBox.Hide();
                m_layerClosedBox.Hide();
                m_layerPuzzlePart.Hide();
                m_layerPuzzlePartGlow.Hide();
                m_zoneFindMask.Show();
                m_zoneFindThread.Show();
                
                m_layerOpenedBox.Show();
            }, Cursor.Type.HandAnimated);
            
                // The lamp zone is shown only from this callback, so the sphere cannot be found
                // before the mask.
                var tm = AddFindToolTask("17_diving_mask", m_layerMask.gameObject, m_zoneFindMask, (task) => 
                {
                    m_zoneFindLamp.Show();
                });
                var tl = AddFindToolTask("17_sphere", m_layerLamp.gameObject, m_zoneFindLamp, null);
                var tt = AddFindToolTask("15_thread", m_layerThread.gameObject, m_zoneFindThread, null);
        // The composite waits for the mask, the sphere and the thread; the valve is not part of
        // it.
        MakeCompositeTask("composit", new Task[]{tm, tl, tt}).onComplete = (task) =>
        {
            DisableAt(ZoomDisablingTime);
        };
    }
}
