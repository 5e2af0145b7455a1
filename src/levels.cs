/*
 * Maps each level name to the Unity scene asset path it is stored at. The table is built lazily:
 * the first List call runs Create, and every later call returns that same dictionary instance, so
 * all callers share it. Most names carry a numeric location prefix and sit in that location's
 * folder along with their zoom and variant scenes. Each path has the form
 * Assets/scenes/folder/name.unity.
 */
using System.Collections.Generic;

public static class Levels 
{
    
    
    #region Accesor
    
    /// <summary>
    /// Stays null until the first List call. After that it always points at the complete table.
    /// </summary>
    private static Dictionary<string, string> s_levelsList = null;
    /// <summary>
    /// Fills a local dictionary and stores it in the field only at the end, so the field never
    /// refers to a partly built table. Dictionary.Add throws ArgumentException on a duplicate key,
    /// so each name may appear only once. Adding a scene means adding one line here with a new key
    /// and its asset path.
    /// </summary>
    static void Create()
    {
		Dictionary<string,string> levels = new Dictionary<string, string>();
		
		// 00_intro and 01_clinic_street are the same strings the intro and street scripts pass to
		// App.LoadLevel and CreateLevelLink.
		levels.Add("00_intro","Assets/scenes/00_intro/00_intro.unity");
		levels.Add("01_clinic_street","Assets/scenes/01_clinic_street/01_clinic_street.unity");
		// Zoom scenes sit in their location's folder. For example, 01_zoom_car lives under
		// 01_clinic_street, not in a folder of its own.
		levels.Add("01_zoom_bag","Assets/scenes/01_clinic_street/01_zoom_bag.unity");
		levels.Add("01_zoom_car","Assets/scenes/01_clinic_street/01_zoom_car.unity");
		levels.Add("01_zoom_snow","Assets/scenes/01_clinic_street/01_zoom_snow.unity");
		levels.Add("02_clinic_entrance","Assets/scenes/02_clinic_entrance/02_clinic_entrance.unity");
		levels.Add("02_zoom_corner","Assets/scenes/02_clinic_entrance/02_zoom_corner.unity");
		levels.Add("02_zoom_door","Assets/scenes/02_clinic_entrance/02_zoom_door.unity");
		levels.Add("02_zoom_window","Assets/scenes/02_clinic_entrance/02_zoom_window.unity");
		levels.Add("03_corridor","Assets/scenes/03_corridor/03_corridor.unity");
		levels.Add("03_zoom_lift","Assets/scenes/03_corridor/03_zoom_lift.unity");
		// The five pocket zooms differ only in their numeric suffix, and all five share the
		// 03_corridor folder.
		levels.Add("03_zoom_pocket_1","Assets/scenes/03_corridor/03_zoom_pocket_1.unity");
		levels.Add("03_zoom_pocket_2","Assets/scenes/03_corridor/03_zoom_pocket_2.unity");
		levels.Add("03_zoom_pocket_3","Assets/scenes/03_corridor/03_zoom_pocket_3.unity");
		levels.Add("03_zoom_pocket_4","Assets/scenes/03_corridor/03_zoom_pocket_4.unity");
		levels.Add("03_zoom_pocket_5","Assets/scenes/03_corridor/03_zoom_pocket_5.unity");
		levels.Add("03_zoom_reception","Assets/scenes/03_corridor/03_zoom_reception.unity");
		levels.Add("03_zoom_tim_case","Assets/scenes/03_corridor/03_zoom_tim_case.unity");
		levels.Add("04_tim_room_entrance","Assets/scenes/04_tim_room_entrance/04_tim_room_entrance.unity");
		levels.Add("04_zoom_ballon","Assets/scenes/04_tim_room_entrance/04_zoom_ballon.unity");
		levels.Add("04_zoom_door","Assets/scenes/04_tim_room_entrance/04_zoom_door.unity");
		levels.Add("04_zoom_holster","Assets/scenes/04_tim_room_entrance/04_zoom_holster.unity");
		levels.Add("04_zoom_poster","Assets/scenes/04_tim_room_entrance/04_zoom_poster.unity");
		levels.Add("04_zoom_shelf","Assets/scenes/04_tim_room_entrance/04_zoom_shelf.unity");
		levels.Add("05_tim_room","Assets/scenes/05_tim_room/05_tim_room.unity");
		levels.Add("05_zoom_bedside_table","Assets/scenes/05_tim_room/05_zoom_bedside_table.unity");
		levels.Add("05_zoom_tim","Assets/scenes/05_tim_room/05_zoom_tim.unity");
		// Scenes with mg in the name get their own folder, as 06_mg_chess does here, while the
		// neighbouring zooms stay under 06_dreamworld_1.
		levels.Add("06_dreamworld_1","Assets/scenes/06_dreamworld_1/06_dreamworld_1.unity");
		levels.Add("06_zoom_bell","Assets/scenes/06_dreamworld_1/06_zoom_bell.unity");
		levels.Add("06_zoom_chess_board","Assets/scenes/06_dreamworld_1/06_zoom_chess_board.unity");
		levels.Add("06_zoom_curtain","Assets/scenes/06_dreamworld_1/06_zoom_curtain.unity");
		levels.Add("06_zoom_hole","Assets/scenes/06_dreamworld_1/06_zoom_hole.unity");
		levels.Add("06_mg_chess","Assets/scenes/06_mg_chess/06_mg_chess.unity");
		// 06_zoom_handle is stored under 06_mg_platforms rather than 06_dreamworld_1. The numeric
		// prefix alone does not tell which folder a scene is in.
		levels.Add("06_zoom_handle","Assets/scenes/06_mg_platforms/06_zoom_handle.unity");
		levels.Add("06_mg_platforms","Assets/scenes/06_mg_platforms/06_mg_platforms.unity");
		levels.Add("07_tv","Assets/scenes/07_tv/07_tv.unity");
		// A name with the _ho suffix shares its base scene's folder, as 07_tv_ho sits beside
		// 07_tv.
		levels.Add("07_tv_ho","Assets/scenes/07_tv/07_tv_ho.unity");
		levels.Add("07_zoom_mask","Assets/scenes/07_tv/07_zoom_mask.unity");
		levels.Add("07_zoom_panel","Assets/scenes/07_tv/07_zoom_panel.unity");
		levels.Add("07_zoom_tv_table","Assets/scenes/07_tv/07_zoom_tv_table.unity");
		levels.Add("07_zoom_wire","Assets/scenes/07_tv/07_zoom_wire.unity");
		levels.Add("08_dreamworld_2","Assets/scenes/08_dreamworld_2/08_dreamworld_2.unity");
		levels.Add("08_zoom_boat","Assets/scenes/08_dreamworld_2/08_zoom_boat.unity");
		levels.Add("08_zoom_post","Assets/scenes/08_dreamworld_2/08_zoom_post.unity");
		levels.Add("08_zoom_sphere","Assets/scenes/08_dreamworld_2/08_zoom_sphere.unity");
		// Green variants have separate folders that hold their own zooms, so 08_zoom_bouy and
		// 08_zoom_whirpool live under 08_dreamworld_2_green.
		levels.Add("08_dreamworld_2_green","Assets/scenes/08_dreamworld_2_green/08_dreamworld_2_green.unity");
		// Keys must be looked up exactly as written. For example, this key is 08_zoom_bouy, while
		// the later one is 25_zoom_buoy.
		levels.Add("08_zoom_bouy","Assets/scenes/08_dreamworld_2_green/08_zoom_bouy.unity");
		levels.Add("08_zoom_whirpool","Assets/scenes/08_dreamworld_2_green/08_zoom_whirpool.unity");
		// The order of Add calls does not affect lookups. Dictionary enumeration order is not
		// guaranteed, so code that lists levels should not rely on this sequence.
		levels.Add("09_mg_masks","Assets/scenes/09_mg_masks/09_mg_masks.unity");
		levels.Add("09_stairway","Assets/scenes/09_stairway/09_stairway.unity");
		levels.Add("09_zoom_post","Assets/scenes/09_stairway/09_zoom_post.unity");
		levels.Add("09_stairway_green","Assets/scenes/09_stairway_green/09_stairway_green.unity");
		levels.Add("09_zoom_flower_left","Assets/scenes/09_stairway_green/09_zoom_flower_left.unity");
		levels.Add("09_zoom_flower_right","Assets/scenes/09_stairway_green/09_zoom_flower_right.unity");
		levels.Add("10_swamp","Assets/scenes/10_swamp/10_swamp.unity");
		levels.Add("10_zoom_bridge","Assets/scenes/10_swamp/10_zoom_bridge.unity");
		levels.Add("10_zoom_post","Assets/scenes/10_swamp/10_zoom_post.unity");
		levels.Add("11_mill_street","Assets/scenes/11_mill_street/11_mill_street.unity");
		levels.Add("11_zoom_gutter","Assets/scenes/11_mill_street/11_zoom_gutter.unity");
		levels.Add("11_zoom_lock","Assets/scenes/11_mill_street/11_zoom_lock.unity");
		levels.Add("11_zoom_post","Assets/scenes/11_mill_street/11_zoom_post.unity");
		levels.Add("11_zoom_wheel","Assets/scenes/11_mill_street/11_zoom_wheel.unity");
		levels.Add("12_mill_inside","Assets/scenes/12_mill_inside/12_mill_inside.unity");
		levels.Add("12_mill_inside_ho","Assets/scenes/12_mill_inside/12_mill_inside_ho.unity");
		levels.Add("12_zoom_box","Assets/scenes/12_mill_inside/12_zoom_box.unity");
		levels.Add("12_zoom_scythe","Assets/scenes/12_mill_inside/12_zoom_scythe.unity");
		levels.Add("12_zoom_stairs","Assets/scenes/12_mill_inside/12_zoom_stairs.unity");
		// 13_dreamworld_3 is a single scene with no zooms listed.
		levels.Add("13_dreamworld_3","Assets/scenes/13_dreamworld_3/13_dreamworld_3.unity");
		levels.Add("14_center_altar","Assets/scenes/14_center_altar/14_center_altar.unity");
		levels.Add("14_zoom_aqualung","Assets/scenes/14_center_altar/14_zoom_aqualung.unity");
		levels.Add("14_zoom_left","Assets/scenes/14_center_altar/14_zoom_left.unity");
		levels.Add("14_zoom_right","Assets/scenes/14_center_altar/14_zoom_right.unity");
		levels.Add("14_mg_rings","Assets/scenes/14_mg_rings/14_mg_rings.unity");
		levels.Add("15_tiny_room","Assets/scenes/15_tiny_room/15_tiny_room.unity");
		levels.Add("15_zoom_car","Assets/scenes/15_tiny_room/15_zoom_car.unity");
		levels.Add("15_zoom_car_door","Assets/scenes/15_tiny_room/15_zoom_car_door.unity");
		levels.Add("15_zoom_chair","Assets/scenes/15_tiny_room/15_zoom_chair.unity");
		levels.Add("15_zoom_mousetrap","Assets/scenes/15_tiny_room/15_zoom_mousetrap.unity");
		levels.Add("15_zoom_table","Assets/scenes/15_tiny_room/15_zoom_table.unity");
		levels.Add("15_zoom_tim_cat","Assets/scenes/15_tiny_room/15_zoom_tim_cat.unity");
		levels.Add("16_tiny_stairs","Assets/scenes/16_tiny_stairs/16_tiny_stairs.unity");
		levels.Add("16_tiny_stairs_ho","Assets/scenes/16_tiny_stairs/16_tiny_stairs_ho.unity");
		levels.Add("16_zoom_car","Assets/scenes/16_tiny_stairs/16_zoom_car.unity");
		levels.Add("16_zoom_table","Assets/scenes/16_tiny_stairs/16_zoom_table.unity");
		levels.Add("16_zoom_wall","Assets/scenes/16_tiny_stairs/16_zoom_wall.unity");
		levels.Add("17_mg_net","Assets/scenes/17_mg_net/17_mg_net.unity");
		levels.Add("17_tiny_attic","Assets/scenes/17_tiny_attic/17_tiny_attic.unity");
		levels.Add("17_zoom_box","Assets/scenes/17_tiny_attic/17_zoom_box.unity");
		levels.Add("17_zoom_floor","Assets/scenes/17_tiny_attic/17_zoom_floor.unity");
		levels.Add("17_zoom_machine","Assets/scenes/17_tiny_attic/17_zoom_machine.unity");
		levels.Add("17_zoom_sphere","Assets/scenes/17_tiny_attic/17_zoom_sphere.unity");
		levels.Add("18_road","Assets/scenes/18_road/18_road.unity");
		levels.Add("18_zoom_post","Assets/scenes/18_road/18_zoom_post.unity");
		levels.Add("18_zoom_road","Assets/scenes/18_road/18_zoom_road.unity");
		levels.Add("19_cliff","Assets/scenes/19_cliff/19_cliff.unity");
		levels.Add("19_zoom_stones","Assets/scenes/19_cliff/19_zoom_stones.unity");
		levels.Add("20_landsleep","Assets/scenes/20_landsleep/20_landsleep.unity");
		levels.Add("20_landsleep_ho","Assets/scenes/20_landsleep/20_landsleep_ho.unity");
		levels.Add("20_zoom_stones","Assets/scenes/20_landsleep/20_zoom_stones.unity");
		levels.Add("21_cave_street","Assets/scenes/21_cave_street/21_cave_street.unity");
		levels.Add("21_zoom_stone","Assets/scenes/21_cave_street/21_zoom_stone.unity");
		levels.Add("21_zoom_tusks","Assets/scenes/21_cave_street/21_zoom_tusks.unity");
		levels.Add("22_cave","Assets/scenes/22_cave/22_cave.unity");
		levels.Add("22_zoom_bones","Assets/scenes/22_cave/22_zoom_bones.unity");
		levels.Add("22_zoom_fireplace","Assets/scenes/22_cave/22_zoom_fireplace.unity");
		levels.Add("22_zoom_hole","Assets/scenes/22_cave/22_zoom_hole.unity");
		levels.Add("22_zoom_wall","Assets/scenes/22_cave/22_zoom_wall.unity");
		// Keys are compared case-sensitively by the default comparer. 23_Batiscaf and
		// 23_zoom_Rocks need their capitals, while 24_batiscaf_close is all lowercase.
		levels.Add("23_Batiscaf","Assets/scenes/23_Batiscaf/23_Batiscaf.unity");
		levels.Add("23_zoom_Rocks","Assets/scenes/23_Batiscaf/23_zoom_Rocks.unity");
		levels.Add("24_batiscaf_close","Assets/scenes/24_batiscaf_close/24_batiscaf_close.unity");
		// The two handle zooms differ only by their final digit.
		levels.Add("24_zoom_bat_handle_1","Assets/scenes/24_batiscaf_close/24_zoom_bat_handle_1.unity");
		levels.Add("24_zoom_bat_handle_2","Assets/scenes/24_batiscaf_close/24_zoom_bat_handle_2.unity");
		levels.Add("24_zoom_tim","Assets/scenes/24_batiscaf_close/24_zoom_tim.unity");
		levels.Add("24_zoom_welding_apparatus","Assets/scenes/24_batiscaf_close/24_zoom_welding_apparatus.unity");
		levels.Add("25_old_ship","Assets/scenes/25_old_ship/25_old_ship.unity");
		levels.Add("25_old_ship_ho","Assets/scenes/25_old_ship/25_old_ship_ho.unity");
		levels.Add("25_zoom_boat","Assets/scenes/25_old_ship/25_zoom_boat.unity");
		levels.Add("25_zoom_buoy","Assets/scenes/25_old_ship/25_zoom_buoy.unity");
		levels.Add("26_water_surface","Assets/scenes/26_water_surface/26_water_surface.unity");
		levels.Add("26_zoom_cap","Assets/scenes/26_water_surface/26_zoom_cap.unity");
		levels.Add("27_dump","Assets/scenes/27_dump/27_dump.unity");
		levels.Add("27_zoom_book","Assets/scenes/27_dump/27_zoom_book.unity");
		levels.Add("27_zoom_fridge","Assets/scenes/27_dump/27_zoom_fridge.unity");
		levels.Add("27_zoom_box","Assets/scenes/27_dump/27_zoom_box.unity");
		levels.Add("28_entrance","Assets/scenes/28_entrance/28_entrance.unity");
		// This key and 33_zoom_dor below are spelled as they stand. A lookup with any other
		// spelling will not find them.
		levels.Add("28_zoom_tresh","Assets/scenes/28_entrance/28_zoom_tresh.unity");
		levels.Add("28_mg_barrel","Assets/scenes/28_mg_barrel/28_mg_barrel.unity");
		levels.Add("29_childhood_home","Assets/scenes/29_childhood_home/29_childhood_home.unity");
		levels.Add("29_zoom_garbage","Assets/scenes/29_childhood_home/29_zoom_garbage.unity");
		levels.Add("29_zoom_gate","Assets/scenes/29_childhood_home/29_zoom_gate.unity");
		levels.Add("29_zoom_window","Assets/scenes/29_childhood_home/29_zoom_window.unity");
		// 30_childhood_garage has the longest group: one _ho variant and five zooms, all in one
		// folder.
		levels.Add("30_childhood_garage","Assets/scenes/30_childhood_garage/30_childhood_garage.unity");
		levels.Add("30_childhood_garage_ho","Assets/scenes/30_childhood_garage/30_childhood_garage_ho.unity");
		levels.Add("30_zoom_baloon","Assets/scenes/30_childhood_garage/30_zoom_baloon.unity");
		levels.Add("30_zoom_fireburner","Assets/scenes/30_childhood_garage/30_zoom_fireburner.unity");
		levels.Add("30_zoom_hole","Assets/scenes/30_childhood_garage/30_zoom_hole.unity");
		levels.Add("30_zoom_medical_kit","Assets/scenes/30_childhood_garage/30_zoom_medical_kit.unity");
		levels.Add("30_zoom_wheel","Assets/scenes/30_childhood_garage/30_zoom_wheel.unity");
		levels.Add("31_childhood_room","Assets/scenes/31_childhood_room/31_childhood_room.unity");
		levels.Add("31_childhood_room_ho","Assets/scenes/31_childhood_room/31_childhood_room_ho.unity");
		levels.Add("31_zoom_basket","Assets/scenes/31_childhood_room/31_zoom_basket.unity");
		levels.Add("31_zoom_bed","Assets/scenes/31_childhood_room/31_zoom_bed.unity");
		levels.Add("32_childhood_tree","Assets/scenes/32_childhood_tree/32_childhood_tree.unity");
		levels.Add("32_zoom_ground","Assets/scenes/32_childhood_tree/32_zoom_ground.unity");
		levels.Add("32_zoom_mailbox","Assets/scenes/32_childhood_tree/32_zoom_mailbox.unity");
		levels.Add("33_hotel_room","Assets/scenes/33_hotel_room/33_hotel_room.unity");
		levels.Add("33_zoom_bed","Assets/scenes/33_hotel_room/33_zoom_bed.unity");
		levels.Add("33_zoom_dor","Assets/scenes/33_hotel_room/33_zoom_dor.unity");
		levels.Add("33_zoom_picture","Assets/scenes/33_hotel_room/33_zoom_picture.unity");
		levels.Add("33_zoom_pillow","Assets/scenes/33_hotel_room/33_zoom_pillow.unity");
		levels.Add("33_zoom_window","Assets/scenes/33_hotel_room/33_zoom_window.unity");
		levels.Add("34_bathroom","Assets/scenes/34_bathroom/34_bathroom.unity");
		levels.Add("34_bathroom_ho","Assets/scenes/34_bathroom/34_bathroom_ho.unity");
		levels.Add("34_zoom_locker","Assets/scenes/34_bathroom/34_zoom_locker.unity");
		levels.Add("34_zoom_sink","Assets/scenes/34_bathroom/34_zoom_sink.unity");
		levels.Add("35_carnice","Assets/scenes/35_carnice/35_carnice.unity");
		// 36_se_final is the last entry in the 0–36 range. Numbering resumes at 101 with a
		// separate set of folders.
		levels.Add("36_se_final","Assets/scenes/36_se_final/36_se_final.unity");
		levels.Add("36_zoom_table","Assets/scenes/36_se_final/36_zoom_table.unity");
		// From here the keys use three-digit prefixes. There is no 103 entry, and 102, 104 and 105
		// carry the green suffix in both key and folder.
		levels.Add("101_hospital","Assets/scenes/101_hospital/101_hospital.unity");
		levels.Add("102_dreamworld_green","Assets/scenes/102_dreamworld_green/102_dreamworld_green.unity");
		levels.Add("102_zoom_boat","Assets/scenes/102_dreamworld_green/102_zoom_boat.unity");
		levels.Add("104_dump_green","Assets/scenes/104_dump_green/104_dump_green.unity");
		levels.Add("105_entrance_green","Assets/scenes/105_entrance_green/105_entrance_green.unity");
		// The three cocoon zooms and the spider-hole zoom share the 106_spiders folder.
		levels.Add("106_spiders","Assets/scenes/106_spiders/106_spiders.unity");
		levels.Add("106_zoom_cocon_1","Assets/scenes/106_spiders/106_zoom_cocon_1.unity");
		levels.Add("106_zoom_cocon_2","Assets/scenes/106_spiders/106_zoom_cocon_2.unity");
		levels.Add("106_zoom_cocon_3","Assets/scenes/106_spiders/106_zoom_cocon_3.unity");
		levels.Add("106_zoom_spiderhole","Assets/scenes/106_spiders/106_zoom_spiderhole.unity");
		levels.Add("107_polar","Assets/scenes/107_polar/107_polar.unity");
		levels.Add("108_barrack_street","Assets/scenes/108_barrack_street/108_barrack_street.unity");
		levels.Add("108_zoom_ladder","Assets/scenes/108_barrack_street/108_zoom_ladder.unity");
		levels.Add("108_zoom_window","Assets/scenes/108_barrack_street/108_zoom_window.unity");
		levels.Add("109_barrack_inside","Assets/scenes/109_barrack_inside/109_barrack_inside.unity");
		levels.Add("109_zoom_table","Assets/scenes/109_barrack_inside/109_zoom_table.unity");
		levels.Add("110_antenna","Assets/scenes/110_antenna/110_antenna.unity");
		levels.Add("110_zoom_wire","Assets/scenes/110_antenna/110_zoom_wire.unity");
		// The final group ends with the 111_snowmobile zooms. Any new entry goes before the
		// assignment below so it is present when the table is published.
		levels.Add("111_snowmobile","Assets/scenes/111_snowmobile/111_snowmobile.unity");
		levels.Add("111_zoom_door","Assets/scenes/111_snowmobile/111_zoom_door.unity");
		levels.Add("111_zoom_gas_tank","Assets/scenes/111_snowmobile/111_zoom_gas_tank.unity");
		levels.Add("111_zoom_cockpit","Assets/scenes/111_snowmobile/111_zoom_cockpit.unity");
    
        // Assigned last, so the field becomes non-null only when every entry is in place.
        s_levelsList = levels;
    }
    
    /// <summary>
    /// On the first call it builds the table, and every later call returns the same object without
    /// rebuilding. Reading an unknown name through the indexer throws KeyNotFoundException, while
    /// TryGetValue or ContainsKey return false instead. Changes a caller makes to the returned
    /// dictionary are seen by every later caller.
    /// </summary>
    public static Dictionary<string, string> List()
    {
        // This null check is the only thing that triggers Create. Once the field is set, Create is
        // not called again.
        if (s_levelsList == null)
        {
            Create();
        }
    
        return s_levelsList;
    }
    
        #endregion
    
} // EndClass
