/*
 * Configures the room hidden-object scene, which returns to 31_childhood_room. Non-item sprites
 * get a layer_ prefix before base.Awake, and the description grid is 4 by 3 to match the 12
 * prepared tasks. Completion sets 31_room_ho_completed, which the room reads to hide its HO link
 * and give 31_key.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_31_childhood_room_ho : HiddenObjectScene
{
    public override void Awake()
    {
        ChangeLayersNames();
        HiddenObjectPanel.SetDescriptionGrid(4, 3);
        base.Awake();
        
        m_returnLocationID = "31_childhood_room";
    }

    public override void Start()
    {
        base.Start();
        HOState.ProgressTo(name, 1);

        // An empty list is passed as the last-used names, so the task selection starts with no
        // prior names.
        var lastUsed = new List<string>();
        PrepareTaskList(12, lastUsed);
        StoreTaskList();
    }

    public override void OnComplete()
    {
        base.OnComplete();
        GameState.Set("31_room_ho_completed");
    }

    private void ChangeLayersNames()
    {
        var sprites = GetComponentsInChildren<Sprite>(true);

        foreach (var sprite in sprites)
        {
            if (sprite.GetComponent<HOItem>() == null)
            {
                sprite.name = "layer_" + sprite.name;
            }
        }
    }
}
