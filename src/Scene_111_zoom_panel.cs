/*
 * Runs a code panel zoom where each numbered zone advances its matching digit sprite one frame per
 * click. After every click, the six frames are compared with the required values. A match clears
 * the 111_need_input_code hint flag, sets 111_panel_open (which Scene_111_snowmobile reads to open
 * the hatch) and closes the zoom.
 */
using UnityEngine;

public class Scene_111_zoom_panel : ZoomSceneWide
{
	[SerializeField] Sprite m_layerBackground;
	[SerializeField] Sprite[] m_layerNumbers;
	[SerializeField] ActiveZone[] m_zonesNumbers;
	[SerializeField] ActiveZone m_zoneTips;

    public override void Awake()
    {
        base.Awake();

		for (int i = 0; i < m_zonesNumbers.Length; i++)
		{
			m_zonesNumbers[i].cursor = Cursor.Type.HandAnimated;
		}

        GlobalHint.RegisterMiniQuestInfo(name, m_layerBackground.name, "111_need_input_code", true);
    }

    public override void Start()
    {
        base.Start();
        ShowTipOnClick(m_zoneTips, "not_tip");
        Mehanizm();
        ValidateLayers();
    }

	void Mehanizm()
	{
		for (int i = 0; i < m_zonesNumbers.Length; i++)
		{
			// Copying into locals gives each handler its own zone and sprite, since the loop
			// variable i is shared by all iterations. m_layerNumbers needs at least as many
			// entries as m_zonesNumbers.
			ActiveZone ZoneNumber = m_zonesNumbers[i];
			Sprite tempNumber = m_layerNumbers[i];

			ZoneNumber.onMouseClick += (click) =>
				{
					tempNumber.frame++;
					if (OnWin() == true)
					{
                        GameState.Remove("111_need_input_code");
                        GameState.SetIfNot("111_panel_open");
                        DisableAt(ZoomDisablingTime);
					}
				};
		}
	}


	bool OnWin()
	{
		// Reads entries 0 to 5 of m_layerNumbers, so that array needs at least six.
		if (m_layerNumbers[0].frame != 2 ||		// два величина для первого номера (анимированый)
			m_layerNumbers[1].frame != 9 ||		// девять величина для второго номера (анимированый)
			m_layerNumbers[2].frame != 2 ||		// два величина для трениго номера (анимированый)
			m_layerNumbers[3].frame != 0 ||		// ноль величина для вельного
			m_layerNumbers[4].frame != 1 ||		// одна величина для вельного
			m_layerNumbers[5].frame != 1)		// одна величина для вельного
			return false;

		return true;
	}

    void ValidateLayers()
    {
        if (GameState.Has("109_number_seeing") == true)
            m_zoneTips.Hide();
    }
}
