/*
 * Holds the scene names of the program as string constants, with one constant per scene. Each name
 * starts with a two- or three-digit number that groups it with other scenes, and the constant
 * names repeat that number. The static constructor then builds one shared list that marks a subset
 * of these scenes as black-and-white locations. Other code can read the constants at compile time
 * without running any code here. Only the first read of BlackAndWhiteLocations forces the static
 * constructor to fill the list.
 */
using System.Collections.Generic;

/// <summary>
/// Static holder with no instances: the const members are compile-time strings, and the one static
/// field is a mutable list that the static constructor fills.
/// </summary>
public static class ScenesList
{
	/// <summary>
	/// Because these are const, the compiler copies each value into every caller. If a value
	/// changes, every assembly that uses it must be rebuilt, or it keeps the old string.
	/// </summary>
	public const string LEVEL_00_INTRO = "00_intro";
	/// <summary>
	/// Values follow the pattern number_description, with a LEVEL_ constant first and its related
	/// constants after it. Any code that looks these strings up must match them character for
	/// character, because nothing here normalizes case or spelling.
	/// </summary>
	public const string LEVEL_01_CLINIC_STREET = "01_clinic_street";
	/// <summary>
	/// Constants that share a number with a LEVEL_ constant carry the same prefix in their value.
	/// For example, ZOOM_01_BAG holds "01_zoom_bag" and sits beside LEVEL_01_CLINIC_STREET, which
	/// holds "01_clinic_street". The grouping comes only from that shared prefix and not from any
	/// link in the code.
	/// </summary>
	public const string ZOOM_01_BAG = "01_zoom_bag";
	public const string ZOOM_01_CAR = "01_zoom_car";
	public const string ZOOM_01_SNOW = "01_zoom_snow";
	public const string LEVEL_02_CLINIC_ENTRANCE = "02_clinic_entrance";
	public const string ZOOM_02_CORNER = "02_zoom_corner";
	public const string ZOOM_02_DOOR = "02_zoom_door";
	public const string ZOOM_02_PHOTO = "02_zoom_photo";
	public const string ZOOM_02_WINDOW = "02_zoom_window";
	public const string LEVEL_03_CORRIDOR = "03_corridor";
	public const string ZOOM_03_LIFT = "03_zoom_lift";
	public const string ZOOM_03_POCKET_1 = "03_zoom_pocket_1";
	public const string ZOOM_03_POCKET_2 = "03_zoom_pocket_2";
	public const string ZOOM_03_POCKET_3 = "03_zoom_pocket_3";
	public const string ZOOM_03_POCKET_4 = "03_zoom_pocket_4";
	public const string ZOOM_03_POCKET_5 = "03_zoom_pocket_5";
	public const string ZOOM_03_RECEPTION = "03_zoom_reception";
	public const string ZOOM_03_TIM_CASE = "03_zoom_tim_case";
	public const string LEVEL_04_TIM_ROOM_ENTRANCE = "04_tim_room_entrance";
	public const string ZOOM_04_BALLON = "04_zoom_ballon";
	public const string ZOOM_04_DOOR = "04_zoom_door";
	public const string ZOOM_04_HOLSTER = "04_zoom_holster";
	public const string ZOOM_04_POSTER = "04_zoom_poster";
	public const string ZOOM_04_SHELF = "04_zoom_shelf";
	public const string LEVEL_05_TIM_ROOM = "05_tim_room";
	public const string ZOOM_05_BEDSIDE_TABLE = "05_zoom_bedside_table";
	public const string ZOOM_05_TIM = "05_zoom_tim";
	public const string LEVEL_06_DREAMWORLD_1 = "06_dreamworld_1";
	public const string ZOOM_06_BELL = "06_zoom_bell";
	public const string ZOOM_06_CHESS_BOARD = "06_zoom_chess_board";
	public const string ZOOM_06_CURTAIN = "06_zoom_curtain";
	public const string ZOOM_06_HOLE = "06_zoom_hole";
	/// <summary>
	/// MG_ constants use the pattern number_mg_description in their value. They sit inside a
	/// numbered group just as the ZOOM_ entries do.
	/// </summary>
	public const string MG_06_CHESS = "06_mg_chess";
	public const string MG_06_PLATFORMS = "06_mg_platforms";
	public const string ZOOM_06_HANDLE = "06_zoom_handle";
	public const string LEVEL_07_TV = "07_tv";
	/// <summary>
	/// The _HO constants have the same value as their LEVEL_ partner plus a "_ho" suffix. For
	/// example, "07_tv" becomes "07_tv_ho". Each is a separate string, so a comparison against one
	/// never matches the other.
	/// </summary>
	public const string LEVEL_07_TV_HO = "07_tv_ho";
	public const string ZOOM_07_MASK = "07_zoom_mask";
	public const string ZOOM_07_PANEL = "07_zoom_panel";
	public const string ZOOM_07_TV_TABLE = "07_zoom_tv_table";
	public const string ZOOM_07_WIRE = "07_zoom_wire";
	public const string LEVEL_08_DREAMWORLD_2 = "08_dreamworld_2";
	public const string ZOOM_08_BOAT = "08_zoom_boat";
	public const string ZOOM_08_POST = "08_zoom_post";
	public const string ZOOM_08_SPHERE = "08_zoom_sphere";
	/// <summary>
	/// The constant name drops the "2" that its value keeps: LEVEL_08_DREAMWORLD_GREEN holds
	/// "08_dreamworld_2_green". Callers must use this constant or the exact value, not a string
	/// built from the constant name.
	/// </summary>
	public const string LEVEL_08_DREAMWORLD_GREEN = "08_dreamworld_2_green";
	public const string ZOOM_08_BOUY = "08_zoom_bouy";
	public const string ZOOM_08_WHIRPOOL = "08_zoom_whirpool";
	/// <summary>
	/// The order of declarations has no effect, since each const stands alone. This MG_ entry
	/// coming before LEVEL_09_STAIRWAY changes nothing.
	/// </summary>
	public const string MG_09_MASKS = "09_mg_masks";
	public const string LEVEL_09_STAIRWAY = "09_stairway";
	public const string ZOOM_09_POST = "09_zoom_post";
	public const string LEVEL_09_STAIRWAY_GREEN = "09_stairway_green";
	public const string ZOOM_09_FLOWER_LEFT = "09_zoom_flower_left";
	public const string ZOOM_09_FLOWER_RIGHT = "09_zoom_flower_right";
	public const string LEVEL_10_SWAMP = "10_swamp";
	public const string ZOOM_10_BRIDGE = "10_zoom_bridge";
	public const string ZOOM_10_POST = "10_zoom_post";
	public const string LEVEL_11_MILL_STREET = "11_mill_street";
	public const string ZOOM_11_GUTTER = "11_zoom_gutter";
	public const string ZOOM_11_LOCK = "11_zoom_lock";
	public const string ZOOM_11_POST = "11_zoom_post";
	public const string ZOOM_11_WHEEL = "11_zoom_wheel";
	public const string LEVEL_12_MILL_INSIDE = "12_mill_inside";
	public const string LEVEL_12_MILL_INSIDE_HO = "12_mill_inside_ho";
	public const string ZOOM_12_BOX = "12_zoom_box";
	public const string ZOOM_12_SCYTHE = "12_zoom_scythe";
	public const string ZOOM_12_STAIRS = "12_zoom_stairs";
	public const string LEVEL_13_DREAMWORLD_3 = "13_dreamworld_3";
	public const string LEVEL_14_CENTER_ALTAR = "14_center_altar";
	public const string ZOOM_14_AQUALUNG = "14_zoom_aqualung";
	public const string ZOOM_14_LEFT = "14_zoom_left";
	public const string ZOOM_14_RIGHT = "14_zoom_right";
	public const string MG_14_RINGS = "14_mg_rings";
	public const string LEVEL_15_TINY_ROOM = "15_tiny_room";
	public const string ZOOM_15_CAR = "15_zoom_car";
	public const string ZOOM_15_CAR_DOOR = "15_zoom_car_door";
	public const string ZOOM_15_CHAIR = "15_zoom_chair";
	public const string ZOOM_15_MOUSETRAP = "15_zoom_mousetrap";
	public const string ZOOM_15_TABLE = "15_zoom_table";
	public const string ZOOM_15_TIM_CAT = "15_zoom_tim_cat";
	public const string LEVEL_16_TINY_STAIRS = "16_tiny_stairs";
	public const string LEVEL_16_TINY_STAIRS_HO = "16_tiny_stairs_ho";
	public const string ZOOM_16_CAR = "16_zoom_car";
	public const string ZOOM_16_TABLE = "16_zoom_table";
	public const string ZOOM_16_WALL = "16_zoom_wall";
	public const string MG_17_NET = "17_mg_net";
	public const string LEVEL_17_TINY_ATTIC = "17_tiny_attic";
	public const string ZOOM_17_BOX = "17_zoom_box";
	public const string ZOOM_17_FLOOR = "17_zoom_floor";
	public const string ZOOM_17_MACHINE = "17_zoom_machine";
	public const string ZOOM_17_SPHERE = "17_zoom_sphere";
	public const string LEVEL_18_ROAD = "18_road";
	public const string ZOOM_18_POST = "18_zoom_post";
	public const string ZOOM_18_ROAD = "18_zoom_road";
	public const string LEVEL_19_CLIFF = "19_cliff";
	public const string ZOOM_19_STONES = "19_zoom_stones";
	public const string LEVEL_20_LANDSLEEP = "20_landsleep";
	public const string LEVEL_20_LANDSLEEP_HO = "20_landsleep_ho";
	public const string ZOOM_20_STONES = "20_zoom_stones";
	public const string LEVEL_21_CAVE_STREET = "21_cave_street";
	public const string ZOOM_21_STONE = "21_zoom_stone";
	public const string ZOOM_21_TUSKS = "21_zoom_tusks";
	public const string LEVEL_22_CAVE = "22_cave";
	public const string ZOOM_22_BONES = "22_zoom_bones";
	public const string ZOOM_22_FIREPLACE = "22_zoom_fireplace";
	public const string ZOOM_22_HOLE = "22_zoom_hole";
	public const string ZOOM_22_WALL = "22_zoom_wall";
	/// <summary>
	/// Unlike the rest, these two values contain capital letters: "23_Batiscaf" and
	/// "23_zoom_Rocks". A default string comparison, such as List&lt;string&gt;.Contains or ==, is
	/// ordinal and case-sensitive. So "23_batiscaf" would not equal this value.
	/// </summary>
	public const string LEVEL_23_BATISCAF = "23_Batiscaf";
	public const string ZOOM_23_ROCKS = "23_zoom_Rocks";
	public const string LEVEL_24_BATISCAF_CLOSE = "24_batiscaf_close";
	public const string ZOOM_24_BAT_HANDLE_1 = "24_zoom_bat_handle_1";
	public const string ZOOM_24_BAT_HANDLE_2 = "24_zoom_bat_handle_2";
	public const string ZOOM_24_TIM = "24_zoom_tim";
	public const string ZOOM_24_WELDING_APPARATUS = "24_zoom_welding_apparatus";
	public const string LEVEL_25_OLD_SHIP = "25_old_ship";
	public const string LEVEL_25_OLD_SHIP_HO = "25_old_ship_ho";
	public const string ZOOM_25_BOAT = "25_zoom_boat";
	public const string ZOOM_25_BUOY = "25_zoom_buoy";
	public const string LEVEL_26_WATER_SURFACE = "26_water_surface";
	public const string ZOOM_26_CAP = "26_zoom_cap";
	public const string LEVEL_27_DUMP = "27_dump";
	public const string ZOOM_27_BOOK = "27_zoom_book";
	public const string ZOOM_27_BOX = "27_zoom_box";
	public const string ZOOM_27_FRIDGE = "27_zoom_fridge";
	public const string LEVEL_28_ENTRANCE = "28_entrance";
	public const string ZOOM_28_TRESH = "28_zoom_tresh";
	public const string MG_28_BARREL = "28_mg_barrel";
	public const string LEVEL_29_CHILDHOOD_HOME = "29_childhood_home";
	public const string ZOOM_29_GARBAGE = "29_zoom_garbage";
	public const string ZOOM_29_GATE = "29_zoom_gate";
	public const string ZOOM_29_WINDOW = "29_zoom_window";
	public const string LEVEL_30_CHILDHOOD_GARAGE = "30_childhood_garage";
	public const string LEVEL_30_CHILDHOOD_GARAGE_HO = "30_childhood_garage_ho";
	public const string ZOOM_30_BALOON = "30_zoom_baloon";
	public const string ZOOM_30_FIREBURNER = "30_zoom_fireburner";
	public const string ZOOM_30_HOLE = "30_zoom_hole";
	public const string ZOOM_30_MEDICAL_KIT = "30_zoom_medical_kit";
	public const string ZOOM_30_WHEEL = "30_zoom_wheel";
	public const string LEVEL_31_CHILDHOOD_ROOM = "31_childhood_room";
	public const string LEVEL_31_CHILDHOOD_ROOM_HO = "31_childhood_room_ho";
	public const string ZOOM_31_BASKET = "31_zoom_basket";
	public const string ZOOM_31_BED = "31_zoom_bed";
	public const string LEVEL_32_CHILDHOOD_TREE = "32_childhood_tree";
	public const string ZOOM_32_GROUND = "32_zoom_ground";
	public const string ZOOM_32_MAILBOX = "32_zoom_mailbox";
	public const string LEVEL_33_HOTEL_ROOM = "33_hotel_room";
	public const string ZOOM_33_BED = "33_zoom_bed";
	public const string ZOOM_33_DOR = "33_zoom_dor";
	public const string ZOOM_33_PICTURE = "33_zoom_picture";
	public const string ZOOM_33_PILLOW = "33_zoom_pillow";
	public const string ZOOM_33_WINDOW = "33_zoom_window";
	public const string LEVEL_34_BATHROOM = "34_bathroom";
	public const string LEVEL_34_BATHROOM_HO = "34_bathroom_ho";
	public const string ZOOM_34_LOCKER = "34_zoom_locker";
	public const string ZOOM_34_SINK = "34_zoom_sink";
	public const string LEVEL_35_CARNICE = "35_carnice";
	public const string LEVEL_36_SE_FINAL = "36_se_final";
	public const string ZOOM_36_TABLE = "36_zoom_table";
	/// <summary>
	/// Numbering continues above 100 in a second series, from 101 to 111, after the last entry of
	/// the first series, 36. The prefixes are still plain strings, so "101_hospital" sorts before
	/// "10_swamp" under ordinal ordering and after it under numeric ordering of the prefix.
	/// </summary>
	public const string LEVEL_101_HOSPITAL = "101_hospital";
	public const string LEVEL_102_DREAMWORLD_GREEN = "102_dreamworld_green";
	public const string ZOOM_102_BOAT = "102_zoom_boat";
	public const string LEVEL_103_STAIRS_GREEN = "103_stairs_green";
	public const string ZOOM_103_FRUIT = "103_zoom_fruit";
	public const string LEVEL_104_DUMP_GREEN = "104_dump_green";
	public const string ZOOM_104_BOX = "104_zoom_box";
	public const string ZOOM_104_FRIDGE = "104_zoom_fridge";
	public const string LEVEL_105_ENTRANCE_GREEN = "105_entrance_green";
	public const string ZOOM_105_EDGE = "105_zoom_edge";
	public const string LEVEL_106_SPIDERS = "106_spiders";
	public const string ZOOM_106_COCON_1 = "106_zoom_cocon_1";
	public const string ZOOM_106_COCON_2 = "106_zoom_cocon_2";
	public const string ZOOM_106_COCON_3 = "106_zoom_cocon_3";
	public const string ZOOM_106_COCON_4 = "106_zoom_cocon_4";
	public const string ZOOM_106_SPIDERHOLE = "106_zoom_spiderhole";
	public const string LEVEL_107_POLAR = "107_polar";
	public const string LEVEL_108_BARRACK_STREET = "108_barrack_street";
	public const string ZOOM_108_GENERATOR = "108_zoom_generator";
	public const string ZOOM_108_LADDER = "108_zoom_ladder";
	public const string ZOOM_108_SNOW = "108_zoom_snow";
	public const string ZOOM_108_WINDOW = "108_zoom_window";
	public const string LEVEL_109_BARRACK_INSIDE = "109_barrack_inside";
	public const string ZOOM_109_DREMA = "109_zoom_drema";
	public const string ZOOM_109_RADIO = "109_zoom_radio";
	public const string ZOOM_109_TABLE = "109_zoom_table";
	public const string ZOOM_109_TIM = "109_zoom_tim";
	public const string LEVEL_110_ANTENNA = "110_antenna";
	public const string ZOOM_110_WIRE = "110_zoom_wire";
	public const string LEVEL_111_CABINA_HO = "111_cabina_ho";
	public const string LEVEL_111_SNOWMOBILE = "111_snowmobile";
	public const string ZOOM_111_DOOR = "111_zoom_door";
	public const string ZOOM_111_GAS_TANK = "111_zoom_gas_tank";
	public const string ZOOM_111_PANEL = "111_zoom_panel";

	/// <summary>
	/// Public static field that is not readonly, so any code can replace the list or add and remove
	/// entries. Membership tests therefore see whatever the list holds at that moment, not only the
	/// entries set below. The static constructor sets it before the first access, so it is not null
	/// until some code assigns null to it.
	/// </summary>
	public static List<string> BlackAndWhiteLocations;

	/// <summary>
	/// The runtime calls this static constructor once, before the first access to
	/// BlackAndWhiteLocations. Reading the const members alone does not trigger it, because their
	/// values are built into the caller.
	/// </summary>
	static ScenesList()
	{
		// Holds 11 entries: every constant numbered 33 (the room and its five ZOOM_ scenes), every
		// constant numbered 34 (room, _HO variant and two ZOOM_ scenes), and LEVEL_35_CARNICE.
		// LEVEL_36_SE_FINAL and ZOOM_36_TABLE are not listed. A Contains check on this list scans
		// it in order and compares ordinally. For example, Contains("34_bathroom_ho") is true and
		// Contains("36_se_final") is false.
		BlackAndWhiteLocations = new List<string>()
		{
			LEVEL_33_HOTEL_ROOM, ZOOM_33_BED, ZOOM_33_DOR, ZOOM_33_PICTURE, ZOOM_33_PILLOW, ZOOM_33_WINDOW,
			LEVEL_34_BATHROOM, LEVEL_34_BATHROOM_HO, ZOOM_34_LOCKER, ZOOM_34_SINK, LEVEL_35_CARNICE,
		};
	}
}
