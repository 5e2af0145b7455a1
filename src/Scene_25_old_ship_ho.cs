/*
 * Hidden-object version of the old ship, reached from Scene_25_old_ship. It returns there and sets
 * "25_old_ship_ho_complpite" on completion, which that scene reads to grant the rope. A chest zone
 * starts closed; clicking it activates the chest object and highlights its still unfound items.
 */
using UnityEngine;

public class Scene_25_old_ship_ho : HiddenObjectScene {
		
	
	[SerializeField]
	ActiveZone m_zoneOpenChest;
	
	[SerializeField]
	GameObject m_chest;

	[SerializeField]
	System.Collections.Generic.List<Sprite> m_chestItems;

	public override void Awake()
	{
		// Runs before base.Awake, so any name lookups done there already see the prefixed layer
		// names.
		ChangeLayersNames();
		
		// A 4 by 3 grid gives 12 description slots, matching the 12 tasks prepared in Start.
		HiddenObjectPanel.SetDescriptionGrid(4, 3);
		base.Awake ();
		
		m_returnLocationID = "25_old_ship";
		
		m_chest.SetActive(false);
	}
	
	public override void Start()
	{
		base.Start ();
		PlaySound(m_sounds["internoce"], true);

		HOState.ProgressTo(name, 1);

		System.Collections.Generic.List<string> activeTasks = new System.Collections.Generic.List<string>();		
		PrepareTaskList(12, activeTasks);
		StoreTaskList();

		HiddenObjectActiveZone chestArea = new HiddenObjectActiveZone(m_zoneOpenChest, null, m_chestItems);
		
		chestArea.Close();
		chestArea.Activate();
		
		m_zoneOpenChest.onMouseClick += delegate(MouseResponder a) {
			m_chest.SetActive(true);
			
			m_zoneOpenChest.Hide();
			
			foreach (var item in m_chestItems) {
				
				// Each chest sprite carries its find task under "fo_task", and only items whose
				// task is unfinished are highlighted.
				FindObjectTask task = item.userInfo["fo_task"] as FindObjectTask;
				
				if (!task.complete) {
					HiddenObjectPanel.HighlightAZEnclosedItem(item.name, false);
				}
			}
			
		};
		
		
	}
	

	void ChangeLayersNames() {
		
		Sprite[] sprites = GetComponentsInChildren<Sprite>(true);
		
		foreach (Sprite sprite in sprites) {
			
			// Every child sprite without an HOItem is prefixed, inactive ones included because of
			// the true argument. For example, "rope" becomes "layer_rope".
			if (sprite.GetComponent<HOItem>() == null) {
				sprite.name = "layer_" + sprite.name;
			}
			
		}
	}
	
	public override void OnComplete() {
		base.OnComplete ();
		
		GameState.Set("25_old_ship_ho_complpite");

	}
	
}
