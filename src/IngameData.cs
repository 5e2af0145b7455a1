/// <summary>
/// Holds string keys for named game-state entries: hint-panel settings, a few game-wide flags, hint
/// entries, and one key per scene event, grouped by location number. Every member is a public const
/// string, so the compiler copies each value into whatever code references it; changing a value
/// means rebuilding those callers, and anything already keyed by the old text no longer matches. A
/// constant's name and its text can differ, so anything that compares or searches for keys must go
/// by the value, not the name. Most values are a location number followed by lowercase words joined
/// by underscores.
/// </summary>
static public class IngameData
{
    /// <summary>
    /// Panel keys carry no location number: the first value starts with ingame_panel_, and the
    /// three angle keys share the gs_ prefix and differ only in the closing axis letter, x, y or z.
    /// </summary>
    public const string GS_LAST_HINTED_TOOL_NAME = "ingame_panel_last_hinted_tool_name";
    public const string GS_HINT_SCREEN_CONTAINER_ANGLE_X = "gs_hint_screen_container_angle_x";
    public const string GS_HINT_SCREEN_CONTAINER_ANGLE_Y = "gs_hint_screen_container_angle_y";
    public const string GS_HINT_SCREEN_CONTAINER_ANGLE_Z = "gs_hint_screen_container_angle_z";

    /// <summary>
    /// The only value here that ends in an underscore, so text appended to it stays separate;
    /// appending 3, for example, gives clock_parts_found_3.
    /// </summary>
    public const string GS_CLOCK_PARTS_FOUND = "clock_parts_found_";

    /// <summary>
    /// This key and the one below carry no location number, unlike the scene keys further down.
    /// </summary>
    public const string GS_SE_COMPLETED = "se_completed";

    public const string GS_HINT_NOT_USED = "hint_not_used";

    //Chapter 1-10
    public const string GS_HINT_14_TO_08_ZOOM_SPHERE = "hint_14_to_08_zoom_sphere";
    /// <summary>
    /// This value and the one above begin with hint_; the rest of this group start straight with
    /// the location number, although every name in it starts with GS_HINT_.
    /// </summary>
    public const string GS_HINT_08_TO_08_ZOOM_WHIRPOOL = "hint_08_to_08_zoom_whirpool";
    public const string GS_HINT_13_NEED_FIND_SPHERE = "13_need_find_sphere";
    public const string GS_HINT_08_NEED_GO_IN_WHIRPOOL = "08_need_go_in_whirpool";
    public const string GS_HINT_22_NEED_PLAY_WITH_STONES = "22_need_play_with_stones";
    public const string GS_HINT_30_TO_30_ZOOM_FIREBURNER = "30_to_30_zoom_fireburner";
    public const string GS_HINT_33_NEED_PLAY_WHITH_SAFE = "33_need_play_whith_safe";
    /// <summary>
    /// The name ends in SHIP while the text ends in chip; a search on either word finds only one of
    /// them.
    /// </summary>
    public const string GS_HINT_33_NEED_FIND_SHIP = "33_need_find_chip";

    //Chapter 11-17
    public const string GS_HINT_104_NEED_OPEN_FRIDGE_DOOR = "104_need_open_fridge_door";
    /// <summary>
    /// These hint values are written like the scene keys, with the location number first and no
    /// hint_ prefix; locations 109 and 111 each have two.
    /// </summary>
    public const string GS_HINT_108_NEED_START_GENERATOR = "108_need_start_generator";
    public const string GS_HINT_109_NEED_SEE_CODE = "109_need_see_code";
    public const string GS_HINT_109_NEED_TURN_ON_STOVE = "109_need_turn_on_stove";
    public const string GS_HINT_111_NEED_OPEN_CABIN_DOOR = "111_need_open_cabin_door";
    public const string GS_HINT_111_NEED_INPUT_CODE = "111_need_input_code";

    //First location, Gameplay section2

    public const string GS_01_ZOOM_SNOW_HOLE_DIGGED = "01_zoom_snow_hole_digged";
    /// <summary>
    /// Keys for location 01 start with 01_ in their text, and the bag keys are three separate
    /// entries: scalpel applied, bag opened and bell found.
    /// </summary>
    public const string GS_01_ZOOM_BAG_SCALPEL_APPLYED = "01_zoom_bag_scalpel_applyed";
    public const string GS_01_ZOOM_BAG_OPEN_BAG = "01_zoom_bag_open_bag";
    public const string GS_01_ZOOM_BAG_FIND_BELL = "01_zoom_bag_find_bell";
    public const string GS_01_ZOOM_CAR_FIND_SAW = "01_zoom_car_find_saw";

    //Second location, Gameplay section2
    public const string GS_02_CLINIC_ENTRANCE_TIME_FREZE_DIALOG_PLAYED = "02_clinic_entrance_time_freze_dialog_played";
    /// <summary>
    /// As with location 01, each key's text starts with the location number written with a leading
    /// zero, here 02_.
    /// </summary>
    public const string GS_02_ZOOM_HANDLE_FOUND = "02_zoom_handle_found";
    public const string GS_02_ZOOM_CORNER_HANDLE_INSERTED = "02_zoom_corner_handle_inserted";
    public const string GS_02_ZOOM_CORNER_SHOWEL_FOUND = "02_zoom_corner_showel_found";

    //Third location, Gameplay section2
    public const string GS_03_ZOOMPOCKET_2_FIND_CARD = "03_zoompocket_2_find_card";

    //Forth location
    public const string GS_04_ZOOM_HOLSTER_GUN_FOUND = "04_zoom_holster_gun_found";

    //Sixth location, Gameplay section2
    public const string GS_06_ZOOM_HOLE_MASK_FOUND = "06_zoom_hole_mask_found";
    public const string GS_06_ZOOM_HOLE_RING_INSERTED = "06_zoom_hole_ring_inserted";
    public const string GS_06_ZOOM_HOLE_HATCH_OPENED = "06_zoom_hole_hatch_opened";

    //Seventh location
    public const string GS_07_TV_HO_COMPLETED = "07_tv_ho_completed";
    public const string GS_07_TV_BELL_FOUND = "07_tv_bell_found";
    public const string GS_07_ZOOM_MASK_FOUND = "07_zoom_mask_found";
    public const string GS_07_ZOOM_TV_TABLE_KEY_INSERTED = "07_zoom_tv_table_key_inserted";
    /// <summary>
    /// The text ends in scisser, not scissors as in the name and the next key; a search for
    /// scissors in key text finds only the next one.
    /// </summary>
    public const string GS_07_TV_APPLY_SCISSORS = "07_tv_apply_scisser";
    public const string GS_07_ZOOM_MASk_APPLY_SCISSORS = "07_zoom_mask_apply_scissors";
    /// <summary>
    /// Enabling the TV and finding the diary are separate keys from the HO completion key at the
    /// top of this group.
    /// </summary>
    public const string GS_07_TV_ENABLED = "07_tv_enabled";
    public const string GS_07_TV_DIARY_FIND = "07_tv_diary_find";


    //Eigth location
    public const string GS_08_TOOK_SPHERE_FIRST_TIME = "08_took_sphere_first_time";
    /// <summary>
    /// The first-time sphere keys are kept apart from each other: taking it, inserting it and the
    /// post zoom insert each have their own key.
    /// </summary>
    public const string GS_08_INSERTED_SPHERE_FIRST_TIME = "08_inserted_sphere_first_time";
    public const string GS_08_ZOOM_POST_INSERT_SPHERE_FIRST_TIME = "08_zoom_post_insert_sphere_first_time";
    public const string GS_08_PATH_OPENED = "08_path_opened";
    public const string GS_08_ZOOM_BOUY_BUTTLE_FOUND = "08_zoom_bouy_buttle_found";
    public const string GS_08_ZOOM_POST_FIND_NOTE = "08_zoom_post_find_note";
    public const string GS_08_ZOOM_POST_FIND_CHES = "08_zoom_post_find_ches";
    public const string GS_08_DREAMWORLD_GREEN_MOVIE_PLAYED = "08_dreamworld_green_movie_played";
    public const string GS_08_DREAMWORLD_ANIM_WHIRPOOL_START_PLAYED = "08_dreamworld_anim_whirpool_start_played";
    public const string GS_08_ZOOM_WHIRPOOL_AFTER_BATISCAF = "08_zoom_whirpool_after_batiscaf";

    //Ninth location
    public const string GS_09_ZOOM_FLOWER_LEFT_APPLY_GROWTH_ACCELATOR = "09_zoom_flower_left_apply_growth_accelator";

    //Tenth location
    public const string GS_10_SWAMP_RAVEN_CLICK = "10_swamp_raven_click";
    public const string GS_10_ZOOM_POST_ROPE_CUT = "10_zoom_post_rope_cut";
    /// <summary>
    /// The rescue and the dialogue after it use two keys, so each can be checked on its own.
    /// </summary>
    public const string GS_10_SWAMP_TIM_RESCUED = "10_swamp_tim_rescued";
    public const string GS_10_SWAMP_RESCUED_TIM_DIALOGUE_PLAYED = "10_swamp_rescued_tim_dialogue_played";
    public const string GS_10_ZOOM_BRIDGE_COMPLETE = "10_zoom_bridge_complete";
    /// <summary>
    /// This clock part key is a scene key of its own, a different string from the
    /// clock_parts_found_ prefix above.
    /// </summary>
    public const string GS_10_ZOOM_BRIDGE_CLOCK_PART_FOUND = "10_zoom_bridge_clock_part_found";


    //Gameplay section 3
    //Eleventh location
    public const string GS_11_MILL_STREET_WHEEL_SPINNING = "11_mill_street_wheel_spinning";
    public const string GS_11_MILL_STREET_ROPE_ON_WHEEL = "11_mill_street_rope_on_wheel";
    public const string GS_11_MILL_STREET_LADDER_APPLIED = "11_mill_street_ladder_applied";

    //Twelveth location
    public const string GS_12_ZOOM_MILLSTONE_HO_COMPLETED = "12_zoom_millstone_ho_completed";
    /// <summary>
    /// Location 12 keys cover the HO, the hammer, the stairs and planks, the scythe and bucket, and
    /// a note, each as its own entry.
    /// </summary>
    public const string GS_12_MILL_INSIDE_HAMMER_FOUND = "12_mill_inside_hammer_found";
    public const string GS_12_ZOOM_STAIRS_PLANKS_APPLIED = "12_zoom_stairs_planks_applied";
    public const string GS_12_ZOOM_STAIRS_FOUND = "12_zoom_stairs_found";
    public const string GS_12_ZOOM_SCYTHE_FOUND = "12_zoom_scythe_found";
    public const string GS_12_ZOOM_SCYTHE_BUCKET_FOUND = "12_zoom_scythe_bucket_found";
    public const string GS_12_FIND_NOTE = "12_find_note";

    //Thirteenth location
    public const string GS_13_RIGHT_PATH_OPENED = "13_right_path_opened";
    /// <summary>
    /// Right and left paths at 13 have their own keys, as do the road and room completions that
    /// follow.
    /// </summary>
    public const string GS_13_LEFT_PATH_OPENED = "13_left_path_opened";
    public const string GS_13_AFTER_ROAD_COMPLETE = "13_after_road_complete";
    public const string GS_13_AFTER_ROOM_COMPLETE = "13_after_room_complete";


    //Fourteenth location
    public const string GS_14_ZOOM_LEFT_BUTTON_PUSHED = "14_zoom_left_button_pushed";
    /// <summary>
    /// The name says RIGHT but the text says left, the same side word as the LEFT keys around it;
    /// any lookup matches on the text.
    /// </summary>
    public const string GS_14_ZOOM_RIGHT_PLIERS_FOUND = "14_zoom_left_pliers_found";
    public const string GS_14_ZOOM_LEFT_SNOWFLAKE_SIGN_INSERTED = "14_zoom_left_snowflake_sign_inserted";
    public const string GS_14_ZOOM_LEFT_OPEN_PLATE = "14_zoom_left_open_plate";
    public const string GS_14_ZOOM_RIGHT_BUTTON_PUSHED = "14_zoom_right_button_pushed";
    public const string GS_14_ZOOM_RIGHT_FIRE_SIGN_INSERTED = "14_zoom_right_fire_sign_inserted";
    public const string GS_14_ZOOM_RIGHT_OPEN_PLATE = "14_zoom_right_open_plate";
    public const string GS_14_ZOOM_LEFT_ICE_AXE_FOUND = "14_zoom_left_ice_axe_found";
    public const string GS_14_ZOOM_LEFT_HANDLE_APPLYED = "14_zoom_left_handle_applyed";
    public const string GS_14_ZOOM_AQUALUNG_MASK_APPLIED = "14_zoom_aqualung_mask_applied";
    public const string GS_14_ZOOM_AQUALUNG_FLIPPERS_APPLIED = "14_zoom_aqualung_flippers_applied";
    public const string GS_14_ZOOM_AQUALUNG_FOUND = "14_zoom_aqualung_found";
    /// <summary>
    /// Started and complete are separate keys for the rings; the text spells complite, as later
    /// keys for 28, 33, 110 and 111 also do.
    /// </summary>
    public const string GS_14_MG_RINGS_COMPLITE = "14_mg_rings_complite";
    public const string GS_14_MG_RINGS_STARTED = "14_mg_rings_started";
    public const string GS_14_MG_RINGS_SPHERE_FIND = "14_mg_rings_sphere_find";

    //Fifteenth location
    public const string GS_15_ZOOM_CAR_DOOR_HANDLE_INSERTED = "15_zoom_car_door_handle_inserted";
    public const string GS_15_ZOOM_TIM_CAT_BALLOON_APPLIED = "15_zoom_tim_cat_balloon_applied";
    public const string GS_15_ZOOM_CAR_FIRST_DIALOGUE_PLAYED = "15_zoom_car_first_dialogue_played";
	
    //Sixteenth location
    public const string GS_16_ZOOM_WALL_PANEL_OPENED = "16_zoom_wall_panel_opened";
    /// <summary>
    /// Keys for 16 mix zoom wall, zoom car, tiny stairs and zoom table entries in one group, each
    /// starting with 16_.
    /// </summary>
    public const string GS_16_ZOOM_WALL_VALVE_APPLIED = "16_zoom_wall_valve_applied";
    public const string GS_16_ZOOM_WALL_BALLOON_APPLIED = "16_zoom_wall_balloon_applied";
    public const string GS_16_ZOOM_WALL_BALLOON_INFLATED = "16_zoom_wall_balloon_inflated";
    public const string GS_16_ZOOM_CAR_TAPE_FOUND = "16_zoom_car_tape_found";
    public const string GS_16_ZOOM_CAR_PART_APPLIED = "16_zoom_car_part_applied";
    public const string GS_16_TINY_STAIRS_HO_COMPLETED = "16_tiny_stairs_ho_completed";
    public const string GS_16_TINY_STAIRS_EMPTY_BALLOON_FOUND = "16_tiny_stairs_empty_balloon_found";
    /// <summary>
    /// The text spells lora, as does the 17 tip key whose name spells LAURA.
    /// </summary>
    public const string GS_16_ZOOM_TABLE_LORA_RESCUED = "16_zoom_table_lora_rescued";
    public const string GS_16_TINY_STAIRS_MOUSE_APPLIED = "16_tiny_stairs_mouse_applied";
    public const string GS_16_TINY_STAIRS_FIRETRUCK_LADDER_UP = "16_tiny_stairs_firetruck_ladder_up";
    public const string GS_16_TINY_STAIRS_FRAME_TILTED = "16_tiny_stairs_frame_tilted";
    public const string GS_16_TINY_STAIRS_DIALOGUE_MOVIE_PLAYED = "16_tiny_stairs_dialogue_movie_played";
    public const string GS_16_TINY_STAIRS_HO_LOWER_SHELF_OPEN = "16_tiny_stairs_ho_lower_shelf_open";


    //Seventeenth location
    public const string GS_17_ZOOM_SPHERE_INSERTED = "17_zoom_sphere_inserted";
    public const string GS_17_MOUSE_KEY_FINDED = "17_mouse_key_finded";
    public const string GS_17_ZOOM_MG_NET_LAMPS_INSERTED = "17_zoom_mg_net_lamps_inserted";
    public const string GS_17_ZOOM_SPHERE_SCREWDRIVER_FOUND = "17_zoom_sphere_screwdriver_found";
    /// <summary>
    /// The text spells atic here, while the other tiny attic keys below spell attic.
    /// </summary>
    public const string GS_17_TINY_ATIC_BATTERY_REDUCED = "17_tiny_atic_battery_reduced";
    public const string GS_17_ZOOM_FLOOR_BATTERY_FOUND = "17_zoom_floor_battery_found";
    /// <summary>
    /// Unlike the event keys around it, this name marks the current step of the MG net rather than
    /// an event that has happened.
    /// </summary>
    public const string GS_17_MG_NET_CURRENT_STEP = "17_mg_net_current_step";
    public const string GS_17_TINY_ATTIC_INCREASING_MOVIE_PLAYED = "17_tiny_attic_increasing_movie_played";
    public const string GS_17_TINY_ATTIC_DIALOGUE_MOVIE_PLAYED = "17_tiny_attic_dialogue_movie_played";
    /// <summary>
    /// The name says HINT_TO_TAKE_CHIP while the text reads need_take_chip, in the same style as
    /// the hint keys at the top.
    /// </summary>
    public const string GS_17_TINY_ATTIC_HINT_TO_TAKE_CHIP = "17_tiny_attic_need_take_chip";
    public const string GS_17_ZOOM_FLOOR_CHIP_FOUND = "17_zoom_floor_chip_found";
    /// <summary>
    /// The text reads lora_tim_increasing_tip_show, differing from the name in both word order and
    /// spelling.
    /// </summary>
    public const string GS_17_TIM_LAURA_INCREASING_SHOW_TIP = "17_lora_tim_increasing_tip_show";
    public const string GS_17_BIG_TIM_LAURA_DIALOG_PLAYED = "17_big_tim_laura_dialog_played";

    //Between Scenes
    public const string GS_18_ZOOM_POST_CABLE_APPLIED = "18_zoom_post_cable_applied";
    /// <summary>
    /// Keys for 18 and 19 sit together here, each still starting with its own number.
    /// </summary>
    public const string GS_18_ROAD_DIALOG_TIM_PLAYED = "18_road_dialog_tim_played";
    public const string GS_18_ZOOM_ROAD_CHIP_FOUND = "18_zoom_road_chip_found";
    public const string GS_19_ZOOM_STONE_ROPE_APPLIED = "19_zoom_stone_rope_applied";
    public const string GS_19_CLIFF_TIM_RESCUED = "19_cliff_tim_rescued";
    public const string GS_19_ZOOM_STONES_GRASS_FOUND = "19_zoom_stones_grass_found";

    //Gameplay section 4
    public const string GS_20_HO_COMPLETED = "20_ho_completed";
    /// <summary>
    /// From here, keys for 20 to 36 follow in one block without per-location headings, ordered by
    /// the number in their names.
    /// </summary>
    public const string GS_20_LANDSLEEP_SAW_FOUND = "20_landsleep_saw_found";
    public const string GS_21_ZOOM_STONE_DIGGED = "21_zoom_stone_digged";
    public const string GS_21_CAVE_STREET_STONE_FALLEN = "21_cave_street_stone_fallen";
    public const string GS_21_ZOOM_TUSKS_CUT = "21_zoom_tusks_cut";
    public const string GS_21_CUT_TUSK_TIP_SHOWED = "21_cut_tusk_tip_showed";
    public const string GS_22_CAVE_FIRE_BURNS = "22_cave_fire_burns";
    public const string GS_22_CAVE_RIRE_TIP_SHOWED = "22_cave_rire_tip_showed";
    /// <summary>
    /// Like the 17 step key, this name marks a stone position rather than a finished event.
    /// </summary>
    public const string GS_22_ZOOM_WALL_STONE_POS = "22_zoom_wall_stone_pos";
    public const string GS_22_ZOOM_WALL_PUZZLE_COMPLETE = "22_zoom_wall_puzzle_complete";
    public const string GS_22_CAVE_WINDOW_OPENED = "22_cave_window_opened";
    public const string GS_22_CAVE_WINDOW_TIP_SHOWED = "22_cave_window_tip_showed";
    public const string GS_23_BATISCAF_ANIM_UP_PLAYED = "23_batiscaf_anim_up_played";
    /// <summary>
    /// The text spells buoy, while the name spells BOUY, as do the 08 and 25 keys in both name and
    /// text.
    /// </summary>
    public const string GS_24_ZOOM_BAT_HANDLE_1_BOUY_APPLYED = "24_zoom_bat_handle_1_buoy_applyed";
    public const string GS_24_ZOOM_BAT_HANDLE_2_BOUY_APPLYED = "24_zoom_bat_handle_2_buoy_applyed";
    public const string GS_24_ZOOM_WELDING_APPARATUS_ELECTRODE_APPLIED = "24_zoom_welding_apparatus_electrode_applied";
    public const string GS_24_ZOOM_WELDING_APPARATUS_FOUND = "24_zoom_welding_apparatus_found";
    /// <summary>
    /// The text reads complpite, matching neither the name nor the complite used by other keys.
    /// </summary>
    public const string GS_25_OLD_SHIP_HO_COMPLITE = "25_old_ship_ho_complpite";
    public const string GS_25_OLD_SHIP_ROPE_FOUND = "25_old_ship_rope_found";
    public const string GS_25_RIGHT_BOUY_FOUND = "25_right_bouy_found";
    public const string GS_26_ZOOM_CAP_FIND_ALARM_CLOCK_PART = "26_zoom_cap_find_alarm_clock_part";
    public const string GS_27_DIALOGUE_MOVIE_PLAYED = "27_dialogue_movie_played";
    public const string GS_27_BENNY_CLICKED = "27_benny_clicked";
    public const string GS_27_DUMP_BOOK_OPEN = "27_dump_book_open";
    public const string GS_27_ZOOM_BOOK_OPEN = "27_zoom_book_open";
    public const string GS_27_ZOOM_FRIDGE_AXE_APPLIED = "27_zoom_fridge_axe_applied";
    public const string GS_27_ZOOM_BOX_CHIP_FIND = "27_zoom_box_chip_find";
    public const string GS_28_SHOE_APPLY = "28_shoe_apply";
    public const string GS_28_DIARY_PAGE_FIND = "28_diary_page_find";
    public const string GS_28_APPLY_MEDALION = "28_apply_medalion";
    public const string GS_28_MG_COMPLITE = "28_mg_complite";
    public const string GS_29_ZOOM_GATE_OPENED = "29_zoom_gate_opened";
    public const string GS_29_GARAGE_OPENED = "29_garage_opened";
    public const string GS_29_ZOOM_WINDOW_OPENED = "29_zoom_window_opened";
    public const string GS_29_ZOOM_GARBAGE_ROPE_CUT = "29_zoom_garbage_rope_cut";
    /// <summary>
    /// Location 30 has separate keys for the balloon and fire burner steps, spelled baloon and
    /// fireburner in both name and text.
    /// </summary>
    public const string GS_30_ZOOM_WHEEL_CAN_FOUND = "30_zoom_wheel_can_found";
    public const string GS_30_ZOOM_BALOON_HOSE_INSERTED = "30_zoom_baloon_hose_inserted";
    public const string GS_30_ZOOM_BALOON_VALVE_APPLIED = "30_zoom_baloon_valve_applied";
    public const string GS_30_ZOOM_BALOON_READY = "30_zoom_baloon_ready";
    public const string GS_30_ZOOM_FIREBURNER_HOSE_INSERTED = "30_zoom_fireburner_hose_inserted";
    public const string GS_30_ZOOM_FIREBURNER_CAN_APPLIED = "30_zoom_fireburner_can_applied";
    public const string GS_30_ZOOM_FIREBURNER_CAN_FOUND = "30_zoom_fireburner_can_found";
    public const string GS_30_GARAGE_HO_COMPLETED = "30_garage_ho_completed";
    public const string GS_30_GARAGE_RAZOR_FOUND = "30_garage_razor_found";
    public const string GS_31_ROOM_HO_COMPLETED = "31_room_ho_completed";
    public const string GS_31_ZOOM_BED_FLASHLIGHT_APPLIED = "31_zoom_bed_flashlight_applied";
    public const string GS_31_ROOM_KEY_FOUND = "31_room_key_found";
    public const string GS_31_ZOOM_BASKET_PILLS_APPLIED = "31_zoom_basket_pills_applied";
    public const string GS_32_ZOOM_GROUND_KEY_FOUND = "32_zoom_ground_key_found";
    public const string GS_32_ZOOM_GROUND_SAUSAGE_APPLIED = "32_zoom_ground_sausage_applied";
    public const string GS_32_ZOOM_MAILBOX_OPENED = "32_zoom_mailbox_opened";
    public const string GS_32_DOG_DISAPPEARED = "32_dog_disappeared";
    public const string GS_32_DIALOG_MOVIE_PLAYED = "32_dialog_movie_played";
    public const string GS_32_ZOOM_MAILBOX_ROPE_CUT = "32_zoom_mailbox_rope_cut";
    /// <summary>
    /// The name carries 32 but the text starts with 23 and reads childhood_tree_alarm_clock_found,
    /// so it sorts and searches with the 23 keys, not with the other 32 keys.
    /// </summary>
    public const string GS_32_TREE_ALARM_CLOCK_PART_FOUND = "23_childhood_tree_alarm_clock_found";
    public const string GS_33_OPEN_DOR = "33_open_dor";
    /// <summary>
    /// Three separate keys, one per digit 8, 7 and 2, sit between opening the door and opening the
    /// safe.
    /// </summary>
    public const string GS_33_NUMBER_8 = "33_number_8";
    public const string GS_33_NUMBER_7 = "33_number_7";
    public const string GS_33_NUMBER_2 = "33_number_2";
    public const string GS_33_OPEN_SAFE = "33_open_safe";
    public const string GS_33_TIM_COMPLITE = "33_tim_complite";
    /// <summary>
    /// A chapter-level key kept under location 33 rather than in a group of its own.
    /// </summary>
    public const string GS_33_CHAPTER_11_COMPLITE = "33_chapter_11_complite";
    public const string GS_34_HO_COMPLETED = "34_ho_completed";
    public const string GS_34_FIND_LOCKET = "34_find_locket";
    public const string GS_35_TIM_RESCUE = "35_tim_rescue";
    public const string GS_36_ZOOM_TABLE_CLOCK_CLICKED = "36_zoom_table_clock_clicked";


    //Gameplay section 5

    //38 location
    public const string GS_103_APPLY_KNIFE = "103_apply_knife";
    /// <summary>
    /// The headings in this section count locations from 38, while the names and texts use 103
    /// onward; the key numbers are what set them apart.
    /// </summary>
    public const string GS_103_FIND_MIRROR = "103_find_mirror";
    //39 location 
    public const string GS_104_APPLY_HANDLE = "104_apply_handle";
    //41 location
    public const string GS_105_APPLY_LIAN = "105_apply_lian";
    public const string GS_105_APPLY_OARLOCK = "105_apply_oarlock";
    //43 location
    public const string GS_106_APPLY_MIRROR_1 = "106_apply_mirror_1";
    /// <summary>
    /// Three mirror keys, numbered 1 to 3, follow the single mirror find key at 103.
    /// </summary>
    public const string GS_106_APPLY_MIRROR_2 = "106_apply_mirror_2";
    public const string GS_106_APPLY_MIRROR_3 = "106_apply_mirror_3";
    public const string GS_106_DREMA_FREE = "106_drema_free";
    public const string GS_106_BURNING_TORCH_APPLYED = "106_burning_torch_applyed";
    //45 location
    public const string GS_107_FIRST_PASSAGE = "107_first_passage";
    public const string GS_107_SECOND_PASSAGE = "107_second_passage";
    /// <summary>
    /// Keys for 108 through 111 follow under the same heading, with no further headings.
    /// </summary>
    public const string GS_108_MOVIE_PLAYED = "108_movie_played";
    public const string GS_108_GENERATOR_STARTING = "108_generator_starting";
    public const string GS_108_TIP_DOOR_OPEN_SHOW = "108_tip_door_open_show";
    public const string GS_109_BOTTLE_TAKEN = "109_bottle_taken";
    public const string GS_109_DREMA_WAKEUP = "109_drema_wakeup";
    public const string GS_109_MOVIE_SEEING = "109_movie_seeing";
    public const string GS_109_NUMBER_SEEING = "109_number_seeing";
    public const string GS_109_TIM_SLEEP = "109_tim_sleep";
    public const string GS_109_HANDLE_APPLYED = "109_handle_applyed";
    /// <summary>
    /// The kettle has two keys: one for being on the table and one for boiling.
    /// </summary>
    public const string GS_109_ZOOM_TABLE_KETTLE_ON_TABLE = "109_zoom_table_kettle_on_table";
    public const string GS_109_ZOOM_TABLE_KETTLE_BOILING = "109_zoom_table_kettle_boiling";
    public const string GS_110_WIRE_COMPLITE = "110_wire_complite";
    public const string GS_110_BOIL_APPLYED = "110_boil_applyed";
    public const string GS_111_APPLY_KEY = "111_apply_key";
    public const string GS_111_CABIN_HO_COMPLITE = "111_cabin_ho_complite";
    public const string GS_111_GASTANK_COVER_OPENED = "111_gastank_cover_opened";
    /// <summary>
    /// Setting and taking the canister are separate keys, alongside the cover and hose keys.
    /// </summary>
    public const string GS_111_GASTANK_CANISTER_SETTED = "111_gastank_canister_setted";
    public const string GS_111_GASTANK_HOSE_INSERTED = "111_gastank_hose_inserted";
    public const string GS_111_GASTANK_CANISTER_TAKEN = "111_gastank_canister_taken";
    public const string GS_111_PANEL_OPEN = "111_panel_open";

	
}
