/*
 * Runs a four-wheel combination lock puzzle inside a zoom view. Applying the hatch ring reveals
 * the wheels, and StartGame attaches a click handler to each wheel zone that advances its digit
 * and then calls IsWin. OnWin opens the lock. The zoom is marked complete and disabled only when
 * the lock is open and the nail has been found, whichever happens last. m_combination holds the
 * digit on each wheel, and each wheel zone has child sprites named by digit, so digit d is shown
 * by looking up the child named d.ToString(). Digits are saved to game state on leave and read
 * back the next time the game starts.
 */
using System;
using System.Collections.Generic;
using Inspiration.Task;
using UnityEngine;

public class Scene_11_zoom_lock : ZoomSceneTall {

    #region IBACKGROUND

	/// <summary>
	/// Everything puzzle-related starts hidden; the apply-tool callback in Start reveals the roll
	/// and its mask, and StartGame shows the wheel zones.
	/// </summary>
	public override void Awake() {
		base.Awake();
        m_roll.Hide();
        m_rollMask.Hide();
        m_openedLock.Hide();
        m_winNumbers.SetActive(false);
        m_zoneAnimalsTip.Hide();

        foreach (var zone in m_rollZones) {
			zone.cursor = Cursor.Type.HandAnimated;
            zone.Hide();
            
            foreach (var sprite in zone.GetComponentsInChildren<Sprite>()) {
                sprite.Hide();
            }
        }

        // This is what fills m_combination with one zero per wheel; SetSavedCombination later
        // assigns by index and so depends on these entries already existing.
        SetDefaultCombination();
        // The last wheel's "0" sprite, just shown by SetDefaultCombination, is hidden again.
        m_rollZones[m_rollZones.Count - 1].GetComponentInChild<Sprite>("0").Hide();
        
        ShowTipOnClick(m_zoneApplyRoll, "11_zoom_lock_missing_disk_click");
        ShowTipOnClick(m_zoneAnimalsTip, "11_zoom_lock_animals_click");
    }

    public override void Start() {
        base.Start();

        // This callback covers the order where the lock was opened first: if the lock is already
        // open, finding the nail completes the zoom. OnWin covers the opposite order.
        m_findNail = AddFindToolTask("10_nail#4", m_layerNail.gameObject, m_zoneFindNail, delegate(Task task) {
           
            if (GameState.Has("11_zoom_lock_opened")) {
                GameState.SetIfNot("11_zoom_lock_complite");
                DisableAt(Scene_11_zoom_lock.ZoomDisablingTime);
            }
        });

        // When task.complete is already true, the callback skips the sound but still shows the
        // roll and mask and calls StartGame.
        AddApplyToolTask("10_hatch_ring", m_zoneApplyRoll, delegate(Task task) {
            isNeededVisit = true;
			m_zoneApplyRoll.Hide();
            m_zoneAnimalsTip.Show();
			m_roll.Show();
            m_rollMask.Show();

            StartGame();
         
            if (!task.complete) {
				PlaySound(m_sounds["apply_lock"], false);
			}
       
		}, false);

        // If the lock was opened earlier, OnWin rebuilds the opened state; the SetIfNot check
        // inside it keeps the unlock sound from playing again.
        if (GameState.Has("11_zoom_lock_opened")) {
            OnWin();
        }
	}

    /// <summary>
    /// Saving runs on every leave, so the digits the player set are there for the next StartGame to
    /// read back.
    /// </summary>
    public override void OnLeave() {
        base.OnLeave();
        SaveCombination();
    }

    /// <summary>
    /// Skipping shows the input blocker and fades out every digit. After 0.5 s it fades in the
    /// winning digit on wheels 0 to 3, and after a further 1 s it runs OnWin.
    /// </summary>
    public override void OnSkip() {
        m_inputBlocker.Show();

        foreach (var zone in m_rollZones) {
            foreach (var sprite in zone.GetComponentsInChildren<Sprite>()) {
                sprite.FadeOut();
            }
        }
        
        AddTimer(0.5f, delegate(Timer t) {
            m_rollZones[0].GetComponentInChild<Sprite>(m_winCombination[0].ToString()).ShowAndFadeIn();
            m_rollZones[1].GetComponentInChild<Sprite>(m_winCombination[1].ToString()).ShowAndFadeIn();
            m_rollZones[2].GetComponentInChild<Sprite>(m_winCombination[2].ToString()).ShowAndFadeIn();
            m_rollZones[3].GetComponentInChild<Sprite>(m_winCombination[3].ToString()).ShowAndFadeIn();
            AddTimer(1f, delegate(Timer timer) {
                OnWin();
            });
        });
    }

    #endregion

    #region FIELDS

    [SerializeField] private List<ActiveZone> m_rollZones;
    [SerializeField] private ActiveZone m_zoneApplyRoll;
    [SerializeField] private ActiveZone m_zoneFindNail;
    [SerializeField] private ActiveZone m_zoneAnimalsTip;
    [SerializeField] private Sprite m_roll;
    [SerializeField] private Sprite m_rollMask;
    [SerializeField] private Sprite m_closedLock;
    [SerializeField] private Sprite m_openedLock;
    [SerializeField] private Sprite m_layerNail;
    [SerializeField] private GameObject m_winNumbers;
    
    private FindToolTask m_findNail;

    private List<int> m_combination = new List<int> (4);
    private List<int> m_winCombination = new List<int> (4);

    #endregion

    #region METHODS

    /// <summary>
    /// isMinigameZoom stays true until OnWin clears it. Saved digits are used whenever the key for
    /// wheel 0 exists, which SaveCombination writes on any leave.
    /// </summary>
    private void StartGame() {
        isMinigameZoom = true;

        if (GameState.Has("11_zoom_lock_combination_0")) {
            SetSavedCombination();
        } else {
            SetDefaultCombination();
        }

        InitWinCombination();

        // Click handlers are attached only while the lock is still closed; once it is open, OnWin
        // keeps the wheel zones hidden.
        if (!GameState.Has("11_zoom_lock_opened")) {
            foreach (var zone in m_rollZones) {
                zone.Show();
                // Each click advances one wheel. The wheel index is the zone's position in
                // m_rollZones, the current digit sprite fades out, and the digit steps up with 9
                // wrapping to 0 (3 becomes 4, 9 becomes 0). The new digit sprite then fades in
                // before the win check.
                zone.onMouseClick += delegate(MouseResponder mr) {

                    PlaySound(m_sounds["click_lock"], false);

                    var rollZone = mr as ActiveZone;
                    int rollId = m_rollZones.IndexOf(rollZone);

                    rollZone.GetComponentInChild<Sprite>(m_combination[rollId].ToString()).FadeOutAndHide();

                    if (m_combination[rollId] == 9) {
                        m_combination[rollId] = 0;
                    } else {
                        m_combination[rollId]++;
                    }

                    rollZone.GetComponentInChild<Sprite>(m_combination[rollId].ToString()).ShowAndFadeIn();

                    if (IsWin()) {
                        OnWin();
                    }
                };
            }
        } 
    }

    private void SetDefaultCombination() {
        for (int i = 0; i < m_rollZones.Count; i++) {
            m_combination.Add(0);
        }

        foreach (var zone in m_rollZones) {
            zone.GetComponentInChild<Sprite>("0").Show();
        }
    }

    /// <summary>
    /// One float is stored per wheel index; for example, wheel 2 showing 7 is saved as
    /// 11_zoom_lock_combination_2 = 7.0.
    /// </summary>
    private void SaveCombination() {
        for (int i = 0; i < m_combination.Count; i++) {
            GameState.Set("11_zoom_lock_combination_" + i , (float)m_combination[i]);
        }
    }

    /// <summary>
    /// All digit sprites are hidden first, so that only the restored digit shows on each wheel.
    /// </summary>
    private void SetSavedCombination() {
        foreach (var zone in m_rollZones) {
            foreach (var sprite in zone.GetComponentsInChildren<Sprite>()) {
                sprite.Hide();
            }
        }

        for (int i = 0; i < m_rollZones.Count; i++) {
            // SaveCombination stored the value as a float, so it is unboxed as float and then
            // truncated to int.
            var combinationNum = (int)(float)GameState.Get("11_zoom_lock_combination_" + i);

            m_combination[i] = combinationNum;
            m_rollZones[i].GetComponentInChild<Sprite>(combinationNum.ToString()).Show();
        }
    }

    /// <summary>
    /// Appends the target digits for wheels 0 to 3, which IsWin and OnSkip read by index.
    /// </summary>
    private void InitWinCombination() {
        m_winCombination.Add(2);
        m_winCombination.Add(4);
        m_winCombination.Add(8);
        m_winCombination.Add(0);
    }

    /// <summary>
    /// Only indices 0 to 3 are compared, so at least four wheel zones and four combination entries
    /// are needed.
    /// </summary>
    private bool IsWin() {
        if (m_combination[0] == m_winCombination[0] && m_combination[1] == m_winCombination[1] && m_combination[2] == m_winCombination[2] && m_combination[3] == m_winCombination[3]) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reached from a winning wheel click, from Start when the lock was already opened, or from
    /// OnSkip.
    /// </summary>
    private void OnWin() {
        isMinigameZoom = false;

		// The sound depends on the result of SetIfNot, so it plays only when the opened flag is
		// newly set, even though OnWin can run again on later visits.
		if (GameState.SetIfNot("11_zoom_lock_opened")) {
			PlaySound(m_sounds["lock_open"], false);
		}

        m_closedLock.Hide();
        m_openedLock.Show();
        
        foreach (var zone in m_rollZones) {
            zone.Hide();
        }

        m_winNumbers.SetActive(true);

        // Completion also needs the nail; if it is not found yet, the nail task's callback in
        // Start finishes the zoom later.
        if (m_findNail.complete) {
            GameState.SetIfNot("11_zoom_lock_complite");
            DisableAt(ZoomDisablingTime);
        }
    }

    #endregion
}
