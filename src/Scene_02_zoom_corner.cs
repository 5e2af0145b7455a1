/*
 * Handles the corner zoom. Applying the handle sets 02_zoom_corner_handle_inserted and reveals the
 * shovel, and finding the shovel sets 02_zoom_corner_showel_found; Scene_02_clinic_entrance's
 * ValidateLayers reads both flags. Tutorial step 5 guides the handle application: while active it
 * locks and opens the inventory, and when it finishes it restores the lock state captured in
 * Start.
 */
using UnityEngine;

public class Scene_02_zoom_corner : ZoomSceneTall
{
    [SerializeField] Sprite m_layerHandle;
    [SerializeField] Sprite m_layerShovel;
    [SerializeField] ActiveZone m_zoneApplyHandle;
    [SerializeField] ActiveZone m_zoneFindShovel;

    /// <summary>
    /// Read only when step 5 finishes, so an inventory that was locked before the tutorial stays
    /// locked.
    /// </summary>
    bool m_inventoryWasLocked;


    Tutorial tutorial;
    TutorialStep step5;

    public override void Awake()
    {
        base.Awake();
        m_zoneFindShovel.Hide();
        m_layerHandle.Hide();
        ShowTipOnClick(m_zoneApplyHandle, "02_zoom_corner_shovel");
    }

    public override void Start()
    {
        base.Start();

        // Captured before AddTutorial runs, because step5.onStart can lock the inventory.
        if (!GlobalHint.NeedCollectGameInfo)
        {
            m_inventoryWasLocked = GenericPanel<InventoryPanel>.instance.inventoryLocked;
        }

        AddTutorial();

        AddApplyToolTask("02_handle", m_zoneApplyHandle, (Task task) =>
        {
            
            // The flag, layer and zone changes happen on both paths; only the sound depends on
            // task.complete.
            GameState.Set("02_zoom_corner_handle_inserted");
            m_zoneApplyHandle.Hide();
            m_layerHandle.Show();
            m_zoneFindShovel.Show();

            if (!task.complete)
            {
            PlaySound(m_sounds["apply_handle"], false);
            }
        }, false);
       
        AddFindToolTask("02_shovel", m_layerShovel.gameObject, m_zoneFindShovel, (Task task) =>
        {
            
            GameState.Set("02_zoom_corner_showel_found");
            if (!task.complete)
            {
                DisableAt(ZoomDisablingTime);
            }
        });
	}


    private void AddTutorial()
    {
        // Returns early when game info is being collected, when the tutorial is complete or when
        // its current step is above 9.
        if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep > 9) return;
        tutorial = Tutorial.instance;
        TutorialStep step5 = new TutorialStep
        {
            number = 5, actionText = "02_apply_handle_click",
            text = "02_apply_handle",
            position = new Vector2(390 + UI.leftSide / 2f, 520), screen = this,
            arrowsPos = new System.Collections.Generic.List<Vector2> { new Vector2(960, 540)},
            availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject> { new TutorialStep.TutorialActionObject { alredyUsed = false, displayAction = TutorialStep.DisplayAction.Hide, stepAction = TutorialStep.StepAction.AcivateAllResponders, element = m_zoneApplyHandle} }
        };
        // The step advances only when the click happens with 02_handle as the active tool; a click
        // with no tool or with another tool leaves the step open.
        m_zoneApplyHandle.onMouseClick +=
        (MouseResponder a) =>
        {
            if (GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name == "02_handle")
                step5.OnElementAction(m_zoneApplyHandle);
        };
        step5.onStart += (TutorialStep step) =>
                         {
                             GenericPanel<InventoryPanel>.instance.LockInventory();
                             InventoryPanel.DoOpen();
                         };
        step5.onFinish += (TutorialStep step) =>
                          {
                              if(!m_inventoryWasLocked)
                              GenericPanel<InventoryPanel>.instance.UnlockInventory();
                              InventoryPanel.DoClose();
                          };

        // Looks for the inventory slot holding the handle; if several match, the last one in slots
        // wins, and if none match the arrow points only at the fixed position.
        InventorySlot tempSlot = null;
        foreach(InventorySlot slot in GenericPanel<InventoryPanel>.instance.slots)
        {
            if (slot.tool != null && slot.tool.name == "02_handle") tempSlot = slot;
        }
        if (tempSlot != null)
        {
            // The panel is opened briefly while the slot's position is read and the slot is added
            // to the tutorial's responders, then closed again.
            InventoryPanel.FastOpen();
            step5.arrowsPos.Add(tempSlot.transform.position);
            tutorial.availablesResponders.Add(tempSlot);
            InventoryPanel.FastClose();
        }

        tutorial.RegisterTutorialStep(step5);
        tutorial.Start(this, false);
    }

}
