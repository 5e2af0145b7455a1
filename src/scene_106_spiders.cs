/*
 * Runs the spider-lair mirror puzzle. Four sets of mirror sprites each show one frame, and each
 * set's frame is stored in GameState under "106_zome_main_count_" plus the set number. Clicking a
 * hidden zone advances a set. ValidateLayers runs on Start and after every zoom closes; it reads
 * the progress made in the zoom scenes and decides which mirrors and click zones appear. Every
 * mirror redraw calls CheckWin, which aims and plays the chain of light beams. Frames 2, 0, 2, 2
 * for sets 1, 3, 2, 4 reach OnComplete and Win, and OnSkip jumps to that same end state.
 */
using System;
using UnityEngine;

public class scene_106_spiders : MinigameScene
{
    // Секреты
    [SerializeField]
    private ActiveZone m_zoneZoomSpiderhole;

    [SerializeField]
    private ActiveZone m_zoneZoomCocon1;

    [SerializeField]
    private ActiveZone m_zoneZoomCocon2;

    [SerializeField]
    private ActiveZone m_zoneZoomCocon3;

    [SerializeField]
    private ActiveZone m_zoneZoomCocon4;

    // Скрытые + 4\(4) кликабельные зоны для быстрого перескакивания на кадр в секвенсе
    [SerializeField]
    private ActiveZone[] m_zoneClickMirrors;

    [SerializeField]
    private ActiveZone m_portalBack;

    // Спрайты
    [SerializeField]
    private Sprite m_layerSpiderIdle;

    [SerializeField]
    private Sprite m_layerSpidreClick;

    [SerializeField]
    private Sprite[] m_mirrors_1;

    [SerializeField]
    private Sprite[] m_mirrors_2;

    [SerializeField]
    private Sprite[] m_mirrors_3;

    [SerializeField]
    private Sprite[] m_mirrors_4;

    [SerializeField]
    private Sprite m_mirrorRight112;

    [SerializeField]
    private Sprite m_mirrorRight116;

    [SerializeField]
    private Sprite m_mirrorTop18;

    [SerializeField]
    private Sprite m_full_web;

    [SerializeField]
    private Sprite m_fired_web;

    [SerializeField]
    private GameContainer m_layerCocon1;
    [SerializeField]
    private GameContainer m_layerCocon2;

    // Конечные секвенсы
    [SerializeField]
    private CompositionSequence[] m_animationBeams;

    /// <summary>
    /// Frame index last read or advanced by ShowHideMirror. CheckWin reads GameState into its own
    /// local of the same name instead of using this field.
    /// </summary>
    private int count;

    /// <summary>
    /// Leaving the puzzle goes to "105_entrance_green" rather than back to the parent location.
    /// Only m_mirrors_1 stays visible after this method. The other sets and the click zones stay
    /// hidden until ValidateLayers finds the matching progress.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        this.m_needReturnToParentLocationOnComplete = false;
        this.m_returnLocationID = "105_entrance_green";

        CreateZoomLink(this.m_zoneZoomSpiderhole, "106_zoom_spiderhole");
        CreateZoomLink(this.m_zoneZoomCocon1, "106_zoom_cocon_1");
        CreateZoomLink(this.m_zoneZoomCocon2, "106_zoom_cocon_2");
        CreateZoomLink(this.m_zoneZoomCocon3, "106_zoom_cocon_3");
        CreateZoomLink(this.m_zoneZoomCocon4, "106_zoom_cocon_4");

        this.m_layerSpidreClick.Hide();
        this.m_zoneZoomCocon4.Hide();

        this.m_layerCocon1.Hide();
        this.m_layerCocon2.Hide();

        for (int i = 0; i < m_mirrors_2.Length; i++)
        {
            this.m_mirrors_2[i].Hide();
        }

        for (int i = 0; i < m_mirrors_3.Length; i++)
        {
            this.m_mirrors_3[i].Hide();
        }

        for (int i = 0; i < m_mirrors_4.Length; i++)
        {
            this.m_mirrors_4[i].Hide();
        }

        this.m_zoneZoomCocon4.Hide();

        // The click zones get the animated hand cursor now, but they stay hidden until every
        // mirror is placed and both tools are held.
        for (int i = 0; i < this.m_zoneClickMirrors.Length; i++)
        {
            this.m_zoneClickMirrors[i].cursor = Cursor.Type.HandAnimated;
            this.m_zoneClickMirrors[i].Hide();
        }
    }

    public override void Start()
    {
        base.Start();
        // The puzzle is not playable, and the inventory panel stays up, until ValidateLayers sees
        // all the prerequisites.
        this.readyToPlay = false;

        GenericPanel<MinigamePanel>.Hide();
        GenericPanel<InventoryPanel>.Show();

        this.m_fired_web.Hide();

        // Clicking the idle spider swaps in the click sprite for one run of its animation, then
        // restores the idle sprite.
        this.m_layerSpiderIdle.onMouseClick += (MouseResponder click) =>
        {
            this.m_layerSpiderIdle.Hide();
            this.m_layerSpidreClick.Show();

            this.m_layerSpidreClick.PlayAnimation().onFinish = () =>
            {
                this.m_layerSpidreClick.Hide();
                this.m_layerSpiderIdle.Show();
            };
        };

        // Zone index and mirror set number are offset by one: zone 0 drives set 1 with id 1, and
        // zone 3 drives set 4 with id 4.
        this.m_zoneClickMirrors[0].onMouseClick += (MouseResponder click) =>
        {
            this.ShowHideMirror(true, m_mirrors_1, 1);
        };

        this.m_zoneClickMirrors[1].onMouseClick += (MouseResponder click) =>
        {
            this.ShowHideMirror(true, m_mirrors_2, 2);
        };

        this.m_zoneClickMirrors[2].onMouseClick += (MouseResponder click) =>
        {
            this.ShowHideMirror(true, m_mirrors_3, 3);
        };

        this.m_zoneClickMirrors[3].onMouseClick += (MouseResponder click) =>
        {
            this.ShowHideMirror(true, m_mirrors_4, 4);
        };

        this.ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);

        this.ValidateLayers();
    }

    /// <summary>
    /// With flag true, this plays the click sound and advances the stored frame cyclically before
    /// showing it. With flag false, it only redraws the stored frame. For a set of three sprites
    /// the frame goes 0, 1, 2, 0, and a missing key reads as 0. Every call ends in CheckWin until
    /// the win key exists.
    /// </summary>
    private void ShowHideMirror(bool flag, Sprite[] mirrors, int id)
    {
        // GameState holds the frame as a float, so it is cast back to int here.
        count = (int)(float)GameState.Get("106_zome_main_count_" + id, 0f);

        if (flag)
        {
            PlaySound(m_sounds["click_mirror"], false);

            if (count == mirrors.Length - 1)
                count = 0;
            else
                count++;

            GameState.Set(
                "106_zome_main_count_" + id,
                (float)count
            );
        }

        // Only the sprite at the stored index is shown; a stored index outside the array hides the
        // whole set.
        for (int i = 0; i < mirrors.Length; i++)
        {
            if (i == count)
                mirrors[i].Show();
            else
                mirrors[i].Hide();
        }

        if (!GameState.Has("106_scena_main_win"))
            CheckWin();
    }

    /// <summary>
    /// Rebuilds the scene from GameState, and the order of the blocks matters because later blocks
    /// override earlier ones. For example, Win hides the click zones and the minigame panel that
    /// the readiness block just showed. Likewise, the "106_drema_free" block hides the cocoon layer
    /// that Win just showed.
    /// </summary>
    private void ValidateLayers()
    {
        // Redrawing set 1 first also runs CheckWin, so the beams match the stored frames on every
        // refresh.
        ShowHideMirror(false, m_mirrors_1, 1);

        // Once the mirror is placed in the first cocoon zoom, this shows frame 2 of set 3 and
        // seeds that set's stored frame with 2, so the shown sprite and the state agree.
        if (GameState.Has("106_apply_mirror_1"))
        {
            this.m_mirrors_3[2].Show();
            this.m_mirrorRight116.Hide();

            GameState.SetIfNot("106_zome_main_count_" + 3, 2f);
        }

        if (GameState.Has("106_apply_mirror_2"))
        {
            this.m_mirrors_2[0].Show();
            this.m_mirrorRight112.Hide();
        }

        // A set is redrawn from its stored frame only once its mirror is placed and its cocoon's
        // tool has been picked up.
        if (GameState.Has("106_apply_mirror_1") && Tools.Have("106_fridge_handle"))
        {
            this.ShowHideMirror(false, m_mirrors_3, 3);
        }

        if (GameState.Has("106_apply_mirror_2") && Tools.Have("106_stone"))
        {
            this.ShowHideMirror(false, m_mirrors_2, 2);
        }

        if (GameState.Has("106_apply_mirror_3"))
        {
            this.m_mirrorTop18.Hide();
            this.ShowHideMirror(false, m_mirrors_4, 4);
        }

        // When all three mirrors are placed and both tools are held, every click zone appears and
        // the minigame becomes playable.
        if
        (
            GameState.Has("106_apply_mirror_1") && Tools.Have("106_fridge_handle") &&
            GameState.Has("106_apply_mirror_2") && Tools.Have("106_stone") &&
            GameState.Has("106_apply_mirror_3")
        )
        {
            this.m_zoneClickMirrors[0].Show();
            this.m_zoneClickMirrors[3].Show();
            this.m_zoneClickMirrors[1].Show();
            this.m_zoneClickMirrors[2].Show();

            this.readyToPlay = true;

            GenericPanel<MinigamePanel>.Show();
            GenericPanel<InventoryPanel>.Hide();
        }

        // After a win, the last beam is restored to its final pose. SetParams ignores the z of the
        // given position, so -110 here leaves the beam's depth unchanged.
        if (GameState.Has("106_scena_main_win"))
        {
            this.Win();
            SetParams(this.m_animationBeams[3], new Vector3(684, 949, -110), 240, 1.95f);
        }

        // Once "106_drema_free" is set, the first cocoon layer gives way to the second. The
        // cutscene plays only on the call that first sets "016_zona_main_first_play_muvie".
        if (GameState.Has("106_drema_free"))
        {
            this.m_layerCocon1.Hide();
            this.m_layerCocon2.Show();

            if (GameState.SetIfNot("016_zona_main_first_play_muvie"))
            {
                Movie movie = this.PlayMovie("106_cutscene_drema_free", 11, () => { PlaySound(m_sounds["105_cutscene_drema_free"], false); });
                movie.onFinish += () => { StopSound(m_sounds["105_cutscene_drema_free"]); };
            }

            // Holding "105_torch" hides the fourth cocoon zoom that Win showed.
            if (Tools.Have("105_torch"))
    		    this.m_zoneZoomCocon4.Hide();
        }

        if (GameState.Has("106_burning_torch_applyed"))
        {
            this.m_full_web.Hide();
            this.m_fired_web.Show();
        }
    }

    /// <summary>
    /// Walks the beam chain in the order set 1, set 3, set 2, set 4. Each beam is aimed from one
    /// set's frame, and only a correct frame lights the next beam; every beam past the break is
    /// stopped and hidden. Example: frames 2, 0, 2, 1 play beams 1 to 3, then stop and hide beam 3,
    /// so OnComplete is not reached.
    /// </summary>
    private void CheckWin()
    {
        int count = (int)(float)GameState.Get("106_zome_main_count_" + 1, 0f);

        // 1
        if (count == 2)
        {
            this.m_animationBeams[1].ShowAndPlay();
            SetParams(this.m_animationBeams[0], new Vector3(369, 460, -300), 275.51f, 0);

            // 2
            count = (int)(float)GameState.Get("106_zome_main_count_" + 3, -1f);
            // Set 3 is read with a default of -1, so an unset frame matches none of the cases
            // below. In that case beam 1 keeps its last pose, but later beams are still hidden.
            if (count == 0)
            {
                this.m_animationBeams[2].ShowAndPlay();
                SetParams(this.m_animationBeams[1], new Vector3(1623, 583, -300), 111, 1.05f);

                // 3
                count = (int)(float)GameState.Get("106_zome_main_count_" + 2, 0f);
                if (count == 2)
                {
                    this.m_animationBeams[3].ShowAndPlay();
                    SetParams(this.m_animationBeams[2], new Vector3(1178, 403, -300), 42f, 1.611f);

                    // 4
                    count = (int)(float)GameState.Get("106_zome_main_count_" + 4, 0f);
                    // Frame 2 of set 4 completes the chain: the last beam takes its final pose,
                    // and OnComplete runs, which calls Win.
                    if (count == 2)
                    {
                        SetParams(this.m_animationBeams[3], new Vector3(684, 949, -300), 240, 1.95f);
                        this.m_animationBeams[3].ShowAndPlay();

                        this.OnComplete();
                    }
                    else if (count == 0)
                    {
                        SetParams(this.m_animationBeams[3], new Vector3(688, 943, -300), 203, 0);
                    }
                    else if (count == 1)
                    {
                        this.m_animationBeams[3].StopAndHide();
                    }
                }
                else
                {
                    // Set 2 is wrong, so beam 2 is aimed according to its frame and every beam
                    // from index 3 on is hidden.
                    if (count == 0)
                    {
                        SetParams(this.m_animationBeams[2], new Vector3(1178, 405, -300), 89, 2.6f);
                    }
                    else if (count == 1)
                    {
                        SetParams(this.m_animationBeams[2], new Vector3(1176, 409, -300), 47, 2.3f);
                    }

                    for (int i = 3; i < this.m_animationBeams.Length; i++)
                    {
                        this.m_animationBeams[i].StopAndHide();
                    }
                }
            }
            else
            {
                if (count == 1)
                {
                    SetParams(this.m_animationBeams[1], new Vector3(1611, 589, -300), 50f, 1.8f);
                }
                else if (count == 2)
                {
                    SetParams(this.m_animationBeams[1], new Vector3(1623, 583, -300), 16f, 1.5f);
                }

                for (int i = 2; i < this.m_animationBeams.Length; i++)
                {
                    this.m_animationBeams[i].StopAndHide();
                }
            }
        }
        else
        {
            // Set 1 is wrong, so beam 0 is only re-aimed and all later beams are hidden.
            if (count == 0)
            {
                SetParams(this.m_animationBeams[0], new Vector3(356, 481, -300), 345, 0);
            }
            else if (count == 1)
            {
                SetParams(this.m_animationBeams[0], new Vector3(370, 473, -300), 312, 0f);
            }

            for (int i = 1; i < this.m_animationBeams.Length; i++)
            {
                this.m_animationBeams[i].StopAndHide();
            }
        }
    }

    /// <summary>
    /// Plays the spider-out cutscene only on the call that first sets the win key. On every call it
    /// then restores the solved look: click zones and spider hidden, the fourth cocoon zoom and
    /// first cocoon layer shown, and the inventory panel back. It shows the solved frames without
    /// hiding the other sprites of each set.
    /// </summary>
    private void Win()
    {
        if (GameState.SetIfNot("106_scena_main_win"))
        {
            Movie movie_1 = PlayMovie("106_cutscene_spider_out", 4, () => { PlaySound(m_sounds["106_cutscene_spider_out"], false); });
            movie_1.onFinish += () => StopSound(m_sounds["106_cutscene_spider_out"]);
        }

        for (int i = 0; i < this.m_zoneClickMirrors.Length; i++)
        {
            this.m_zoneClickMirrors[i].Hide();
        }

        this.m_layerSpiderIdle.StopAnimation();
        this.m_layerSpiderIdle.Hide();

        this.m_zoneZoomCocon4.Show();
        this.m_layerCocon1.Show();

        this.m_mirrors_1[2].Show();
        this.m_mirrors_2[2].Show();
        this.m_mirrors_3[0].Show();
        this.m_mirrors_4[2].Show();

        GenericPanel<MinigamePanel>.Hide();
        GenericPanel<InventoryPanel>.Show();
    }

    /// <summary>
    /// Moves a beam in x and y while keeping its current z, then rotates it. A nonzero scale
    /// stretches only the y axis; the default of 0 leaves scale alone, as with beam 0.
    /// </summary>
    private void SetParams(CompositionSequence anim, Vector3 pos, float rotationZ, float scale = 0)
    {
        anim.transform.localPosition = new Vector3(pos.x, pos.y, anim.transform.localPosition.z);
        anim.Rotate(rotationZ, 0);

        if (scale != 0)
            anim.transform.localScale = new Vector3(1, scale, 1);
    }

    /// <summary>
    /// Win runs first and sets the win key, so the ShowHideMirror redraws below skip CheckWin. The
    /// beams are therefore aimed and played here directly, with the same values CheckWin uses for
    /// the solved chain.
    /// </summary>
    public override void OnSkip()
    {
        base.OnSkip();
        Win();

        // Stores the solved frames so later visits redraw the solved puzzle.
        GameState.Set("106_zome_main_count_" + 1, 2f);
        GameState.Set("106_zome_main_count_" + 3, 0f);
        GameState.Set("106_zome_main_count_" + 2, 2f);
        GameState.Set("106_zome_main_count_" + 4, 2f);

        this.ShowHideMirror(false, m_mirrors_1, 1);
        this.ShowHideMirror(false, m_mirrors_2, 2);
        this.ShowHideMirror(false, m_mirrors_3, 3);
        this.ShowHideMirror(false, m_mirrors_4, 4);

        SetParams(this.m_animationBeams[0], new Vector3(369, 460, -110), 275.51f);
        SetParams(this.m_animationBeams[1], new Vector3(1623, 583, -110), 111f, 1.05f);
        SetParams(this.m_animationBeams[2], new Vector3(1178, 403, -110), 42f, 1.611f);
        SetParams(this.m_animationBeams[3], new Vector3(684, 949, -110), 240f, 1.95f);

        this.m_animationBeams[1].ShowAndPlay();
        this.m_animationBeams[2].ShowAndPlay();
        this.m_animationBeams[3].ShowAndPlay();
    }

    public override void OnComplete()
    {
        base.OnComplete();
        Win();
    }
}
