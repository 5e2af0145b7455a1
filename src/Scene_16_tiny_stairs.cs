/*
 * Runs a walkable scene whose zones, layers and one-off cutscenes follow from GameState flags, set
 * both here and in the zoom scenes it links to. Awake hides almost everything. Start registers
 * portals, zoom links, a hidden-object shelf, a cat that blocks the way until the mechanic mouse
 * tool is applied, a clock part, a lamp and the Tim dialogue zone, then calls ValidateLayers.
 * ValidateLayers runs again whenever a zoom closes and re-applies the flags in a fixed order, so
 * later checks override earlier ones and flags set inside a zoom take effect on return.
 * AddFramesLogic makes three frame zones react to mouse movement, with the second frame's tilt
 * kept in a flag.
 */
using UnityEngine;

public class Scene_16_tiny_stairs : QuestScene
{
    // Порталы
    [SerializeField] private ActiveZone m_portal_back;
    [SerializeField] private ActiveZone m_portal_17TinyAttic;
    [SerializeField] private ActiveZone m_zoneZoomCar;
    [SerializeField] private ActiveZone m_zoneZoomTable;
    [SerializeField] private ActiveZone m_zoneZoomWall;
    [SerializeField] private ActiveZone m_zoneHO;
    [SerializeField] private ActiveZone m_zoneFindChip;
    [SerializeField] private ActiveZone m_zoneTryPassCat;
    [SerializeField] private ActiveZone m_zoneScareCat;
    [SerializeField] private ActiveZone m_zoneFrame1;
    [SerializeField] private ActiveZone m_zoneFrame2;
    [SerializeField] private ActiveZone m_zoneFrame3;
    [SerializeField] private ActiveZone m_zoneFindLamp;
    [SerializeField] private ActiveZone m_zoneTimDialogueFirst;
    [SerializeField] private ActiveZone m_zoneTimTip;

    [SerializeField] private CompositionSequence m_animCatIdle;
    [SerializeField] private CompositionSequence m_animCatAngry;
    [SerializeField] private CompositionSequence m_animFrame1;
    [SerializeField] private CompositionSequence m_animFrame2;
    [SerializeField] private CompositionSequence m_animFrame3;
    [SerializeField] private CompositionSequence m_animOpenShelf;
    [SerializeField] private CompositionSequence m_animFrame2Hotspot; // Для подсказочного блика
    [SerializeField] private CompositionSequence m_animFrame3Hotspot; // Для подсказочного блика
    [SerializeField] private CompositionElement m_animSteam;
    [SerializeField] private CompositionElement m_layerCar;
    [SerializeField] private CompositionElement m_layerCarStairsUp;
    [SerializeField] private CompositionElement m_layerLora;
    [SerializeField] private CompositionElement m_layerTim;
    [SerializeField] private Sprite m_layerOpenedPanel;
    [SerializeField] private Sprite m_layerEmptyBallon;
    [SerializeField] private Sprite m_layerLamp;
    [SerializeField] private Sprite m_layerPuzzlePart;
    [SerializeField] private Sprite m_layerTape;
    [SerializeField] private Sprite m_layerChipCat;
    [SerializeField] private Sprite m_layerChipCatShadow;

    [SerializeField] private CompositionElement m_beholder2hide;
    [SerializeField] private CompositionElement m_beholder2come;
    [SerializeField] private CompositionElement m_beholder2idle;
    [SerializeField] private CompositionElement m_beholder3hide;
    [SerializeField] private CompositionElement m_beholder3come;
    [SerializeField] private CompositionElement m_beholder3idle;
    [SerializeField] private ActiveZone m_zoneBeholder2hide;
    [SerializeField] private ActiveZone m_zoneBeholder2idle;
    [SerializeField] private ActiveZone m_zoneBeholder3hide;
    [SerializeField] private ActiveZone m_zoneBeholder3idle;

    public override void Awake()
    {
        base.Awake();

        // The cursor is set here, before the zone is hidden; ValidateLayers or the dialogue
        // callback show it later.
        m_zoneTryPassCat.cursor = Cursor.Type.MoveUp;
        m_zoneTryPassCat.Hide();
        m_zoneZoomCar.Hide();
        m_zoneScareCat.Hide();
        m_zoneFindChip.Hide();
        m_zoneFindLamp.Hide();
        m_zoneTimDialogueFirst.Hide();
        m_zoneTimTip.Hide();

        m_layerChipCat.Hide();
        m_layerChipCatShadow.Hide();

        m_animCatIdle.StopAndHide();
        m_animCatAngry.StopAndHide();
        m_animFrame1.Stop();
        m_animFrame3.Stop();
        m_animFrame2Hotspot.Stop();
        m_animFrame3Hotspot.Stop();
        m_animOpenShelf.Stop();

        // The second frame's tilt persists: when the flag is set, the animation is rewound to its
        // end so the frame appears already tilted.
        if (!GameState.Has("16_tiny_stairs_frame_tilted"))
        {
            m_animFrame2.Stop();
        }
        else
        {
            m_animFrame2.Rewind(true);
        }

        m_animSteam.paused = true;
        m_animSteam.Hide();

        m_layerLora.Hide();
        m_layerTim.Hide();
        m_layerTape.Hide();
        m_layerCar.Hide();
        m_layerCarStairsUp.Hide();
        m_layerOpenedPanel.Hide();
        m_layerLamp.Hide();

        ShowTipOnClick(m_zoneScareCat, "16_tiny_stairs_cat_click");
    }

    public override void Start()
    {
        base.Start();

        // Each eye pairs a hide zone and its hide/come sprites with an idle zone and sprite; the
        // CompositionElement fields are cast to Sprite for this call.
        Beholder.AddBeholderEye(this.name, 35, m_zoneBeholder2hide, (Sprite)m_beholder2hide, (Sprite)m_beholder2come, m_zoneBeholder2idle, (Sprite)m_beholder2idle);
        Beholder.AddBeholderEye(this.name, 36, m_zoneBeholder3hide, (Sprite)m_beholder3hide, (Sprite)m_beholder3come, m_zoneBeholder3idle, (Sprite)m_beholder3idle);
        Beholder.SetLevelBeholdersCount(this.name, 4);

        CreateLevelLink(m_portal_back, "15_tiny_room", Cursor.Type.MoveDown);
        CreateLevelLink(m_portal_17TinyAttic, "17_tiny_attic", Cursor.Type.MoveLeftUp);

        CreateZoomLink(m_zoneZoomCar, "16_zoom_car");
        CreateZoomLink(m_zoneZoomWall, "16_zoom_wall");
        CreateFSZoomLink(m_zoneZoomTable, "16_zoom_table", Cursor.Type.MoveUp);

        // Arriving here clears the hint flag that pointed the player to this scene.
        if (GameState.Has("15_globalhint_car_left_must_go_to_16"))
        {
            GameState.Remove("15_globalhint_car_left_must_go_to_16");
        }

        AddTriggerTask(m_zoneHO, task => {
            // On first completion the shelf opens and the hidden-object level loads when the
            // animation ends. When the task is already complete, the shelf is rewound to open and
            // the zone becomes a plain link to that level.
            if (!task.complete)
            {
                PlayAnimWithSound(m_animOpenShelf, m_sounds["open_shelf"], false).onFinish += (finish) => {
                    App.LoadLevel("16_tiny_stairs_ho");
                };
            }
            else
            {
                m_animOpenShelf.Rewind(true);
                CreateHOLink(m_zoneHO, "16_tiny_stairs_ho");
            }
        }, Cursor.Type.Zoom);

        m_zoneTryPassCat.onMouseClick += (a) =>
        {
            // The zone is hidden while the angry animation plays, so repeated clicks cannot
            // restart it; the finish handler restores the zone and the idle loop.
            m_zoneTryPassCat.Hide();
            m_animCatIdle.Hide();

            PlayAnimWithSound(m_animCatAngry, m_sounds["cat_angry"], false).onFinish += (finish) => {
                m_zoneTryPassCat.Show();
                m_animCatAngry.Hide();
                m_animCatIdle.ShowAndPlay();
            };
        };

        // Plays one of the two frame highlight animations at random, with the bounds 5.0 and 10.0
        // passed through.
        PlayRandomAnimation(5.0f, 10.0f, m_animFrame2Hotspot, m_animFrame3Hotspot);

        AddApplyToolTask("15_mechanic_mouse", m_zoneScareCat, (task) => {

            // Set before branching so that ValidateLayers and the dialogue callback stop showing
            // the cat zones from now on.
            GameState.Set("16_tiny_stairs_mouse_applied");

            if (!task.complete)
            {
                // The sound is started by the movie's callback and stopped explicitly when the
                // movie finishes; the scene changes are made only after that.
                Movie block = PlayMovie("16_cat_benny", 11, () => { PlaySound(m_sounds["16_cat_benny"], false); });
                block.onFinish += () => {
                    StopSound(m_sounds["16_cat_benny"]);

                    m_zoneScareCat.Hide();
                    m_zoneTryPassCat.Hide();
                    m_animCatIdle.StopAndHide();

                    m_zoneZoomTable.Show();
                    ShowTip("16_tiny_stairs_cat_turned", true);
                    m_layerChipCat.Show();
                    m_layerChipCatShadow.Show();
                    m_zoneFindChip.Show();
                };
            }
            else
            {
                m_zoneScareCat.Hide();
                m_zoneTryPassCat.Hide();
                m_animCatIdle.StopAndHide();

                m_zoneZoomTable.Show();
                m_layerChipCat.Show();
                m_layerChipCatShadow.Show();
                m_zoneFindChip.Show();
            }
        }, false);

        AddTriggerTask(m_zoneFindChip, task => {
            // Three cases: a fresh find animates the part into the panel. A completed task whose
            // part is missing from the panel does the same again. A completed task with the part
            // present just hides the zone and layers.
            if (!task.complete)
            {
                m_inputBlocker.Show();
                m_zoneFindChip.Hide();

                // The same number 8 is passed here and used to build the flag key
                // clock_parts_found_8 in the check below, so the two must stay equal.
                IngamePanel.instance.GetClockPart(m_layerChipCat, 8, delegate {
                    m_layerChipCat.Hide();
                    m_layerChipCatShadow.Hide();
                    m_inputBlocker.Hide();
                });
            }
            else if (!GameState.Has("clock_parts_found_" + 8)) //проверка, была-ли эта часть часов добавлена в панель
            {
                m_inputBlocker.Show();
                m_zoneFindChip.Hide();

                IngamePanel.instance.GetClockPart(m_layerChipCat, 8, delegate {
                    m_layerChipCat.Hide();
                    m_layerChipCatShadow.Hide();
                    m_inputBlocker.Hide();
                });
            }
            else
            {
                m_zoneFindChip.Hide();
                m_layerChipCat.Hide();
                m_layerChipCatShadow.Hide();
            }
        }, Cursor.Type.HandAnimated);

        AddFindToolTask("17_lamps#3", m_layerLamp.gameObject, m_zoneFindLamp, (task) => {
            if (!task.complete)
            {
                // Only a fresh find sets the lamp flag; ValidateLayers then keeps the lamp zone
                // and layer hidden.
                GameState.SetIfNot("16_tiny_stairs_lamp_finded", true);
            }
        });

        AddTriggerTask(m_zoneTimDialogueFirst, task => {
            // Replay is decided by the movie flag, not by task.complete. The flag is set only at
            // the very end, after the puzzle part has been added to the inventory, so an
            // interrupted sequence plays again.
            if (!GameState.Has("16_tiny_stairs_dialogue_movie_played"))
            {
                m_inputBlocker.Show();

                Movie block = PlayMovie("16_dialog_tim", 6, "16_dialog_tim_first.srt", () => { PlayVoice(m_sounds["dialog_tim"]); });

                block.onFinish += () => {
                    StopVoice(m_sounds["dialog_tim"]);
                    GenericPanel<InventoryPanel>.instance.PlayScrollingAnimation();

                    ToolFoundScreen.FlyToPanel(m_layerPuzzlePart, "16_box_puzzle_part", (ToolFoundScreen callback) => {
                        Tools.Add("16_box_puzzle_part");
                        InventoryPanel.Reload(true);
                        m_zoneTimDialogueFirst.Hide();
                        m_zoneZoomCar.Show();

                        // The cat zones come back only while the mouse has not been applied;
                        // otherwise they would reappear over a scared-off cat.
                        if (!GameState.Has("16_tiny_stairs_mouse_applied"))
                        {
                            m_zoneTryPassCat.Show();
                            m_zoneScareCat.Show();
                        }

                        m_inputBlocker.Hide();

                        GameState.Set("16_tiny_stairs_dialogue_movie_played");
                    });
                };
            }
            else
            {
                m_zoneTimDialogueFirst.Hide();
                m_zoneZoomCar.Show();

                if (!GameState.Has("16_tiny_stairs_mouse_applied"))
                {
                    m_zoneTryPassCat.Show();
                    m_zoneScareCat.Show();
                }
            }

        }, Cursor.Type.Zoom);


        AddFramesLogic();
        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    private void ValidateLayers()
    {
        // Checks run in order and later ones can undo earlier ones. For example, with car_left and
        // dialogue_movie_played both set, the dialogue zone is shown by the car_left block and
        // hidden again by the dialogue block.
        if (GameState.Has("16_tiny_stairs_dialogue_movie_played") && !GameState.Has("16_tiny_stairs_firetruck_ladder_up"))
        {
            m_zoneTimTip.Show();
        }

        // The two-line tip applies only once both the car has left and Lora is rescued; in every
        // other case the single car-click tip is attached.
        if (GameState.Has("15_tiny_room_car_left") && GameState.Has("16_zoom_table_lora_rescued"))
        {
            ShowTipOnClick(m_zoneTimTip, "16_tiny_stairs_tim_laura_click", "16_tiny_stairs_tim_laura_click1");
        }
        else
        {
            ShowTipOnClick(m_zoneTimTip, "16_zoom_car_tim_click");
        }

        if (GameState.Has("15_tiny_room_car_left"))
        {
            m_zoneTimDialogueFirst.Show();
            m_layerCar.Show();
            m_layerTape.Show();
            m_layerTim.Show();
        }

        if (GameState.Has("16_zoom_car_tape_found"))
        {
            m_layerTape.Hide();
        }

        if (GameState.Has("16_tiny_stairs_dialogue_movie_played"))
        {
            m_zoneTimDialogueFirst.Hide();
            m_zoneZoomCar.Show();
        }

        // When the car has left but the dialogue has not played, the next block hides these cat
        // zones again, so the dialogue must come first.
        if (GameState.Has("15_tiny_room_cat_ran_away") && !GameState.Has("16_tiny_stairs_mouse_applied"))
        {
            m_animCatIdle.ShowAndPlay();
            m_zoneTryPassCat.Show();
            m_zoneScareCat.Show();
            m_zoneZoomWall.Hide();
            m_zoneZoomTable.Hide();
        }

        if (GameState.Has("15_tiny_room_car_left") && !GameState.Has("16_tiny_stairs_dialogue_movie_played"))
        {
            m_zoneTryPassCat.Hide();
            m_zoneScareCat.Hide();
            m_zoneZoomWall.Hide();
            m_zoneZoomTable.Hide();
        }

        // After the mouse is applied, the table zoom is shown and the wall zoom stays hidden.
        if (GameState.Has("16_tiny_stairs_mouse_applied"))
        {
            m_zoneTryPassCat.Hide();
            m_zoneScareCat.Hide();
            m_zoneZoomWall.Hide();
            m_zoneZoomTable.Show();
        }

        if (GameState.Has("16_tiny_stairs_ho_completed"))
        {
            m_zoneHO.Hide();
        }

        // SetIfNot acts as a one-time gate and also sets the flag, so the empty balloon is granted
        // once, one second after the hidden-object level is completed.
        if (GameState.Has("16_tiny_stairs_ho_completed") && GameState.SetIfNot("16_tiny_stairs_empty_balloon_found"))
        {
            AddTimer(1.0f, (timer) => {
                ToolFoundScreen.Show(Tools.Add("16_empty_ballon"), (ToolFoundScreen callback) => {
                    InventoryPanel.Reload(true);
                }, true);
            });
        }

        if (GameState.Has("16_zoom_wall_panel_opened"))
        {
            m_layerOpenedPanel.Show();
        }

        if (GameState.Has("16_zoom_table_lora_rescued"))
        {
            m_layerLora.Show();
        }

        // A one-time gate on the same pattern: the ladder movie and then the cutscene play once
        // after the car part flag appears. Because SetIfNot has already set the ladder flag, the
        // block below switches the layers in this same call, and the finish handler applies them
        // again.
        if (GameState.Has("16_zoom_car_part_applied") && GameState.SetIfNot("16_tiny_stairs_firetruck_ladder_up"))
        {
            Movie block = PlayMovie("16_firetruck_ladder", 3, () => { PlaySound(m_sounds["16_firetruck_ladder"], false); });
            block.onFinish += () => {
                StopSound(m_sounds["16_firetruck_ladder"]);
                Movie block2 = PlayMovie("16_cutscene_lora_tim_firetruck", 13, "16_cutscene_lora_tim_firetruck.srt", () => { PlayVoice(m_sounds["cutscene_lora_tim_firetruck"]); });
                block2.onFinish += () => {
                    StopVoice(m_sounds["cutscene_lora_tim_firetruck"]);
                    IngamePanel.m_inventoryWasVisible = true;

                    m_zoneZoomCar.Hide();
                    m_zoneFindLamp.Show();

                    m_layerTim.Hide();
                    m_layerLora.Hide();
                    m_layerCar.Hide();
                    m_layerCarStairsUp.Show();
                    m_layerLamp.Show();
                };
            };
        }

        // Permanent state after the ladder is up; it also hides the Tim tip that the first check
        // shows only before this flag exists.
        if (GameState.Has("16_tiny_stairs_firetruck_ladder_up"))
        {
            m_zoneTimTip.Hide();
            m_zoneZoomCar.Hide();
            m_zoneFindLamp.Show();

            m_layerTim.Hide();
            m_layerLora.Hide();
            m_layerCar.Hide();
            m_layerCarStairsUp.Show();
            m_layerLamp.Show();
        }

        // Last so it overrides the lamp shown by the ladder blocks above.
        if (GameState.Has("16_tiny_stairs_lamp_finded"))
        {
            m_zoneFindLamp.Hide();
            m_layerLamp.Hide();
        }
    }

    private void AddFramesLogic()
    {
        // Первая рамка
        m_zoneFrame1.onMouseMoved += (a, b) => {
            // Hiding the zone during the animation prevents retriggering; it is shown again when
            // the animation finishes.
            m_zoneFrame1.Hide();
            m_animFrame1.Play();
            m_animFrame1.onFinish += (c) => {
                m_zoneFrame1.Show();
            };
        };

        // Вторая рамка
        m_zoneFrame2.onMouseMoved += (a, b) => {
            m_zoneFrame2.Hide();
            m_animFrame2Hotspot.Hide();
            // The flag is toggled before the animation ends, so the finish handler reads the new
            // state: a tilt plays forward and sets the flag, an untilt plays backwards and removes
            // it.
            if (!GameState.Has("16_tiny_stairs_frame_tilted"))
            {
                m_animFrame2.Play();
                GameState.Set("16_tiny_stairs_frame_tilted");
            }
            else
            {
                m_animFrame2.PlayBackwards();
                GameState.Remove("16_tiny_stairs_frame_tilted");
            }

            m_animFrame2.onFinish += (c) => {
                // The highlight is rotated to match the frame: z = 350 degrees (equal to -10) when
                // tilted, 0 otherwise. It stays hidden until then so it never shows at the wrong
                // angle.
                Vector3 v = new Vector3(0.0f, 0.0f, 0.0f);
                if (GameState.Has("16_tiny_stairs_frame_tilted"))
                {
                    v.Set(0.0f, 0.0f, 350.0f);
                }
                m_animFrame2Hotspot.transform.localEulerAngles = v;
                m_animFrame2Hotspot.Show();

                m_zoneFrame2.Show();
            };
        };

        // Третья рамка
        m_zoneFrame3.onMouseMoved += (a, b) => {
            // Same pattern as the first frame, with no saved state.
            m_zoneFrame3.Hide();
            m_animFrame3.Play();
            m_animFrame3.onFinish += (c) => {
                m_zoneFrame3.Show();
            };
        };
    }
}
