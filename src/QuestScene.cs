using UnityEngine;

public class QuestScene : Scene {
  public QuestScene() {

  }

  #region Preparation

  void OnAwake() {
    AudioSystem.ContinueMusic();
    // Restores the horizontal scroll offset saved by OnLeave, or 0 on the first visit.
    x = (float)GameState.Get(name + "_scene_offset_x", 0.0f);
  }
  #endregion


  public override void OnLeave() {
    base.OnLeave();
    float _x = x;
    float min = 0;
    float max = 0;
    min = m_scrollLeftDistance;
    max = m_scrollRightDistance;
    // The offset is clamped to the scroll range before saving, so the restored value is always
    // inside [-right, left].
    _x = Mathf.Clamp(_x, -max, min);
    GameState.Set(name + "_scene_offset_x", _x);
  }

  public override Vector2? GlobalHintCandidate() {
    var res = base.GlobalHintCandidate();
    // When no hint is found here, a flag is set so that the next hint can point to where a sphere
    // is needed.
    if (res == null && GameState.Has("08_zoom_post_sphere_inserted")) {
      if (Tools.Have("08_sphere_1") || Tools.Have("08_sphere_2") || Tools.Have("08_sphere_3")) {
        GameState.Set("mq_09_need_to_hint");
      }
    }
    return res;
  }

  public override void Awake() {
    base.Awake();
    OnAwake();
    AudioSystem.StopInternoise();
  }

  public override void Start() {
    base.Start();
    if (Profiles.current != null) {
      Profiles.current.lastLevel = name;
    }

    // Profiles.current is saved here under the same null check used above.
    if (Profiles.current != null) {
      Profiles.current.Save();
    }

    InventoryPanel.Reload(true);
    GenericPanel<InventoryPanel>.Show();
    GenericPanel<HiddenObjectPanel>.Hide();
    GenericPanel<MinigamePanel>.Hide();
  }

  public override void DoUpdate(float timeDelta) {
    base.DoUpdate(timeDelta);
  }
}
