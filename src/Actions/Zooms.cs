/*
 * Declares shared data with no behavior: two serializable structs that pair names with an
 * availability flag, a static table of tool key strings, a Bezier control-point struct, and, in
 * MG_Tools, a direction enum plus interfaces for a grid field and a path. Nothing here runs by
 * itself; other code reads the constants, fills the structs and implements the interfaces. The
 * interfaces fix the signatures that implementations must supply, such as the row-then-column
 * order of the field indexer and the by-reference distance output of CurrDirection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Because of [System.Serializable], Unity serializes the public fields and shows them in the
/// Inspector when the struct is a field or list element of a serialized object. As a struct, a copy
/// taken from a list is independent, so changing available on that copy leaves the stored element
/// unchanged.
/// </summary>
[System.Serializable]
public struct ToolTasksInfo
{
	public string zoneName;
	public bool available;
}

/// <summary>
/// A static holder of const strings with no state or methods. Const values are compile-time
/// constants, so they can serve as switch case labels and are inlined wherever they are used.
/// </summary>
public static class ToolsList {

    /// <summary>
    /// Each value is the number from the constant's name, an underscore, then a short name.
    /// Renaming a constant identifier leaves its value alone. Changing a value changes every string
    /// that is compared against it.
    /// </summary>
    public const string TOOL_01_CAR_KEY = "01_car_key";
    public const string TOOL_01_MEDICAL_SAW = "01_medical_saw";
    public const string TOOL_01_BELL = "01_bell";

    public const string TOOL_02_SHOVEL = "02_shovel";
    public const string TOOL_02_HANDLE = "02_handle";

    public const string TOOL_03_OXYGEN_PILLOW = "03_oxygen_pillow";

    /// <summary>
    /// These four keys differ only in their trailing digit, so each must stay distinct for any
    /// lookup that uses them to tell them apart.
    /// </summary>
    public const string TOOL_03_WRONG_CARD1 = "03_wrong_card1";
    public const string TOOL_03_WRONG_CARD2 = "03_wrong_card2";
    public const string TOOL_03_WRONG_CARD3 = "03_wrong_card3";
    public const string TOOL_03_WRONG_CARD4 = "03_wrong_card4";

    public const string TOOL_03_SCALPEL = "03_scalpel";
    public const string TOOL_03_VALVE = "03_valve";

    public const string TOOL_04_OXYGEN_CADDY = "04_oxygen_caddy";
    public const string TOOL_04_DOCTOR_CARD = "04_doctor_card";
    public const string TOOL_04_GUN = "04_gun";

    public const string TOOL_05_CLOCK_KEY = "05_clock_key";

    public const string TOOL_06_KEY = "06_key";
    public const string TOOL_06_LOCKET = "06_locket";
    public const string TOOL_06_BELL = "06_bell";
    public const string TOOL_06_RING = "06_ring";
    public const string TOOL_06_CHESS = "06_chess";

    public const string TOOL_07_PANEL = "07_panel";
    public const string TOOL_07_MASK = "07_mask";
    public const string TOOL_07_INSULATING_TAPE = "07_insulating_tape";
    public const string TOOL_07_HANDLE = "07_handle";

    public const string TOOL_08_SCISSORS = "08_scissors";
    public const string TOOL_08_BUCKET = "08_bucket";
    public const string TOOL_08_BOLTCUTTERS = "08_boltcutters";
    public const string TOOL_08_SPHERE_1 = "08_sphere_1";
    public const string TOOL_08_SPHERE_2 = "08_sphere_2";
    public const string TOOL_08_SPHERE_3 = "08_sphere_3";
    public const string TOOL_08_RING = "08_ring";
    public const string TOOL_08_GROWTH_ACCELATOR = "08_growth_accelator";

    public const string TOOL_10_HATCH_RING = "10_hatch_ring";
    public const string TOOL_10_NAIL = "10_nail";
    public const string TOOL_10_PLANK = "10_plank";

    public const string TOOL_11_MAGNET = "11_magnet";
    public const string TOOL_11_CROWBAR = "11_crowbar";

    public const string TOOL_12_SCYTHE = "12_scythe";
    public const string TOOL_12_STAIRS = "12_stairs";
    public const string TOOL_12_SHOVEL = "12_shovel";
    public const string TOOL_12_SCREWDRIVER = "12_screwdriver";
    public const string TOOL_12_HAMMER = "12_hammer";

    public const string TOOL_14_FIRE_SIGN = "14_fire_sign";
    public const string TOOL_14_SNOWFLAKE_SIGN = "14_snowflake_sign";
    public const string TOOL_14_AQUALUNG = "14_aqualung";
    public const string TOOL_14_ICE_AXE = "14_ice_axe";

    public const string TOOL_15_NEEDLE = "15_needle";
    public const string TOOL_15_THREAD = "15_thread";
    public const string TOOL_15_BATTERIES = "15_batteries";
    public const string TOOL_15_BALLOON = "15_balloon";
    public const string TOOL_15_HANDLE = "15_handle";
    public const string TOOL_15_MECHANIC_MOUSE = "15_mechanic_mouse";

    /// <summary>
    /// Values are used exactly as spelled here. A comparison only matches a string with identical
    /// characters.
    /// </summary>
    public const string TOOL_16_EMPTY_BALLON = "16_empty_ballon";
    public const string TOOL_16_CAR_PART = "16_car_part";
    public const string TOOL_16_GLOVE = "16_glove";
    public const string TOOL_16_BOX_PUZZLE_PART = "16_box_puzzle_part";

    public const string TOOL_17_WRENCH = "17_wrench";
    public const string TOOL_17_VALVE = "17_valve";
    public const string TOOL_17_SCREWDRIVER = "17_screwdriver";
    public const string TOOL_17_MOUSE_KEY = "17_mouse_key";
    public const string TOOL_17_LAMPS = "17_lamps";
    public const string TOOL_17_DIVING_MASK = "17_diving_mask";
    public const string TOOL_17_SPHERE = "17_sphere";

    public const string TOOL_18_TOWING_CABLE = "18_towing_cable";
    public const string TOOL_18_STEEL_PLATE = "18_steel_plate";

    public const string TOOL_19_DRY_GRASS = "19_dry_grass";
    public const string TOOL_19_SHOE = "19_shoe";

    public const string TOOL_20_OIL_CAN = "20_oil_can";
    public const string TOOL_20_CHAIN_SAW = "20_chain_saw";

    public const string TOOL_21_RAG = "21_rag";

    public const string TOOL_22_STONES = "22_stones";
    public const string TOOL_22_ROPE = "22_rope";
    public const string TOOL_22_BONE = "22_bone";

    public const string TOOL_23_DAGGER = "23_dagger";

    public const string TOOL_24_ELECTRODE = "24_electrode";
    public const string TOOL_24_WELDING_APPARATUS = "24_welding_apparatus";
    public const string TOOL_24_BALLOON = "24_balloon";
    public const string TOOL_24_RING = "24_ring";
    public const string TOOL_24_FLASHLIGHT = "24_flashlight";

    public const string TOOL_25_BUOY_1 = "25_buoy_1";
    public const string TOOL_25_BUOY_2 = "25_buoy_2";
    public const string TOOL_25_IRON_ROD = "25_iron_rod";
    public const string TOOL_25_ROPE = "25_rope";

    public const string TOOL_27_MEDALLION_PARTS = "27_medallion_parts";

    public const string TOOL_28_HANDLE = "28_handle";
    public const string TOOL_28_FLIPPERS = "28_flippers";

    public const string TOOL_29_HOSE = "29_hose";
    public const string TOOL_29_SOLID_GREASE = "29_solid_grease";

    public const string TOOL_30_RAZOR = "30_razor";
    public const string TOOL_30_GREASE = "30_grease";
    public const string TOOL_30_CAN = "30_can";
    public const string TOOL_30_FLASHLIGHT = "30_flashlight";
    public const string TOOL_30_SLEEPING_PILLS = "30_sleeping_pills";

    public const string TOOL_31_FLASHLIGHT_LAMP = "31_flashlight_lamp";
    public const string TOOL_31_KEY = "31_key";
    public const string TOOL_31_KNIFE = "31_knife";
    public const string TOOL_31_SLEEPING_SAUSAGE = "31_sleeping_sausage";

    public const string TOOL_32_GARAGE_KEY = "32_garage_key";
    public const string TOOL_32_VALVE = "32_valve";
    public const string TOOL_32_LADDER = "32_ladder";

    public const string TOOL_33_PIN = "33_pin";
    public const string TOOL_33_BOARD = "33_board";
    public const string TOOL_33_GLASS = "33_glass";
    public const string TOOL_33_PICTURE_PART = "33_picture_part";
    public const string TOOL_33_SLINGSHOT = "33_slingshot";
    public const string TOOL_33_HANDLE = "33_handle";

    public const string TOOL_34_VANISH = "34_vanish";
    public const string TOOL_34_SAFE_PART = "34_safe_part";
    public const string TOOL_34_SOAP_BALL = "34_soap_ball";
    public const string TOOL_34_STEAMING_WATER = "34_steaming_water";
    public const string TOOL_34_LOCKET = "34_locket";

    public const string TOOL_35_COIN = "35_coin";
    public const string TOOL_36_CLOCK = "36_clock";

    /// <summary>
    /// Prefixes with three digits follow the same number-underscore-name pattern as the two-digit
    /// ones.
    /// </summary>
    public const string TOOL_102_OARLOCK = "102_oarlock";
    public const string TOOL_102_SLEEPING_DART = "102_sleeping_dart";
    public const string TOOL_102_TRANQUILIZER = "102_tranquilizer";
    
    public const string TOOL_103_LIAN = "103_lian";
    public const string TOOL_103_MIRROR_1 = "103_mirror_1";
    public const string TOOL_103_MIRROR_2 = "103_mirror_2";
    public const string TOOL_103_MIRROR_3 = "103_mirror_3";

    public const string TOOL_104_RAG = "104_rag";
    public const string TOOL_104_JARRYCAN = "104_jarrycan";
    public const string TOOL_104_PART_MIRROR = "104_part_mirror";

    public const string TOOL_105_TORCH = "105_torch";
    public const string TOOL_105_BURNING_TORCH = "105_burning_torch";

    public const string TOOL_106_FRIDGE_HANDLE = "106_fridge_handle";
    public const string TOOL_106_STONE = "106_stone";
    public const string TOOL_106_HOSE = "106_hose";

    public const string TOOL_108_GLASS_KNIFE = "108_glass_knife";
    public const string TOOL_108_HOOK = "108_hook";
    public const string TOOL_108_FUNNEL = "108_funnel";
    public const string TOOL_108_GASOLINE = "108_gasoline";
    public const string TOOL_108_START = "108_start";
    public const string TOOL_108_KEY = "108_key";
    public const string TOOL_108_KETTLE = "108_Kettle";
    public const string TOOL_108_KETTLE_OF_SNOW = "108_kettle_of_snow";
    public const string TOOL_109_STOVE_HANDLE = "109_stove_handle";
    public const string TOOL_109_SAL_AMMONIAC = "109_sal_ammoniac";
    
    public const string TOOL_110_CROWBAR = "110_crowbar";
    public const string TOOL_110_BOIL = "110_boil";
    public const string TOOL_110_PLIERS = "110_pliers";

}

/// <summary>
/// Like ToolTasksInfo, this is a serializable value type. Here a zoom name sits next to a zone
/// name, so one entry ties the two together with its own availability flag.
/// </summary>
[System.Serializable]
public struct ZoomsInfo
{
	public string zoomName;
	public string zoneName;

	public bool available;
}

namespace Actions {
    /// <summary>
    /// Holds the end point and the two control points of a cubic Bezier curve. A start point is not
    /// stored, so a cubic curve built from this has to take it from elsewhere. Without
    /// [System.Serializable], Unity does not serialize or show it in the Inspector.
    /// </summary>
    public struct BezierConfig {
        public Vector3 endPosition;
        public Vector3 controlPoint1;
        public Vector3 controlPoint2;
    }
}

namespace MG_Tools
{
    /// <summary>
    /// The members take the values Left=0, Right=1, Up=2, Down=3 and None=4. default(Direction) is
    /// therefore Left, not None, so an unassigned field reads as Left.
    /// </summary>
    public enum Direction { Left, Right, Up, Down, None }

    /// <summary>
    /// Contract for a rectangular grid of int cells that has both cell counts (height, width) and
    /// per-cell sizes in float units. Implementations supply all of the mapping between world
    /// positions and grid coordinates.
    /// </summary>
    public interface IField
    {
        int height { get; }
        int width { get; }

        float cellHeight { get; }
        float cellWidth { get; }

        /// <summary>
        /// A two-dimensional array whose value per cell is the int that the indexers return.
        /// </summary>
        int[,] map { get; }
        /// <summary>
        /// Arguments come in row-then-column order (yPos first). Swapping them reads a different
        /// cell, or goes out of range when height and width differ.
        /// </summary>
        int this[int yPos, int xPos] { get; }
        /// <summary>
        /// Same lookup as the two-int indexer, but it takes a Point instead of separate
        /// coordinates.
        /// </summary>
        int this[Point pos] { get; }

        Rect rect { get; }

        /// <summary>
        /// Initialization takes a BoxCollider, so an implementation gets its setup from that
        /// component. The contract does not set an order of calls, but Init is the only member that
        /// takes setup input.
        /// </summary>
        void Init(BoxCollider collider);
        int RevertCoordY(int val);
        Vector3 GetNearestPos(Point coord);
        Vector2 PositionOnField(Vector3 m_currentCoord);
        /// <summary>
        /// The plural-free parameter name m_currentCoord is shared with PositionOnField and
        /// GetCoordByDir. All three take a world-space Vector3 and return a field-side value.
        /// </summary>
        Point GetCoordByCenter(Vector3 m_currentCoord);
        bool IsInBounds(Point p);
        Point GetCoordByDir(Vector3 m_currentCoord, Direction dir);
        /// <summary>
        /// Besides a position and a direction, this takes an int type, so the answer can depend on
        /// that value as well as on the geometry.
        /// </summary>
        bool IsAllowDirection(Vector3 partPos, Direction dir, int type);
        /// <summary>
        /// Returns a Direction and also writes distance through ref. The caller must pass an
        /// assignable float variable and reads the second result from it after the call.
        /// </summary>
        Direction CurrDirection(Vector2 startPos, Vector2 nextPos, ref float distance);
        void ShowMap();

    }

    /// <summary>
    /// Generic contract for an ordered node list. A second list, path_curve, sits beside the main
    /// path, and both have public setters, so callers can replace either list outright.
    /// </summary>
    public interface IPath<T>
    { 

        List<T> path { get; set; }
        List<T> path_curve { get; set; }

        void Add(T m_node);
        /// <summary>
        /// The indexer has a setter as well as a getter, so implementations must allow nodes to be
        /// replaced by position, not only appended through Add.
        /// </summary>
        T this[int pos] { get; set; }
        /// <summary>
        /// Clear and Init are separate members. The contract leaves it to each implementation
        /// whether either one touches path, path_curve or both.
        /// </summary>
        void Clear();
        void Init();
    }

}
