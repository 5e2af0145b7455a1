/*
 * Configures the garage hidden-object scene, which returns to 30_childhood_garage and sets
 * 30_garage_ho_completed on completion; the garage reads that flag to hide its HO link and hand
 * out the razor. Awake renames non-item sprites and sets a 4 by 3 description grid before base
 * initialisation. Start prepares and stores 12 tasks, one per grid cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_30_childhood_garage_ho : HiddenObjectScene
{
    public override void Awake()
    {
        ChangeLayersNames();
        HiddenObjectPanel.SetDescriptionGrid(4, 3);
        base.Awake();

        m_returnLocationID = "30_childhood_garage";
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);
        HOState.ProgressTo(name, 1);

        var lastUsed = new List<string>();
        PrepareTaskList(12, lastUsed);
        StoreTaskList();
    }

    public override void OnComplete()
    {
        base.OnComplete();
        GameState.Set("30_garage_ho_completed");
    }

    private void ChangeLayersNames()
    {
        var sprites = GetComponentsInChildren<Sprite>(true);

        // Every child Sprite without an HOItem gets a layer_ prefix, inactive ones included
        // because of the true argument; item sprites keep their names.
        foreach (var sprite in sprites)
        {
            if (sprite.GetComponent<HOItem>() == null)
            {
                sprite.name = "layer_" + sprite.name;
            }
        }
    }
}
