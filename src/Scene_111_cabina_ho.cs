/*
 * Sets up the cabin hidden-object scene. Sprites without an HOItem are renamed and made to ignore
 * the mouse, and a 4 by 3 grid holds the list of 12 prepared and stored tasks. Completing the
 * scene sets 111_cabin_ho_complite.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene_111_cabina_ho : HiddenObjectScene
{
    public override void Awake()
    {
        // Renaming runs before base.Awake, so the new names and ignoreMouse flags are in place
        // when it runs.
        ChangeLayersNames();
        HiddenObjectPanel.SetDescriptionGrid(4, 3);
        base.Awake();
        m_returnLocationID = "111_snowmobile";
    }

    public override void Start()
    {
        base.Start();
        HOState.ProgressTo(name, 1);

        List<string> tasks = new List<string>();
        PrepareTaskList(12, tasks);
        StoreTaskList();
    }

    private void ChangeLayersNames()
    {
        Sprite[] sprites = GetComponentsInChildren<Sprite>(true);
        foreach (Sprite sprite in sprites)
        {
            if (sprite.GetComponent<HOItem>() == null)
            {
                sprite.name = "layer_" + sprite.name;
                sprite.ignoreMouse = true;
            }
        }
    }

    public override void OnComplete()
    {
        base.OnComplete();
        GameState.Set("111_cabin_ho_complite");
    }
}
