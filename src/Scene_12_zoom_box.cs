/*
 * Runs the box zoom in stages. The nail must be found before the box zone appears, and the crowbar
 * then opens the box to reveal a screwdriver, a shovel and a note. The zoom is disabled once the
 * note and both tools are done, whichever finishes last, because the note callback and the tool
 * composite each check the other. The opened flag set here is what the mill interior uses to show
 * the opened box and play its one-time movie.
 */
using System;
using Inspiration.Task;
using UnityEngine;

public class Scene_12_zoom_box : ZoomSceneWide {

    #region FIELDS

    [SerializeField] private ActiveZone m_zoneBoxOpen;
	[SerializeField] private ActiveZone m_zoneFindScrewdriver;
	[SerializeField] private ActiveZone m_zoneFindSphere;
    [SerializeField] private ActiveZone m_zoneFindShovel;
	[SerializeField] private ActiveZone m_zoneFindNail;
	[SerializeField] private ActiveZone m_zoneNote;
	[SerializeField] private CompositionSequence m_animClosedBox;
	[SerializeField] private CompositionSequence m_animOpenBox;
	[SerializeField] private CompositionElement m_layerScrewdriver;
	[SerializeField] private CompositionElement m_layerScrewdriverShadow;
    [SerializeField] private CompositionElement m_layerShovel;
    [SerializeField] private CompositionElement m_layerShovelShadow;
    [SerializeField] private Sprite m_layerTopOpen;
    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private Sprite m_layerNailShadow;
    [SerializeField] private Sprite m_layerDiaryPage;

    #endregion

    #region IBACKGROUND

	public override void Awake() {
		base.Awake();
		m_zoneBoxOpen.Hide();
		m_zoneFindScrewdriver.Hide();
        m_zoneFindSphere.Hide();
        m_zoneFindShovel.Hide();
		m_zoneNote.Hide();
		m_animClosedBox.Stop();
		m_animOpenBox.StopAndHide();
        m_layerTopOpen.Hide();

        ShowTipOnClick(m_zoneBoxOpen, "12_zoom_box_closed_click", "12_zoom_box_closed_click1");
	}

	public override void Start() {
		base.Start();

        FindToolTask nailFind = AddFindToolTask("10_nail#6", m_layerNail.gameObject, m_zoneFindNail, null);

		// Clicking the closed box only plays the closed-box animation with its sound; opening it
		// needs the crowbar.
		m_zoneBoxOpen.onMouseClick += delegate(MouseResponder mr) {
			PlayAnimWithSound(m_animClosedBox, m_sounds["closed_box"], false);
		};

        // A composite of the single nail task is used to reveal the box zone once the nail has
        // been found.
        var compTask = MakeCompositeTask("comTaskc", nailFind);
        compTask.onComplete += delegate(Task complit) {
            m_zoneBoxOpen.Show();
        };

        AddApplyToolTask("11_crowbar", m_zoneBoxOpen, delegate(Task task) {
			m_inputBlocker.Show();
			m_animClosedBox.Hide();
			m_zoneBoxOpen.Hide();
			GameState.Set("11_zoom_box_opened");

            // On first use the find zones appear only when the open animation finishes. When
            // task.complete is already true, the end state is set directly: the open animation is
            // hidden and the opened lid is shown.
            if (!task.complete) {
				PlayAnimWithSound(m_animOpenBox, m_sounds["box_open"], false).onFinish = delegate(CompositionSequence a) {
					m_zoneFindScrewdriver.Show();
					m_zoneFindShovel.Show();
					m_zoneFindSphere.Show();
					m_zoneNote.Show();
					CloseAt(m_animClosedBox.duration);
				};
			}else {
				m_animOpenBox.Hide();
				m_inputBlocker.Hide();
				m_zoneFindScrewdriver.Show();
				m_zoneFindShovel.Show();
				m_zoneFindSphere.Show();
				m_zoneNote.Show();
                m_layerTopOpen.Show();
			}
		}, false);

		var findScrewdriver = AddFindToolTask("12_screwdriver", m_layerScrewdriver.gameObject, m_zoneFindScrewdriver, delegate(Task task) {
			m_layerScrewdriverShadow.Hide();
		});

        var findShovel = AddFindToolTask("12_shovel", m_layerShovel.gameObject, m_zoneFindShovel, delegate(Task task) {
            m_layerShovelShadow.Hide();
        });

		// On first use the note shows the chapter_03 postcard, flies the diary page to the diary
		// and then hides the input blocker. When task.complete is already true, it hides the page
		// and records the chapter in the journal without any animation.
		TriggerTask findNote = AddTriggerTask(m_zoneNote, delegate(Task task) {
			m_zoneNote.Hide();
			GameState.SetIfNot("12_find_note");

			if (!task.complete) {
				m_inputBlocker.Show();
				ShowPostCard("chapter_03", delegate {
					FlyToDiary(m_layerDiaryPage, "chapter_03", delegate {
				 		m_inputBlocker.Hide();

						// Covers the order where both tools were found before the note.
						if (findScrewdriver.complete && findShovel.complete) {
						   DisableAt(Scene_12_zoom_box.ZoomDisablingTime);
					   }
					});
				});
			} else {
				m_inputBlocker.Hide();
				m_layerDiaryPage.Hide();
				Profiles.current.journal.FindChapter("chapter_03");
			}

		}, Cursor.Type.HandAnimated);

		// Covers the opposite order, where both tools are found after the note.
		var zoneFind = MakeCompositeTask("compTask", findScrewdriver, findShovel);
		zoneFind.onComplete = delegate(Task a) {
			if (findNote.complete) {
				DisableAt(Scene_12_zoom_box.ZoomDisablingTime);
			}
		};	
	}
    #endregion
}
