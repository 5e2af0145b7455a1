/*
 * Runs the achievements screen and the static helpers that record found achievement parts in
 * GameState. On start it hides the shadow sprite of each part that is found but not yet in its
 * right position, and hooks hover zones that show a localized message next to the cursor. It also
 * sends both back controls to the main menu. The field m_characterMessage holds the current
 * message, which SetZoneMessage creates and the leave and click handlers destroy. The static
 * methods set part flags, optionally show a sliding notification panel, and read or rewrite the
 * found flags and the main index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


#pragma warning disable 0649

public class AchievementsScreen : Screen
{
    [SerializeField]
    GameObject m_achievementRoot;

    [SerializeField]
    Sprite[] m_layersAcievements;

    [SerializeField]
    Sprite[] m_layerAchievemrntsShadow;

    [SerializeField]
    ActiveZone[] m_zonesAchievements;

    [SerializeField]
    ActiveZone m_zoneBack;

    [SerializeField]
    Button m_returnButton;

    /// <summary>
    /// Holds only the most recently created message; SetZoneMessage overwrites it, and OnZoneLeave
    /// and OnZoneClick destroy the object it refers to.
    /// </summary>
    TextMesh m_characterMessage;

    /// <summary>
    /// Indices of parts that are found but not yet placed, filled once by AchievementsLogic.
    /// </summary>
    List<int> m_findParts = new List<int>();

    public AchievementsScreen() { }
    /// <summary>
    /// Stays 0 unless a stored main index exists when AchievementsLogic runs.
    /// </summary>
    int m_mainIndex = 0;

    public override void Awake()
    {
        base.Awake();
    }

    public override void Start()
    {
        base.Start();

        // Outside the collectors edition the ninth shadow and zone (index 8) are hidden, so both
        // arrays need at least nine elements.
        if(!App.COLLECTORS_EDITION)
        {
            m_layerAchievemrntsShadow[8].Hide();
            m_zonesAchievements[8].Hide();
        }

        m_zoneBack.cursor = Cursor.Type.MoveDown;
        m_zoneBack.onMouseClick += (MouseResponder click) =>
        {
            App.LoadLevel("main_menu");
        };

        // Moves the return button left by UI.leftSide and keeps its y.
        m_returnButton.pos = new Vector2(m_returnButton.pos.x - UI.leftSide, m_returnButton.pos.y);
        m_returnButton.onMouseClick += (MouseResponder click) =>
        {
            App.LoadLevel("main_menu");
        };

        AchievementsLogic();
    }

    void AchievementsLogic()
    {
        for (int i = 0; i < m_layersAcievements.Length; ++i)
        {
            // For example, if part 3 has its found flag but not its right-position flag, index 3
            // is recorded and its shadow hidden; once it is placed, the shadow stays visible.
            if ((!GameState.Has("part_in_right_pos_" + i)) && (GameState.Has("find_achievements_part_" + i)))
            {
                m_findParts.Add(i);

                m_layerAchievemrntsShadow[i].Hide();
            }
        }

        for (int i = 0; i < m_zonesAchievements.Length; ++i)
        {
            // Plain assignment replaces any handler the zone already had rather than adding to it.
            m_zonesAchievements[i].onMouseEnter = OnZoneEnter;

            m_zonesAchievements[i].onMouseLeave = OnZoneLeave;
        }

        if (GameState.Has("achievements_main_index"))
        {
            // The index is read as a float and truncated to int, matching ResaveStates, which
            // stores it as a float.
            m_mainIndex = (int)(float)GameState.Get("achievements_main_index");
        }
    }

    void SetZoneMessage(MouseResponder m, Transform parent, Vector3 pos)
    {
        var s = new GameObject("message");
        s.transform.parent = parent;
        s.transform.localPosition = pos;
        m_characterMessage = s.AddComponent<TextMesh>();

        // The zone name must have a number after its first underscore, otherwise Parse or the
        // array index throws. That number is one-based while the state and string keys are
        // zero-based, so a zone named "zone_4" reads the keys ending in 3.
        int index = int.Parse(m.name.Split(new char[] { '_' })[1]);

        if (GameState.Has("find_achievements_part_" + (index - 1)))
        {
            m_characterMessage.text = Localization.GetString("unlocked_" + (index - 1), "achievements");
        }
        else
        {
            m_characterMessage.text = Localization.GetString("zone_" + (index - 1), "achievements");
        }

        m_characterMessage.font = (Font)Resources.Load("gui/font/nrkis");
        // Zones left of x 550 anchor the text at its upper left so it grows rightward; the others
        // anchor upper right so it grows leftward.
        if(m.transform.localPosition.x < 550)
        {
            m_characterMessage.anchor = TextAnchor.UpperLeft;
            m_characterMessage.alignment = TextAlignment.Left;
        }
        else
        {
            m_characterMessage.anchor = TextAnchor.UpperRight;
            m_characterMessage.alignment = TextAlignment.Right;
        }
        // Phones get larger characters and a wider wrap width of 450 instead of 300.
        m_characterMessage.characterSize = App.isPhone ? 11 : 7;
        m_characterMessage.lineSpacing = 0.8f;
        var r = s.GetComponent<MeshRenderer>();
        r.castShadows = true;
        r.receiveShadows = true;
        r.material = m_characterMessage.font.material;
        r.material.color = new Color32(118, 248, 255, 255);
        m_characterMessage.AlignWords(App.isPhone?450:300);
    }

    void OnZoneEnter(MouseResponder m)
    {
        // The message is parented to the current cursor sprite so it moves with the cursor.
        Sprite curCursor = App.cursors[App.currentCursor.Value].GetComponent<Sprite>();
        SetZoneMessage(m, curCursor.transform, new Vector3(0, 0, 1));
        
        // For zones left of x 680 the message is pushed right by the cursor width. Zones between
        // 550 and 680 are right-anchored yet still shifted.
        if(m.transform.localPosition.x < 680)
        {
            m_characterMessage.transform.localPosition += new Vector3(curCursor.width, 0f, 0f);
        }
    }

    /// <summary>
    /// Assumes OnZoneEnter created a message for this hover, since m_characterMessage is
    /// dereferenced without a check.
    /// </summary>
    void OnZoneLeave(MouseResponder m)
    {
        Destroy(m_characterMessage.gameObject);
    }

    /// <summary>
    /// Replaces any shown message with one placed on the zone itself at z -100. After 2 seconds it
    /// fades out and is destroyed 0.25 seconds later.
    /// </summary>
    void OnZoneClick(MouseResponder m)
    {
        if(m_characterMessage != null)
        {
            Destroy(m_characterMessage.gameObject);
        }

        SetZoneMessage(m, m.transform, new Vector3(0, 0, -100f));
        var ge = m_characterMessage.gameObject.AddComponent<GameElement>();
        ge.AddTimer(2, (Timer t) =>
        {
            ge.FadeOut();
            Destroy(m_characterMessage.gameObject, 0.25f);
        });
    }

    /// <summary>
    /// Acts only the first time a part number is found: it sets the flag and builds a notification
    /// panel parked at y 1146. After `wait` seconds the panel slides to y 989 in 0.25 s, stays for
    /// 4 s, slides back and is destroyed. A z of -8500 puts the whole panel group far forward.
    /// </summary>
    public static void FindNewAchievementPart(int number, float wait)
    {
        if (!GameState.Has("find_achievements_part_" + number))
        {
            GameState.Set("find_achievements_part_" + number, true);

            var achievementsPanel = new GameObject("achievements_panel");
            achievementsPanel.transform.position = new Vector3(0, 0, -8500);

            var panel = Sprite.Create("panel", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("gui/achievements/new_part_panel"), new Vector2(957, 187));
            panel.HotSpotToCenter();
            panel.transform.parent = achievementsPanel.transform;
            panel.transform.position = new Vector3(960, 1146, 0);

            var achievement = Sprite.Create("achievement", Shader.Find("evnodor/Sprites/Normal"), WebPTexturesCache.GetTextureEx("gui/achievements/achievement_" + number), new Vector2(130, 130));
            achievement.transform.parent = panel.transform;
            achievement.HotSpotToCenter();
            achievement.transform.localPosition = new Vector3(-385, 21, -1);
            achievement.ignoreMouse = true;

            var titleMesh = new GameObject("title");
            titleMesh.transform.parent = panel.transform;
            titleMesh.transform.localPosition = new Vector3(20, 61, -2);
            TextMesh titleTM = titleMesh.AddComponent<TextMesh>();
            titleTM.text = Localization.GetString("new_achievement", "achievements");
            print(titleTM.text);
            titleTM.font = (Font)Resources.Load("gui/font/psicopatologia");
            titleTM.anchor = TextAnchor.MiddleCenter;
            titleTM.alignment = TextAlignment.Center;
            titleTM.characterSize = 10;
            MeshRenderer titleMRenderer = titleMesh.GetComponent<MeshRenderer>();
            titleMRenderer.castShadows = true;
            titleMRenderer.receiveShadows = true;
            titleMRenderer.material = titleTM.font.material;
            titleMRenderer.material.color = new Color32(241, 255, 0, 255);
            titleTM.AlignWords(700, 100);

            var textMesh = new GameObject("text");
            textMesh.transform.parent = panel.transform;
            textMesh.transform.localPosition = new Vector3(20, -6, -7);
            TextMesh textTM = textMesh.AddComponent<TextMesh>();
            textTM.text = Localization.GetString("name_" + number, "achievements");
            textTM.font = (Font)Resources.Load("gui/font/psicopatologia");
            textTM.anchor = TextAnchor.MiddleCenter;
            textTM.alignment = TextAlignment.Center;
            textTM.characterSize = 10;
            textTM.lineSpacing = 0.8f;
            MeshRenderer textMRenderer = textMesh.GetComponent<MeshRenderer>();
            textMRenderer.castShadows = true;
            textMRenderer.receiveShadows = true;
            textMRenderer.material = textTM.font.material;
            textMRenderer.material.color = new Color32(255, 255, 255, 255);
            textTM.AlignWords(700, 200);

            // A full-screen zone that starts hidden and is shown once the slide-in starts, so a
            // click during display sends the panel out early.
            var zoneBlockerMesh = new GameObject("zone_blocker");
            zoneBlockerMesh.transform.parent = achievementsPanel.transform;
            zoneBlockerMesh.transform.localPosition = new Vector3(512, 384, -100);
            var zoneBlocker = zoneBlockerMesh.AddComponent<ActiveZone>();
            zoneBlockerMesh.AddComponent<BoxCollider>().size = new Vector3(1440, 768);
            zoneBlocker.Hide();

            // A full-screen zone active during the initial wait; a click on it skips the rest of
            // the wait.
            var zoneClickMesh = new GameObject("zone_click");
            zoneClickMesh.transform.parent = achievementsPanel.transform;
            zoneClickMesh.transform.localPosition = new Vector3(512, 384, -100);
            var zoneClick = zoneClickMesh.AddComponent<ActiveZone>();
            zoneClickMesh.AddComponent<BoxCollider>().size = new Vector3(1440, 768);

            // Only the panel is scaled, so its icon and texts scale with it while the click zones
            // keep their size.
            if(App.isPhone)
            {
                panel.transform.localScale = new Vector3(1.3f, 1.3f, 1);
            }

            var slidein = Actions.Spawn.Create(Actions.LocalMoveTo.Create(0.25f, new Vector3(960, App.isPhone ? 989 : 989, 0)), Actions.CallFunc.Create(()=>
            {
                IngamePanel.HideTip();

                AudioSystem.PlaySound("common/find_achievement", false);
            }));
            var slideout = Actions.LocalMoveTo.Create(0.25f, new Vector3(960, App.isPhone ? 1146 : 1146, 0));
            var destroy = Actions.CallFunc.Create(()=>
            {
                Destroy(achievementsPanel);
            });

            // The normal path: wait, swap the click zone for the blocker, slide in, hold, slide
            // out, destroy.
            var seq = Actions.Sequence.Create(Actions.Nop.Create(wait),
                                              Actions.CallFunc.Create(()=>
                                              {
                                                zoneClick.Hide();
                                                zoneBlocker.Show();
                                              }),
                                              slidein,
                                              Actions.Nop.Create(4),
                                              slideout,
                                              destroy);

            var clickseq = Actions.Sequence.Create(slidein,
                                              Actions.Nop.Create(4),
                                              slideout,
                                              destroy);

            var blockerseq = Actions.Sequence.Create(slideout, destroy);

            panel.RunAction(seq);

            // Clicking during the wait stops seq and starts clickseq, which slides in at once, so
            // only one sequence moves the panel.
            zoneClick.onMouseClick = (a) =>
            {
                zoneClick.Hide();
                zoneBlocker.Show();
                panel.GetComponent<Actions.ActionManager>().RemoveAction(seq);
				
                panel.RunAction(clickseq);
            };

            // Stops whichever sequence may be running, then slides the panel out and destroys it.
            zoneBlocker.onMouseClick = (a) =>
            {
                zoneBlocker.Hide();
                panel.GetComponent<Actions.ActionManager>().RemoveAction(seq);
                panel.GetComponent<Actions.ActionManager>().RemoveAction(clickseq);

                panel.RunAction(blockerseq);
            };
        }
    }

    /// <summary>
    /// Sets the found flag without showing any panel, and only if it was not already set.
    /// </summary>
    public static void FindNewAchievementPart(int number)
    {
        if (!GameState.Has("find_achievements_part_" + number))
        {
            GameState.Set("find_achievements_part_" + number, true);
            Debug.Log("find_achievements_part_" + number);
        }
    }

    /// <summary>
    /// Scans part numbers 0 to 13 inclusive and returns the state keys of those already found, for
    /// later use with ResaveStates.
    /// </summary>
    public static List<string> GetStateNames()
    {
        List<string> stateNames = new List<string>();
        for (int i = 0; i <= 13; ++i)
        {
            if (GameState.Has("find_achievements_part_" + i))
            {
                stateNames.Add("find_achievements_part_" + i);
            }
        }
        return stateNames;
    }

    public static int GetMainIndex()
    {
        // Returns -1 when no main index has been stored.
        return (int)(float)GameState.Get("achievements_main_index", -1f);
    }

    /// <summary>
    /// Sets each listed key to true. The main index is written only when it is 0 or more, so the -1
    /// from GetMainIndex leaves the stored value untouched.
    /// </summary>
    public static void ResaveStates(int mainIndex, List<string> stateNames)
    {
        foreach (var s in stateNames)
        {
            GameState.Set(s, true);
        }
        if (mainIndex >= 0)
        {
            GameState.Set("achievements_main_index", (float)mainIndex);
        }
    }
}
