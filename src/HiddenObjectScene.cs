/*
 * Runs a hidden-object level in which each item to find is a FindObjectTask under globalTask, and
 * its found state is kept in GameState through name-based tags. PrepareTaskList either picks a
 * random set of allowed HOItems or replays the order that StoreTaskList saved. When an item is
 * picked it flies to its panel description, and m_flyingObjects counts flights and postcards so
 * that CheckForComplete ends the level only when globalTask is complete and nothing is still
 * animating. OnComplete updates HOState, loads m_returnLocationID and may grant a tool. Clicks
 * that hit no item count as wrong clicks, and enough of them close together trigger a cursor
 * punishment.
 */
using UnityEngine;
using System.Collections.Generic;

public class HiddenObjectScene : Scene {
#region Preparing the Scene
  /// <summary>
  /// An empty ID means OnComplete grants no tool.
  /// </summary>
  protected string m_targetToolID = string.Empty;

  /// <summary>
  /// Full-screen collider built in Start; it takes mouse input only while a punishment runs.
  /// </summary>
  protected ActiveZone m_punishZone;
  /// <summary>
  /// Raised by each wrong click and lowered either 0.5 s later or right after a punishment, so it
  /// counts recent clicks only.
  /// </summary>
  protected int        m_wrongClicksCount;

#region Sound
  public string itemClickSound  = string.Empty; // sound for item click
  public string clickPunishSound = string.Empty; // sound for punish click
#endregion


  // Used for prepairing
  public List<HOItem> bannedItemsForFirstPass = new List<HOItem>(); // HO-5
  /// <summary>
  /// Returned by GetBannedItemsForCurrentState when HOState is Reality.
  /// </summary>
  public List<HOItem> bannedItemsForSecondPass = new List<HOItem>(); // HO-4

#endregion

  private const float m_punishTime = 2.5f;

#region Fly animation
  /// <summary>
  /// Number of item flights and postcards still running; CheckForComplete waits until it is zero.
  /// </summary>
  private int m_flyingObjects = 0;
#endregion

  private ActiveZone m_returnPortal;
  /// <summary>
  /// Created lazily by the first CreateActiveZone call.
  /// </summary>
  private List<HiddenObjectActiveZone> m_activeZones;

#region Fly Animation
  /// <summary>
  /// flyTime is always overwritten with 1.0 whatever the caller passed, and callers time their own
  /// follow-up steps from the returned value.
  /// </summary>
  private void ObjectFlyToPanel(GameObject obj, Vector3 targetPos, ref float flyTime) {
    m_flyingObjects++;
    flyTime = 1.0f;
    // Moving the object to z -450 draws it in front of the scene while it flies.
    var startZ = -450.0f;
    var tmp = obj.transform.localPosition;
    tmp.z = startZ;
    obj.transform.localPosition = tmp;
    var cmpRespond       = obj.GetComponent<MouseResponder>();
    // The object stops responding to the mouse at once so it cannot be clicked again in
    // mid-flight.
    cmpRespond.ignoreMouse = true;
    obj.transform.localScale = Vector3.one;
    // Curves from the current position through the top-right screen corner and the top of the left
    // side, ending at targetPos.
    cmpRespond.RunAction(Actions.BezierTo.Create(flyTime, targetPos, new Vector3(App.ScreenWidth, App.ScreenHeight, startZ), new Vector3(UI.leftSide, App.ScreenHeight, startZ)));
    cmpRespond.RunAction(Actions.ScaleTo.Create(flyTime, new Vector3(0.2f, 0.2f, 1.0f)));
    // At the end of the flight the sprite is hidden and stays unclickable.
    obj.AddComponent<Timer>().Init(flyTime, (timer) => {
      var spr                 = obj.GetComponent<Sprite>();
      spr.Hide();
      spr.ignoreMouse = true;
    });

    var obj_anim         = (GameObject)Object.Instantiate(Resources.Load("particles/ho_trail"), cmpRespond.transform.position, Quaternion.identity);
    // Trails spawned in black-and-white locations take the same grey shader as the rest of that
    // scene.
    if (ScenesList.BlackAndWhiteLocations.Contains(App.screenStack.Top().name)) {
      obj_anim.GetComponent<ParticlesEmitter>().Shader = Shader.Find("vexillum/Sprites/Black and white"); /// Black-and-white shader !!
      obj_anim.GetComponent<ParticlesEmitter>().UpdateMaterial();
      
    }
    // Parented to the flying object so the trail follows it, and destroyed after flyTime.
    obj_anim.transform.parent = obj.transform;
    obj_anim.transform.localPosition      = new Vector3(0, 0, 1);
    obj_anim.transform.localScale         = new Vector3(1, 1, 1);
    obj_anim.AddComponent<Timer>().Init(flyTime, (t) => {
      Object.Destroy(t.gameObject);
    });

    // The counter drops when the flight ends, and CheckForComplete is invoked later than that.
    AddTimer(flyTime, (timer) => {
      m_flyingObjects--;
    });
  }
#endregion

  void OnAwake() {
    itemClickSound  = "common/ho_item_click";
    clickPunishSound = "common/many_clicks_ho";

  }
  void OnStart() { 
    if (!GlobalHint.NeedCollectGameInfo) {
      var tmp           = GenericPanel<HiddenObjectPanel>.instance;
      // The panel is centred on widescreen and shifted 30 units left otherwise; for example, a
      // width of 1024 gives an x of 512 - 30 = 482.
      var poznicyWidth  = App.widescreen ? App.ScreenWidth / 2 : App.ScreenWidth / 2 - 30;
      var panelPosition = new Vector3(poznicyWidth, 90, -100);
      tmp.transform.localPosition = panelPosition;
    }
    
      // Start already hides the inventory; this second Hide after 0.26 s runs only when the panel
      // instance exists.
      if(GenericPanel<InventoryPanel>.instance != null) {
        GenericPanel<InventoryPanel>.instance.AddTimer(0.26f, (timer) => {
          GenericPanel<InventoryPanel>.Hide();
        });
      }
  }


  protected override void ShowPostCard(GameElement postcard, Action onFinish) {
    // The open postcard counts as a flying object until its onFinish runs, so the level cannot
    // finish while it is shown.
    m_flyingObjects++;
    if (onFinish != null) {
      // The decrement is chained after the caller's callback instead of replacing it.
      onFinish += () => m_flyingObjects--;
    }
    else {
      onFinish = () => m_flyingObjects--;
    }
    base.ShowPostCard(postcard, onFinish);
  }

  public override void Awake() {
    // base.Awake runs before the sound and field setup in OnAwake.
    base.Awake();
    AudioSystem.StopInternoise();
    OnAwake();
  }

  public override void Start() {
    base.Start();
    if (Profiles.current != null) {
      Profiles.current.lastLevel = name;
    }
    HiddenObjectPanel.Clear();

    // Punishment from MANY CLICKS
    var punisher         = new GameObject("punisher");
    // The zone sits at z -995 and its box collider covers the whole screen, so it catches clicks
    // while enabled.
    m_punishZone         = punisher.AddComponent<ActiveZone>();
    m_punishZone.transform.parent = this.transform;
    m_punishZone.transform.localPosition = new Vector3(App.ScreenWidth / 2, App.ScreenHeight / 2, -995);
    var boxCollider      = punisher.AddComponent<BoxCollider>();
    boxCollider.size     = new Vector3(App.ScreenWidth, App.ScreenHeight, 0);
    m_punishZone.ignoreMouse = true;

    GenericPanel<InventoryPanel>.Hide();
    GenericPanel<MinigamePanel>.Hide();
    GenericPanel<HiddenObjectPanel>.Show();
    // A portal is created only when a return location is set; in the editor it is delayed by 0.5
    // s.
    if (m_returnLocationID.Length > 0) {
      if (!Application.isEditor) {
        CreateReturnPortal();
      } else {
        AddTimer(0.5f, (t) => CreateReturnPortal());
      }
    }

    AudioSystem.PlayRandomMusic();

    // Profiles.current is saved here under the same null check used above.
    if (Profiles.current != null) {
      Profiles.current.Save();
    }
    OnStart();
  }

  private void CreateReturnPortal() {
    // No portal is created if the hidden-object panel does not exist.
    if (GenericPanel<HiddenObjectPanel>.instance != null) {
      m_returnPortal         = GenericPanel<HiddenObjectPanel>.instance.CreateReturnPortal();
      m_returnPortal.onMouseClick = OnReturnPortal;
    }
  }


#region Logics of target search
#region Logics of tasks
  /// <summary>
  /// Builds the GameState key that marks an item as found; scene "ho_01" and item "key" give
  /// "ho_01[key]fnd".
  /// </summary>
  protected string FindObjectTag(string objName) {
    return name + "[" + objName + "]fnd";
  }
  /// <summary>
  /// Builds the key that marks an enclosed item as unlocked, for example "ho_01[key]act".
  /// </summary>
  protected string FindObjectActivateTag(string objName) {
    return name + "[" + objName + "]act";
  }
#endregion

#region Adding task
  /// <summary>
  /// A given trigger supplies the reference object, and otherwise the child is looked up by name;
  /// the task is tagged with the found object's own name, and null is returned when no object is
  /// found.
  /// </summary>
  public FindObjectTask AddFindObjectTask(string refObjectName, MouseResponder trigger = null) {
    GameObject refObject = null;
    if (trigger != null) {
      refObject = trigger.gameObject;
    }
    if (refObject == null) {
      refObject = this.GetChild(refObjectName);
    }
    if (refObject != null) {
      var findTask = new FindObjectTask(FindObjectTag(refObject.name), refObject);
      findTask.onComplete += OnItemPick;
      globalTask.AddSubtask(findTask);

      HiddenObjectPanel.AddTaskDescription(findTask, name);
      var target = refObject.GetComponent<GameElement>();
      try {
        // The "fo_task" entry links the element to its task for CreateActiveZone,
        // SetZoneInversedObjects and the hint logic; a duplicate key is only logged, and the task
        // is still registered and returned.
        target.userInfo.Add("fo_task", findTask);
      }
      catch (System.ArgumentException) {
        DebugUtils.Log("element \"" + findTask.reference.name + "\" already exist.");
      }
      catch (System.Exception e) {
        DebugUtils.Log(e.ToString());
      }
      return findTask;
    }
    return null;
  }

  public void HideItem(string refObjectName) {
    var refObject = this.GetChild(refObjectName, false);
    if (refObject != null) {
      var gameElement = refObject.GetComponent<GameElement>();
      if (gameElement != null) {
        gameElement.Hide();
      }
    }
  }

  public FindObjectTask AddFindEnclosedObjectTask(string refObjectName, MouseResponder trigger = null) {
    var findTask = AddFindObjectTask(refObjectName, trigger);
    // An item stays enclosed until ActivateEnclosedTask has stored its activate tag, so an unlock
    // survives reloading the scene.
    findTask.enclosed = !GameState.Has(FindObjectActivateTag(refObjectName));
    // Only unfinished enclosed items are highlighted on the panel.
    if (!findTask.complete && findTask.enclosed) {
      HiddenObjectPanel.HighlightAZEnclosedItem(refObjectName, true);
    }
    return findTask;
  }

  public void ActivateEnclosedTask(FindObjectTask task) {
    task.enclosed = false;
    task.trigger.ignoreMouse = false;
    // Stores the unlock so that later AddFindEnclosedObjectTask calls create the task as not
    // enclosed.
    GameState.Set(FindObjectActivateTag(task.reference.name), true);
    HiddenObjectPanel.HighlightAZEnclosedItem(task.reference.name, false);
  }
#endregion

#region Events
  protected void OnItemPickBefore(FindObjectTask findTask) {
    if (findTask.reference != null) {
      var sprite       = findTask.reference.GetComponent<Sprite>();
      sprite.Hide();
      // Used for tasks that are already complete: the item is hidden at once with no sound or
      // flight.
      sprite.opacity   = 0;
      sprite.ignoreMouse = true;
    }
  }

#region Animate Picking
  protected void OnItemPickNow(FindObjectTask findTask) {
    var reference      = findTask.reference;
    if (reference != null) {

      if (itemClickSound != string.Empty) {
        PlaySound(itemClickSound);
      }


      // Both values are 0.25, but ObjectFlyToPanel resets flyDuration to 1.0, so the description
      // greys at 1.0 s and CheckForComplete runs at 1.25 s, after the flight counter has dropped.
      var flyDuration        = 0.5f * 0.5f;
      var strikeAndFadeTime  = 0.5f * 0.5f;

      // Used as the flight target when the panel has no description for this item.
      var panelPosition      = new Vector3(App.ScreenWidth / 2, 50, -999);
      var description   = HiddenObjectPanel.GetTaskDestription(reference.name);
      if (description != null) {
        panelPosition.x = description.transform.position.x;
        panelPosition.y = description.transform.position.y;
      }

      ObjectFlyToPanel(reference, panelPosition, ref flyDuration);

      if (description != null) {
        description.gameObject.AddComponent<Timer>().Init(flyDuration, (timer) => {
          description.renderer.material.color = Color.gray;
        });
      }
      Invoke("CheckForComplete", flyDuration + strikeAndFadeTime);
    }
  }
#endregion

  /// <summary>
  /// Subscribed to each task's onComplete; a task already flagged complete is hidden at once, and
  /// any other is animated.
  /// </summary>
  public virtual void OnItemPick(Task task) {
    var findTask = task as FindObjectTask;
    if (findTask.complete) {
      OnItemPickBefore(findTask);
    } else {
      OnItemPickNow(findTask);
    }

  }



  private void StrikeOutDescription(GameObject obj) {
  }
#endregion

  /// <summary>
  /// Objects whose names cannot be resolved are skipped; when nObjectsToAddToList is positive and
  /// no list has been generated yet, that many random non-"layer", not-yet-found objects become
  /// find tasks.
  /// </summary>
  protected HiddenObjectActiveZone CreateActiveZone(GameElement triggerIn, GameElement triggerOut, string[] objectNames, int nObjectsToAddToList, string inTip = "") {
    // Creating obj's list
    List<Sprite> objects = new List<Sprite>();
    foreach (string name in objectNames) {
      Sprite obj = GetObject<Sprite>(name);
      if (obj) {
        objects.Add(obj);
      }
    }

    // Creting ActiveZone
    var activeZone = new HiddenObjectActiveZone(triggerIn, triggerOut, objects);
    if (nObjectsToAddToList > 0) {
      if (!GameState.Has(name + "objlistgen")) {
        var objectsToAdd = Randomizer.Select(objects, nObjectsToAddToList, spr => 
          !spr.name.Contains("layer") && !GameState.Has(FindObjectTag(spr.name)));
        foreach (var objToAdd in objectsToAdd) {
          AddFindObjectTask(objToAdd.name);
        }
      }
    }

    // Setting active zone to found its elements
    foreach (var hoItem in objects) {
      // Items found earlier are removed from the zone at once, and later finds remove themselves
      // through onComplete.
      if (hoItem.userInfo.ContainsKey("fo_task")) {
        var task  = hoItem.userInfo["fo_task"] as FindObjectTask;
        if (task.complete) {
          activeZone.RemoveObjFromList(task);
        }
        task.onComplete += activeZone.RemoveObjFromList;
      }
    }

    if (m_activeZones == null) {
      m_activeZones = new List<HiddenObjectActiveZone>();
    }
    m_activeZones.Add(activeZone);

    // Each new zone starts closed, and its entry trigger gets an attraction star.
    activeZone.Close();

    AddAttractionStar(triggerIn);
    // With no tip text, the tip holder stops taking clicks.
    if (inTip.Length > 0) {
      ShowTipOnClick(activeZone.tipInHolder, inTip);
    } else {
      activeZone.tipInHolder.ignoreMouse = true;
    }

    return activeZone;
  }


  protected void SetZoneInversedObjects(HiddenObjectActiveZone zone, params string[] objectNames) {
    // Creating obj's list
    List<Sprite> objects = new List<Sprite>();
    foreach (string name in objectNames) {
      Sprite obj = GetObject<Sprite>(name);
      // Only objects that have an unfinished task are passed on, and the zone is left alone when
      // none remain.
      if (obj && obj.userInfo.ContainsKey("fo_task")) {
        var task = obj.userInfo["fo_task"] as FindObjectTask;
        if (!task.complete) {
          objects.Add(obj);
        }
      }
    }

    if (objects.Count > 0) {
      zone.SetInversedObjects(objects);
    }
  }

  public void AddFindObjectTaskToActiveZone(HiddenObjectActiveZone zone, string itemName) {
    var findTask = AddFindObjectTask(itemName);
    if (findTask.complete) {
      zone.RemoveObjFromList(findTask);
    }
    else {
      findTask.onComplete += zone.RemoveObjFromList;
      // The panel entry is highlighted while the zone is closed.
      HiddenObjectPanel.HighlightAZEnclosedItem(itemName, !zone.open);
    }
  }

  /// <summary>
  /// Called by Invoke after each pick and from OnGlobalTaskComplete; both conditions must hold, so
  /// the later call is the one that ends the level.
  /// </summary>
  private void CheckForComplete() {
    if (globalTask.complete && m_flyingObjects == 0) {
      OnComplete();
    }
  }

  public virtual void OnComplete() {
    // The guard keeps the several callers from completing the level twice.
    if (m_complete) return;

    m_complete = true;

    // Dropping the stored list makes the next visit generate a new one.
    GameState.Remove(name + "objlistgen");

    // Combines the original state with the current state shifted left by one; for example, an
    // original of 1 and a current of 1 give 1 | 2 = 3.
    HOState.SetState(name, HOState.GetStateOriginal(name) | (HOState.GetState(name) << 1));

    ReturnToParentLocation();
    HiddenObjectPanel.Clear();


    // The tool is granted and shown only when an ID is set and the player does not already have
    // it.
    if (m_targetToolID.Length > 0 && Tools.Get(m_targetToolID) == null) {
      Tools.Add(m_targetToolID);
      ToolFoundScreen.Show(Tools.Registered()[m_targetToolID], null);
    }
  }

  private void OnGlobalTaskComplete(Task task) {
    CheckForComplete();

    if (m_returnPortal != null) {
      m_returnPortal.ignoreMouse = true;
    }
  }

  private List<HOItem> GetBannedItemsForCurrentState() {
    if (HOState.GetState(name) == (int)HOState.State.Crouse) { // HO-5
      return bannedItemsForFirstPass;
    }
    if (HOState.GetState(name) == (int)HOState.State.Reality) {
      return bannedItemsForSecondPass;    // HO-4
    }
    // Any other state bans nothing.
    return new List<HOItem>();
  }

  /// <summary>
  /// The caller's filters list is modified by adding "layer" and "background"; when a stored list
  /// exists it is replayed instead.
  /// </summary>
  protected void PrepareTaskList(int count, List<string> filters) {
    if (!GameState.Has(name + "objlistgen")) {
      filters.Add("layer");
      filters.Add("background");

      var banned = GetBannedItemsForCurrentState();
      // список всех HOItem
      var allHOItems = new List<HOItem>();
      // Includes inactive children, which the RemoveAll below then drops.
      foreach (HOItem it in GetComponentsInChildren<HOItem>(true)) {
        allHOItems.Add(it);
      }
      // удаляем из списка запрещенные
      foreach (var ban in banned) {
        allHOItems.Remove(ban);
      }
      
      // Списко объектов разрешенных к показу.
      allHOItems.RemoveAll((item) => {
        bool isActive = false;
        isActive = item.gameObject.activeSelf;
        if (GameState.Has(FindObjectTag(item.name)) || !isActive) {
          return true;
        }

        string itemName = item.name;
        foreach (var filter in filters) {
          if (itemName.Contains(filter)) {
            return true;
          }
        }

        return false;
      }
      );
      GenerateTaskList(count, allHOItems);
    } else {
      ReadTaskList();
    }
  }

  protected List<string> GenerateTaskList(int count, List<HOItem> candidates) {
    var objectsList = new List<string>();
    var objects = Randomizer.Select(candidates, count);
    foreach (var obj in objects) {
      AddFindObjectTask(obj.name);

      objectsList.Add(obj.name);
    }

    return objectsList;
  }

  private void ReadTaskList()  {
    // The count is stored as a float by StoreTaskList, hence the cast.
    float count = (float)GameState.Get(name + "objlistgen");
    for (int i = 0; i < count; i++) {
      string objectName = (string)GameState.Get(name + "objlistord" + i);
      AddFindObjectTask(objectName);
    }
  }

  private void StoreTaskList(List<string> taskList) {
    int counter = 0;
    foreach (var taskName in taskList) {
      GameState.Set(name + "objlistord" + counter, taskName);
      ++counter;
    }
  }

  protected void StoreTaskList() {
    // The counter advances for every subtask, so each saved index matches the subtask's position;
    // the total is saved under "objlistgen".
    var list = this.globalTask.subTasks;

    float counter = 0;
    foreach (var task in list) {
      var findTask = task as FindObjectTask;
      if (findTask != null) {
        GameState.Set(name + "objlistord" + counter, findTask.reference.name);
      }
      ++counter;
    }

    GameState.Set(name + "objlistgen", counter);

    // Any sprite without a click handler treats mouse-up as a wrong click.
    var cmpRespondList = GetComponentsInChildren<Sprite>();
    foreach (var item in cmpRespondList) {
      if (item.onMouseClick == null) {
        item.onMouseUp = OnWrongClick;
      }
    }
  }

  protected void TaskListGenerated() {
    // Links globalTask completion to CheckForComplete and to disabling the portal.
    globalTask.onComplete += OnGlobalTaskComplete;
  }
#endregion

#region Hints
  #region Hints
  public override Vector2? GlobalHintCandidate() {
    return HintCandidate();
  }

  public override Vector2? HintCandidate() {
    var taskList = this.globalTask.subTasks;
    var candidatesList = new List<MouseResponder>();
    
    bool isHint = true;
    // Unfinished tasks are walked; an item in a zone hints its own trigger only when the zone is
    // activated and open, and otherwise hints the zone's entry trigger once.
    foreach (var task in taskList) {
      var findTask = task as FindObjectTask;
      Debug.Log(task + ":" + findTask);
      if (findTask == null || findTask.complete) {
        continue;
      }

      var hoItem = findTask.reference.GetComponent<HOItem>();
      if (hoItem != null && hoItem.zone != null) {
        if (hoItem.zone.activated) {
          // isHint stays true only if every unfinished item is enclosed or sits in a zone that has
          // not been activated.
          isHint = false;
          if (hoItem.zone.open) {
            candidatesList.Add(findTask.trigger);
            continue;
          }
        }
        if (!candidatesList.Contains(hoItem.zone.triggerIn)) {
          candidatesList.Add(hoItem.zone.triggerIn);
        } else {
          continue;
        }
      } else {
        // A free item outside any zone that is not enclosed clears isHint.
        if (!findTask.enclosed) {
          isHint = false;
        }
        candidatesList.Add(findTask.trigger);
      }
    }

    MouseResponder target = null;
    if (candidatesList.Count == 1) {
      target = candidatesList[0];
    } else if (candidatesList.Count > 0) {
      // With several candidates, the one hinted last time is avoided.
      target = Randomizer.Select(candidatesList, (candidate) => candidate.name != lastHintedName);
    }
    
    if (target != null) {
      // The name is recorded before any substitution, so the next call avoids the original
      // candidate.
      lastHintedName = target.name;
      if (isHint) {
        object substitute = null;
        // A registered substitute replaces the target only while isHint is still true.
        if (target.userInfo.TryGetValue("hint_substitute", out substitute)) {
          target = substitute as MouseResponder;
        }
      }
      return (Vector2)target.transform.position;
    } else {
      return null;
    }
  }

  protected void RegisterHintRedirecting(MouseResponder candidate, MouseResponder substitute) {
    // The call is ignored when either side is missing.
    if (candidate == null || substitute == null) return;
    candidate.userInfo.Add("hint_substitute", substitute);
  }
  protected void RegisterHintRedirecting(string candidateName, string substituteName) {
    RegisterHintRedirecting(GetObject<MouseResponder>(candidateName, false), GetObject<MouseResponder>(substituteName, false));
  }
  protected void RegisterHintRedirecting(string candidateName, MouseResponder substitute) {
    RegisterHintRedirecting(GetObject<MouseResponder>(candidateName, false), substitute);
  }
  protected void RegisterHintRedirecting(MouseResponder candidate, string substituteName) {
    RegisterHintRedirecting(candidate, GetObject<MouseResponder>(substituteName, false));
  }
  #endregion
#endregion

#region Debug
  private void HighlightNonLayerSprites(bool flag) {
    var sprites = GetComponentsInChildren<Sprite>();
    foreach (var it in sprites) {
      if (it.name.Contains("layer") || it.name == "background") {
        continue;
      }
      if (it.renderer) {
        // Changing sharedMaterial recolours every sprite that shares that material.
        it.renderer.sharedMaterial.color = flag ? Color.red : Color.white;
      }
    }
  }

  private void HighlightTaskSprites(bool flag) {
    var taskList = this.globalTask.subTasks;
    foreach (var task in taskList) {
      var findTask = task as FindObjectTask;
      if (findTask != null) {
        if (!findTask.complete) {
          // Only unfinished task items turn magenta.
          findTask.reference.renderer.sharedMaterial.color = flag ? Color.magenta : Color.white;
        }
      }
    }
  }

  private void Win() {
    var taskList = this.globalTask.subTasks;
    foreach (var task in taskList) {
      task.complete = true;
    }
  }
  
  public override void DoUpdate(float timeDelta) {
    base.DoUpdate(timeDelta);
    // The key shortcuts below work only when cheats are enabled.
    if (!App.CHEATS_ENABLED) {
      return;
    }

    if (Input.GetKeyDown(KeyCode.Tab)) {
      HighlightNonLayerSprites(true);
    }

    if (Input.GetKeyUp(KeyCode.Tab)) {
      HighlightNonLayerSprites(false);
    }

    if (Input.GetKeyDown(KeyCode.Space)) {
      HighlightTaskSprites(true);
    }

    if (Input.GetKeyUp(KeyCode.Space)) {
      HighlightTaskSprites(false);
    }


    if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
        if (!Console.visible) {
          // Marks every subtask complete, except while the console is open.
          Win();
        }
    }
  }
#endregion

#region Triggers
  public override void LeftMouseUp(Vector2 mp) {
    // A click on the scene itself, away from any item, counts as a wrong click.
    OnWrongClick(this);
  }

  #region Punish click
  private void OnWrongClick(MouseResponder trg) {
    // Clicks stop counting once every task is done.
    if (globalTask.complete) {
      return;
    }

    m_wrongClicksCount++;
    // The third click within roughly 0.5 s punishes; for example, clicks at 0, 0.2 and 0.4 s reach
    // counts 1, 2 and 3. The immediate decrement lets a further quick click punish again.
    if (m_wrongClicksCount > 2) {
      PlaySound(clickPunishSound);
      PunishClicking();
      m_wrongClicksCount--;
    }
    else {
      Invoke("DecreaseClickCount", 0.5f);
    }
  }

  private void DecreaseClickCount() {
    m_wrongClicksCount--;
  }

  private void PunishClicking() {
    // The full-screen zone takes the mouse for m_punishTime, which is 2.5 s.
    m_punishZone.ignoreMouse = false;
    Invoke("StopPunishing", m_punishTime);

    App.OverrideCursor(Cursor.Type.PunishIn);
    App.CurrentCursor.PlayAnimation(ChangeType.StartToEnd);
    // The PunishIn cursor plays for 1.133 s and then PunishOut for 0.867 s, so the cursor is
    // restored after 2.0 s, before the zone is released.
    AddTimer(1.133f, (a) => {
      App.CurrentCursor.frame = 0;
      App.OverrideCursor(Cursor.Type.None);
      App.OverrideCursor(Cursor.Type.PunishOut);
      App.CurrentCursor.PlayAnimation(ChangeType.StartToEnd);
      AddTimer(0.867f,  (b) => {
        App.CurrentCursor.frame = 0;
        App.OverrideCursor(null);
      });
    });
  }

  private void StopPunishing() {
    m_punishZone.ignoreMouse = true;
  }
  #endregion

  private void OnReturnPortal(MouseResponder portal) {
    ReturnToParentLocation();
    // Disabling the portal stops it from firing a second load.
    portal.ignoreMouse = true;
  }

  protected void ReturnToParentLocation() {
    App.LoadLevel(m_returnLocationID);
    PostEffectsSystem.StopWaterDrop();
  }
#endregion
}
