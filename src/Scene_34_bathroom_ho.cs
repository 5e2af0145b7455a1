/*
 * Configures the bathroom hidden-object scene with a 4 by 3 description grid, matching the 12
 * tasks prepared in Start. It sets 34_ho_completed on completion for the bathroom scene to read.
 */
using System.Collections.Generic;


public class Scene_34_bathroom_ho : HiddenObjectScene
{

    public override void Awake ()
    {
        // Runs before base.Awake so that the layer_ prefix and the ignoreMouse flag on non-item
        // sprites are already in place when the base setup runs.
        ChangeLayersNames();
        HiddenObjectPanel.SetDescriptionGrid(4, 3);

        base.Awake ();
        m_returnLocationID = "34_bathroom";
    }
    
    public override void Start ()
    {
        base.Start ();

        HOState.ProgressTo(name, 1);

        var objects = new List<string>();
        PrepareTaskList
        (
            12,
            objects
        );

        StoreTaskList();
    }

    void ChangeLayersNames()
    {
        var sprites = GetComponentsInChildren<Sprite>(true);
        foreach (var s in sprites)
        {
            if (s.GetComponent<HOItem>() == null)
            {
                s.name = "layer_" + s.name;
                s.ignoreMouse = true;
            }
        }
    }

    public override void OnComplete() 
    {
        base.OnComplete();
        GameState.Set("34_ho_completed");
    }
}
