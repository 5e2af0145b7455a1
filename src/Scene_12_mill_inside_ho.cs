/*
 * Configures the millstone hidden-object scene: it prefixes its layer sprites' names and prepares
 * a list of 12 items. On completion it sets the flag that Scene_12_mill_inside reads to hide the
 * millstone link and hand out the hammer.
 */
using Inspiration.HiddenObject;
using Inspiration.Task;
using UnityEngine;
using System.Collections.Generic;

public class Scene_12_mill_inside_ho : HiddenObjectScene {

    #region FIELDS

	[SerializeField] private GameObject m_layers;

    #endregion

    #region IBACKGROUND

    public override void Awake() {
        // The renaming and the description grid setup both happen before base.Awake, so whatever
        // base.Awake does with these sprites sees the prefixed names.
        ChangeLayersNames();

        HiddenObjectPanel.SetDescriptionGrid(4, 3);
        base.Awake();
        m_returnLocationID = "12_mill_inside";
    }

    public override void Start() {
		base.Start();

        HOState.ProgressTo(name, 1);
        List<string> noUsed = new List<string>();
        PrepareTaskList(12, noUsed);
        StoreTaskList();
	}

    #endregion

    #region METHODS

    private void ChangeLayersNames() {
        var sprites = m_layers.GetComponentsInChildren<Sprite>();

        foreach (var sprite in sprites) {
            sprite.name = "layer_" + sprite.name;
        }
    }

    public override void OnComplete() {
        base.OnComplete();
        GameState.Set("12_zoom_millstone_ho_completed");
    }

    #endregion
};
