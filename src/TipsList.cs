using UnityEngine;

/// <summary>
/// All members are compile-time string constants, so callers can use them as switch case labels and
/// attribute arguments, which static readonly fields would not allow. The string value is what gets
/// compared at run time, not the field name, so a field can be renamed freely but a value cannot be
/// changed without changing every place that produces or matches it.
/// </summary>
public static class TipsList
{
	/// <summary>
	/// Each value must stay unique across the whole class. Two equal values used in one string
	/// switch are a compile error, and anywhere else they cannot be told apart.
	/// </summary>
	public const string TIP_NOT_TIP                             = "not_tip";
	public const string TIP_GLOBAL_HINT_EMPTY                   = "global_hint_empty";

	/// <summary>
	/// Numbered variants such as _1, _2 and _3 are separate keys, not an index. Code that wants to
	/// walk them has to list each one explicitly, because nothing here builds a key from a counter.
	/// </summary>
	public const string TIP_WRONG_TOOL_1                        = "wrong_tool_1";
	public const string TIP_WRONG_TOOL_2                        = "wrong_tool_2";
	public const string TIP_WRONG_TOOL_3                        = "wrong_tool_3";
	public const string TIP_INCOMPLETE_TOOL                     = "incomplete_tool";
	public const string TIP_NOT_ALL_ZONES_VISITED               = "not_all_zones_visited";

	/// <summary>
	/// These general keys carry no scene prefix, unlike the per-level keys below. That keeps them
	/// apart from any value that starts with digits.
	/// </summary>
	public const string TIP_HINT_BEING_COOLDOWNED               = "hint_being_cooldowned";
	public const string TIP_SKIP_BEING_COOLDOWNED               = "skip_being_cooldowned";
	public const string TIP_CLOCK_NO_PARTS                      = "clock_no_parts";


	//level 1
	public const string TIP_01_FIRST_VISIT                      = "01_first_visit";								// 0. Первый заход на локацию
	public const string TIP_01_CLICK_SIGN_BEFORE_DIALOG_LAURA   = "01_click_sign_before_dialog_laura";			// 1. Клик по вывеске до диалога с Лорой
	public const string TIP_01_CLICK_SIGN_BEFORE_DIALOG_LAURA1  = "01_click_sign_before_dialog_laura1";			// 2. Клик по вывеске до диалога с Лорой 1
	public const string TIP_01_CLICK_SIGN_BEFORE_DIALOG_LAURA2  = "01_click_sign_before_dialog_laura2";			// 3. Клик по вывеске до диалога с Лорой 2 
	public const string TIP_01_CLICK_SIGN_AFTER_DIALOG_LAURA1   = "01_click_sign_after_dialog_laura1";			// 4. Клик по вывеске после диалога с Лорой 1
	public const string TIP_01_CLICK_SIGN_AFTER_DIALOG_LAURA2   = "01_click_sign_after_dialog_laura2";			// 5. Клик по вывеске после диалога с Лорой 2
	public const string TIP_01_ZOOM_CAR_CLOSED_DOOR             = "01_zoom_car_closed_door";					// 6. Зум по запертой двери машины
	/// <summary>
	/// A bare name and the same name ending in 1 are different strings. "01_zoom_car_closed_door"
	/// and "01_zoom_car_closed_door1" match nothing in each other.
	/// </summary>
	public const string TIP_01_ZOOM_CAR_CLOSED_DOOR1            = "01_zoom_car_closed_door1";					// 8. Зум по запертой двери машины 1 раз
	public const string TIP_01_ZOOM_BAG_CLOSED_BAG              = "01_zoom_bag_closed_bag";						// 9. Клик по баулу перед получением ключа
	public const string TIP_01_ZOOM_SNOW                        = "01_zoom_snow";								// 10. Клик по снегу до того как взяли лопату
	public const string TIP_01_ZOOM_SNOW_CLICK_BY_SHOVEL        = "01_zoom_snow_click_by_shovel";				// 11. Клик по снегу при наличии лопаты


	//level 2
	public const string TIP_02_FISRT_MONOLOG_LAURA              = "02_fisrt_monolog_laura";
	public const string TIP_02_MONOLOG_LAURA_AFTER_OPEN_DOOR    = "02_monolog_laura_after_open_door";			// 1. Монолог Лоры после первого открытия двери
	public const string TIP_02_AFTER_MOVIE_STOP_TIME            = "02_after_movie_stop_time";
	public const string TIP_02_AFTER_MONOLOG_LAURA              = "02_after_monolog_laura";						// 3. После монолога Лоры
	/// <summary>
	/// These keys are separate values that share one stem and differ only in their trailing digit.
	/// </summary>
	public const string TIP_02_CLICK_LAURA_AFTER_TALK_WITH_HER  = "02_click_laura_after_talk_with_her";			// 4. Клик по Тиму после разговора с ней
	public const string TIP_02_CLICK_LAURA_AFTER_TALK_WITH_HER1 = "02_click_laura_after_talk_with_her1";			// 5. Клик по Тиму после разговора с ней
	public const string TIP_02_CLICK_LAURA_AFTER_TALK_WITH_HER2 = "02_click_laura_after_talk_with_her2";			// 6. Клик по Тиму после разговора с ней
	public const string TIP_02_CLICK_LAURA_AFTER_TALK_WITH_HER3 = "02_click_laura_after_talk_with_her3";			// 7. Клик по Тиму после отхода камеры
	public const string TIP_02_CLICK_LAURA_AFTER_STOP_TIME      = "02_click_laura_after_stop_time";				// 8. Клик по Тиму после отхода камеры
	public const string TIP_02_ZOOM_DOOR_CLOSED_DOOR            = "02_zoom_door_closed_door";					// 9. Зум по закрытой двери
	public const string TIP_02_ZOOM_DOOR_CLOSED_DOOR1           = "02_zoom_door_closed_door1";					// 10. Зум по закрытой двери 1
	public const string TIP_02_ZOOM_DOOR_CLOSED_DOOR2           = "02_zoom_door_closed_door2";					// 11. Зум по закрытой двери 2
	public const string TIP_02_ZOOM_WINDOW                     = "02_zoom_window";								// 12. Зум на прямоугольник валыпрота
	public const string TIP_02_ZOOM_CORNER_SHOVEL 	            = "02_zoom_corner_shovel";						// 13. Зум по лопате до взятия ее
	public const string TIP_02_ZOOM_PHOTO_TIP1                 = "02_zoom_photo_tip1";							// 14. Подсказки на зуме фоточки - Тим
	public const string TIP_02_ZOOM_PHOTO_TIP2                 = "02_zoom_photo_tip2";							// 15. Подсказки на зуме фоточки - Лора
	public const string TIP_02_ZOOM_PHOTO_TIP3                 = "02_zoom_photo_tip3";							// 16. Подсказки на зуме фоточки - Крос


	//level 3
	public const string TIP_03_FIRST_VISIT                      = "03_first_visit";								// 0. Первый заход на локацию
	public const string TIP_03_ZOOM_LIFT_CLOSED_DOOR            = "03_zoom_lift_closed_door";					// 1. Зум по двери лифта (Нужна лопата)
	public const string TIP_03_ZOOM_LIFT_CLOSED_DOOR1           = "03_zoom_lift_closed_door1";					// 2. Зум по двери лифта (Нужен кислород)
	public const string TIP_03_ZOOM_LIFT_CLOSED_DOOR2           = "03_zoom_lift_closed_door2";					// 3. Зум по двери лифта (Нужен пинцет)
	/// <summary>
	/// A key can hold more than one condition in its name. This one is still a single plain string,
	/// and nothing splits or parses it in this class.
	/// </summary>
	public const string TIP_03_ZOOM_LIFT_CLOSED_DOOR_BY_EMPTY_PILLOW = "03_zoom_lift_closed_door_by_empty_pillow";	// 4. Зум по двери лифта (Нужен пинцет)
	public const string TIP_03_ZOOM_LIFT_CLOSED_DOOR_BY_EMPTY_PILLOW1 = "03_zoom_lift_closed_door_by_empty_pillow1";// 5. Зум по двери лифта (Нужен пинцет)
	public const string TIP_03_ZOOM_LIFT_APPLY_OXYGEN_CADDY     = "03_zoom_lift_apply_oxygen_caddy";			// 6. Клик пинцетом по кислородному баллону в комнате
	public const string TIP_03_ZOOM_LIFT_DOCTOR_BY_WRONG_CARD   = "03_zoom_lift_doctor_by_wrong_card";			// 7. Зум По трупу до преключения камер
	public const string TIP_03_ZOOM_LIFT_FIND_TRUE_CARD         = "03_zoom_lift_find_true_card";				// 8. Зум По трупу после преключения камер
	public const string TIP_03_ZOOM_POCKET_1                    = "03_zoom_pocket_1";							// 9. Зум по в доктором, кнопка как достать карту
	public const string TIP_03_ZOOM_POCKET_2                    = "03_zoom_pocket_2";							// 10. Зум по кармашку куда можно положить лекарство
	public const string TIP_03_ZOOM_TIM_CASE                    = "03_zoom_tim_case";							// 11. Зум по сумке у Тима до взятия карты
	public const string TIP_03_ZOOM_POCKET_3                    = "03_zoom_pocket_3";							// 12. Зум по карману с лекарством
	public const string TIP_03_ZOOM_POCKET_5                    = "03_zoom_pocket_5";							// 13. Зум по карману с лекарством


	//level 4
	public const string TIP_04_FIRST_VISIT                      = "04_first_visit";								// 0. Первый заход на локацию
	public const string TIP_04_CLICK_COP                        = "04_click_cop";								// 1. Зум на полицейского
	public const string TIP_04_AFTER_CUTSCENE_TV                = "04_after_cutscene_tv";						// 2. Зум на телевизор
	public const string TIP_04_CLICK_TV_AFTER_CUTSCENE         	= "04_click_tv_after_cutscene";					// 3. Клик по телевизору после кат-сцены
	public const string TIP_04_CLICK_TV_AFTER_CUTSCENE1         = "04_click_tv_after_cutscene1";				// 4. Клик по телевизору после кат-сцены 1
	public const string TIP_04_CLICK_TV_AFTER_CUTSCENE2         = "04_click_tv_after_cutscene2";				// 4. Клик по телевизору после кат-сцены 2
	public const string TIP_04_DOOR_CLOCK                       = "04_door_clock";								// 6. Клик по двери (до получения часов)
	public const string TIP_04_ZOOM_DOOR_LOCK                   = "04_zoom_door_lock";							// 7. Зум на дверь в объекте без лошадок
	public const string TIP_04_ZOOM_DOOR_LOCK1                  = "04_zoom_door_lock1";							// 8. Зум на дверь в объекте без лошадок 1
	public const string TIP_04_ZOOM_BALLON_WITHOUT_PILLOW       = "04_zoom_ballon_without_pillow";				// 9. Зум на лампоску без подушки
	public const string TIP_04_ZOOM_BALLON_WITHOUT_PILLOW1      = "04_zoom_ballon_without_pillow1";				// 10. Зум на лампоску без подушки 1
	public const string TIP_04_ZOOM_BALLON_WITHOUT_VALVE        = "04_zoom_ballon_without_valve";				// 11. Зум на лампоску без клапана
	public const string TIP_04_ZOOM_PALLON_APPLY_PILLOW         = "04_zoom_pallon_apply_pillow";				// 12. Нажатие на лампоску с подушкой
	public const string TIP_04_ZOOM_POSTER                      = "04_zoom_poster";								// 13. Зум на плакат
	public const string TIP_04_ZOOM_SHELF_LOCK_1                = "04_zoom_shelf_lock_1";						// 14. Открывает пачку лошадок
	public const string TIP_04_ZOOM_SHELF_LOCK_2                = "04_zoom_shelf_lock_2";						// 15. Нажатие на замочек шкафа со взрывчаткой
	public const string TIP_04_ZOOM_DOOR_APPLY_CARD             = "04_zoom_door_apply_card";					// 16. Нажатие на карту перед открытой дверью




	//level 5
	public const string TIP_05_FIRST_VISIT                      = "05_first_visit";								// 0. Первый заход на локацию
	public const string TIP_05_LAURA_CAME                       = "05_laura_came";								// 1. Если пришла Лора
	public const string TIP_05_BLINK_MACHINE                    = "05_blink_machine";							// 2. Когда включают машину
	public const string TIP_05_VIDEOCAMERA                      = "05_videocamera";								// 3. Лазер на видеокамере
	public const string TIP_05_BEDSIDE_TABLE                    = "05_bedside_table";							// 4. Зум на тумбочку до получения ключа
	public const string TIP_05_ZOOM_BEDSIDE_TABLE_WITHOUT_ALL   = "05_zoom_bedside_table_without_all";			// 5. Зум на тумбочку после получения ключа
	public const string TIP_05_ZOOM_BEDSIDE_TABLE_WITHOUT_KEY   = "05_zoom_bedside_table_without_key";			// 6. Зум на тумбочку без ключа
	public const string TIP_05_ZOOM_BEDSIDE_TABLE_WITHOUT_BELL  = "05_zoom_bedside_table_without_bell";			// 7. Зум на тумбочку без колоколов
	public const string TIP_05_ZOOM_TIM_CLICK_TIM               = "05_zoom_tim_click_tim";						// 8. Клик по Тиму


	//level 6
	public const string TIP_06_FIRST_VISIT                      = "06_first_visit";								// 0. Первый заход на локацию
	public const string TIP_06_AFTER_BENNY_RAN_AWAY             = "06_after_benny_ran_away";					// 1. После убегания Бенни
	public const string TIP_06_ZOOM_BELL_CLICK_ROPE             = "06_zoom_bell_click_rope";					// 2. Колоколы: Клик по веревке
	public const string TIP_06_ZOOM_BELL_CLICK_ROPE1            = "06_zoom_bell_click_rope1";					// 3. Колоколы: Клик по веревке 1
	public const string TIP_06_ZOOM_LOCKET_CLICK_SLOT           = "06_zoom_locket_click_slot";					// 4. Кликнуть по прорези в медальоне
	public const string TIP_06_ZOOM_LOCKET_CLICK_SLOT1          = "06_zoom_locket_click_slot1";					// 5. Кликнуть по прорези в медальоне 1
	public const string TIP_06_ZOOM_LOCKET_CLICK_CORD           = "06_zoom_locket_click_cord";					// 6. Кликнуть по длинной цепочке
	public const string TIP_06_ZOOM_HANDLE_CLICK_SLOT           = "06_zoom_handle_click_slot";					// 7. Ручка на снегоуборщиуе
	public const string TIP_06_ZOOM_HOLE_WITHOUT_RING           = "06_zoom_hole_without_ring";					// 8. Дырка под кольцо без кольца
	public const string TIP_06_MG_CHESS_NO_QUEENS               = "06_mg_chess_no_queens";						// 9. Минигра в шахматы без дам
	



	//level 7
	public const string TIP_07_CLICK_ON_TV                      = "07_click_on_tv";								// 0. Клик по телевизору до того как сделать пару шагов
	public const string TIP_07_CLICK_ON_TV1                     = "07_click_on_tv1";							// 1. Клик по телевизору после того как сделать пару шагов
	public const string TIP_07_BEAR_SEAM                        = "07_bear_seam";								// 2. Клик по швам у мишки
	public const string TIP_07_ZOOM_TV_TABLE_LOCKED             = "07_zoom_tv_table_locked";					// 3. Клик по прямоугольнику под телевизором
	public const string TIP_07_ZOOM_WIRE_TORN_1                 = "07_zoom_wire_torn_1";						// 4. Клик по кабелю в коробке с двигателем (2 шт)
	public const string TIP_07_ZOOM_WIRE_TORN_2                 = "07_zoom_wire_torn_2";						// 5. Клик по кабелю в коробке с двигателем (1 шт)
	public const string TIP_07_ZOOM_MASK_CLICK                  = "07_zoom_mask_click";							// 6. Клик по маске с проводками
	public const string TIP_07_ZOOM_MASK_CLICK1                 = "07_zoom_mask_click1";						// 7. Клик по маске с проводками 1
	public const string TIP_07_ZOOM_PANEL_MISSING_PANEL_CLICK   = "07_zoom_panel_missing_panel_click";			// 8. Клик по панели, которая была без панели
	public const string TIP_07_ZOOM_PANEL_MISSING_PANEL_CLICK1  = "07_zoom_panel_missing_panel_click1";			// 9. Клик по панели, которая была без панели 1
	public const string TIP_07_ZOOM_PANEL_COMMUTATOR_CLICK_WITHOUT_PANEL    = "07_zoom_panel_commutator_click_without_panel";       // 10. Клик по панели, на которую надо поставить панель
	public const string TIP_07_ZOOM_PANEL_COMMUTATOR_CLICK_NOT_PLUGED_IN    = "07_zoom_panel_commutator_click_not_pluged_in";       // 11. Клик по панели, на которую надо поставить панель
	/// <summary>
	/// This key is declared after keys 125 to 135, but its value still follows the same "07_"
	/// pattern. The order of declaration carries no meaning, because constants are looked up by
	/// value.
	/// </summary>
	public const string TIP_07_CLICK_ON_TV2                     = "07_click_on_tv2";						    // 0. Клик по телевизору после того как сделать пару шагов


	//level 8
	public const string TIP_08_FIRST_VISIT                      = "08_first_visit";								// 0. Первый заход на локацию
	public const string TIP_08_VORTEX_CLICK                     = "08_vortex_click";							// 1. Клик по водовороту (первый раз)
	public const string TIP_08_TAKE_SPHERE_FIRST                = "08_take_sphere_first";						// 2. Клик по стеклянной сфере (если её не доставали)
	public const string TIP_08_INSERT_SPHERE_FIRST              = "08_insert_sphere_first";						// 3. Клик по отверстию в колонне до вставки сферы
	public const string TIP_08_ZOOM_POST_NO_SPHERE              = "08_zoom_post_no_sphere";						// 4. Зум по Колонне до вставки сферы
	public const string TIP_08_ZOOM_SPHERE_POST_CLICK           = "08_zoom_sphere_post_click";					// 5. Зум по стеклянной сфере
	public const string TIP_08_ZOOM_SPHERE_POST_CLICK1          = "08_zoom_sphere_post_click1";					// 6. Зум по стеклянной сфере 1
	public const string TIP_08_ZOOM_POST_SPHERE_INSERTED        = "08_zoom_post_sphere_inserted";				// 7. Зум по колонне после вставки сферы

	public const string TIP_08_ZOOM_BOAT_WATER_CLICK            = "08_zoom_boat_water_click";					// 8. Клик по воде в колодце
	public const string TIP_08_ZOOM_BOAT_CHAIN_CLICK            = "08_zoom_boat_chain_click";					// 9. Клик по звеною цепи под ведром
	public const string TIP_08_ZOOM_BOAT_CHAIN_CLICK1           = "08_zoom_boat_chain_click1";					// 10. Клик по звеною цепи под ведром (если мы уже прикрепляли лодку к цепи)
	public const string TIP_08_ZOOM_WHIRPOOL_CLICK              = "08_zoom_whirpool_click";						// 11. Клик по вихрю
	public const string TIP_08_ZOOM_WHIRPOOL_PORTAL_CLICK       = "08_zoom_whirpool_portal_click";		        // 12. Клик по порталу в вихре
	public const string TIP_08_ZOOM_WHIRPOOL_PORTAL_CLICK_1     = "08_zoom_whirpool_portal_click_1";	        // 13. Клик по порталу в вихре
	public const string TIP_08_ZOOM_WHIRPOOL_CLICK_NO_WHIRPOOL  = "08_zoom_whirpool_click_no_whirpool";	        // 14. Клик по вихрю
	public const string TIP_08_ZOOM_WHIRPOOL_CLICK_NO_WHIRPOOL_1= "08_zoom_whirpool_click_no_whirpool_1";	    // 15. Клик по вихрю
	public const string TIP_08_ZOOM_WHIRPOOL_CLICK_WITH_AQUALUNG= "08_zoom_whirpool_click_with_aqualung";	    // 16. Клик по вихрю с акватанком
	/// <summary>
	/// Two neighbouring comments can share an ordinal. The values themselves still differ.
	/// </summary>
	public const string TIP_08_ZOOM_WHIRPOOL_AFTER_BATISCAF     = "08_zoom_whirpool_after_batiscaf";		    // 16. Клик по порталу после использования батифера


	//level 9 
	public const string TIP_09_AFTER_BENNY_RAN_AWAY             = "09_after_benny_ran_away";					// 1. После убегания Бенни
	public const string TIP_09_MISSING_STAIRS_CLICK             = "09_missing_stairs_click";					// 2. Без ключа от дома оно не работает
	public const string TIP_09_MISSING_STAIRS_CLICK1            = "09_missing_stairs_click1";					// 3. Без ключа от дома оно не работает
	public const string TIP_09_STAIRS_CLICK                     = "09_stairs_click";					        // 4. Лестница, которую не надо трогать
	public const string TIP_09_FLOWER_CLICK                     = "09_flower_click";							// 5. Цветы до того как ключ подставляют
	public const string TIP_09_FLOWER_CLICK1                    = "09_flower_click1";							// 6. Цветы после того как ключ подставляют
	public const string TIP_09_MG_MASKS_NO_MASKS                = "09_mg_masks_no_masks";						// 3. Без ключа от дома оно не работает
	public const string TIP_09_CLICK_EMTY_POST                  = "09_click_emty_post";			            // 8. Столб без картинки
	

	//level 10
	public const string TIP_10_FIRST_VISIT                      = "10_first_visit";								// 0. Первый заход на локацию
	public const string TIP_10_ZOOM_POST_ROPE_CLICK             = "10_zoom_post_rope_click";					// 1. Клик по колонне с веревкой
	public const string TIP_10_ZOOM_BRIDGE_RING_CLICK           = "10_zoom_bridge_ring_click";					// 2. Клик по колыщу к мосту
	public const string TIP_10_CLICK_TIM_AFTER_MOVIE            = "10_click_tim_after_movie";					// 3. Клик по Тиму после того как Бенни убежал
	public const string TIP_10_CLICK_TIM_AFTER_MOVIE1           = "10_click_tim_after_movie1";					// 4. Клик по Тиму после того как Бенни убежал
	public const string TIP_10_AFTER_TIM_DISAPPEARED            = "10_after_tim_disappeared";					// 5. После того как пропал Тим


	//level 11
	public const string TIP_11_ZOOM_POST_ROPE_CLICK             = "11_zoom_post_rope_click";					// 0. Зум по колонне с веревкой первый раз
	public const string TIP_11_ZOOM_LOCK_MISSING_DISK_CLICK     = "11_zoom_lock_missing_disk_click";            // 1. Зум по колоночке, где не хватает диска (есть феррари)
	public const string TIP_11_ZOOM_LOCK_ANIMALS_CLICK          = "11_zoom_lock_animals_click";                 // 2. Зум по колоночке, где не хватает диска (есть феррари)
	public const string TIP_11_MISSING_LADDER_CLICK             = "11_missing_ladder_click";					// 3. Клик по лестнице до того как ее установили
	public const string TIP_11_MISSING_LADDER_CLICK1            = "11_missing_ladder_click1";					// 4. Клик по лестнице до того как ее установили 1
	public const string TIP_11_ZOOM_GUTTER_TRASH_CLICK          = "11_zoom_gutter_trash_click";					// 5. Клик по мусору в желобке
	public const string TIP_11_ZOOM_GUTTER_TRASH_CLICK1         = "11_zoom_gutter_trash_click1";				// 4. Клик по мусору в желобке 1
	public const string TIP_11_ZOOM_GUTTER_TRASH_CLICK2         = "11_zoom_gutter_trash_click2";				// 4. Клик по мусору в желобке 2
	public const string TIP_11_NOT_SPINNING_WHEEL_CLICK         = "11_not_spinning_wheel_click";				// 7. Не работающее колесо 1
	public const string TIP_11_NOT_SPINNING_WHEEL_CLICK1        = "11_not_spinning_wheel_click1";				// 8. Не работающее колесо 2
	public const string TIP_11_NOT_SPINNING_WHEEL_CLICK2        = "11_not_spinning_wheel_click2";				// 9. Не работающее колесо 2
	public const string TIP_11_SPINNING_WHEEL_CLICK             = "11_spinning_wheel_click";				    // 10. Работающее колесо
	public const string TIP_11_SPINNING_WHEEL_CLICK1            = "11_spinning_wheel_click1";				    // 11. Работающее колесо 1


	//level 12
	public const string TIP_12_FIRTS_VISIT                      = "12_firts_visit";								// 0. Первый заход на локацию
	public const string TIP_12_ZOOM_BOX_CLOSED_CLICK            = "12_zoom_box_closed_click";					// 1. Ящик без ключа
	public const string TIP_12_ZOOM_BOX_CLOSED_CLICK1           = "12_zoom_box_closed_click1";					// 2. Ящик без ключа
	public const string TIP_12_ZOOM_SCYTHE_CLICK                = "12_zoom_scythe_click";						// 3. Зум на косу до того как поотрез шланг
	public const string TIP_12_ZOOM_SCYTHE_SCREW_CLICK          = "12_zoom_scythe_screw_click";					// 4. Тап по гаечному ключу при наличии косы
	public const string TIP_12_ZOOM_STAIRS_BROKEN_CLICK         = "12_zoom_stairs_broken_click";				// 5. Тап по сломанным ступенькам
	/// <summary>
	/// These three keys share one ordinal in their comments, but they are three distinct strings.
	/// </summary>
	public const string TIP_12_ZOOM_STAIRS_AFTER_PLANKS_APPLIED = "12_zoom_stairs_after_planks_applied";		    // 5. Применение досок к ступенькам
	public const string TIP_12_ZOOM_STAIRS_AFTER_NAILS_APPLIED  = "12_zoom_stairs_after_nails_applied";		        // 5. Применение гвоздей к ступенькам


	//level 13 
	public const string TIP_13_DREAMWORLD_LEFT_CLOSE_CLICK      = "13_dreamworld_left_close_click";				// 0. Зум на Тима на дороге (первый раз)
	public const string TIP_13_DREAMWORLD_LEFT_CLOSE_CLICK1     = "13_dreamworld_left_close_click1";				// 1. Зум на Тима на дороге (после сохранения лерта)
	public const string TIP_13_DREAMWORLD_RIGHT_CLOSE_CLICK     = "13_dreamworld_right_close_click";			// 2. Зум на Тима на дороге (после сохранения лерта)
	public const string TIP_13_DREAMWORLD_RIGHT_PATH_OPENED     = "13_dreamworld_right_path_opened";			// 3. После открытия пути к сарай (зум на телеку)
	public const string TIP_13_DREAMWORLD_TINY_ROOM_COMPLETED   = "13_dreamworld_tiny_room_completed";			// 4. После того как завершен маленький домик
	public const string TIP_13_DREAMWORLD_ROAD_COMPLETED        = "13_dreamworld_road_completed";				// 4. После того как завершен маленький домик

	//level 14 
	public const string TIP_14_MG_RINGS_CLICK                   = "14_mg_rings_click";						    // 0. Клик на Тима на мини-игре с кольцами
	public const string TIP_14_CENTER_ALTAR_LEFT_CLICK          = "14_center_altar_left_click";					// 1. Тап по жертвеннику слева
	public const string TIP_14_CENTER_ALTAR_LEFT_AXE_CLICK      = "14_center_altar_left_axe_click";				// 2. Тап по жертвеннику слева с топором
	public const string TIP_14_CENTRE_ALTAR_RIGHT_CLICK         = "14_centre_altar_right_click";				// 3. Тап по жертвеннику справа
	public const string TIP_14_ZOOM_AQUALUNG_WITHOUST_ALL       = "14_zoom_aqualung_withoust_all";			    // 4. Клик по золотому аквалангу без всех деталей
	public const string TIP_14_ZOOM_AQUALUNG_WITHOUT_MASK       = "14_zoom_aqualung_without_mask";				// 5. Клик по золотому аквалангу без маски
	public const string TIP_14_ZOOM_AQUALUNG_WITHOUT_FLIPPERS   = "14_zoom_aqualung_without_flippers";			// 6. Клик по золотому аквалангу без ласт
	public const string TIP_14_ZOOM_AQUALUNG_COMPLETE           = "14_zoom_aqualung_complete";					// 7. Клик по золотому аквалангу с маской и ластами


	//level 15 
	public const string TIP_15_ROOM_FIRTS_VISIT                 = "15_room_firts_visit";					    // 0. Заход в комнату в первый раз
	public const string TIP_15_ROOM_AFTER_MOVIE                 = "15_room_after_movie";					    // 1. После выключения видео
	public const string TIP_15_ROOM_TV_PULT_CLICK               = "15_room_tv_pult_click";                      // 2. Клик по пульту от телевизора после заходов в комнату
	public const string TIP_15_ROOM_AFTER_MOVIE_CAT_OUT         = "15_room_after_movie_cat_out";	            // 3. После выключения видео если кот вылез
 	public const string TIP_15_ROOM_AFTER_MOVIE_FIRECAR         = "15_room_after_movie_firecar";	            // 4. После выключения видео если есть пожарная машина
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_CAT           = "15_zoom_tim_cat_click_cat";	                // 5. Клик Тим по коту
 	public const string TIP_15_ZOOM_TIM_CAR_CLICK_CAT1          = "15_zoom_tim_car_click_cat1";	                // 6. Клик Тим по коту после того как кот испугался
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_TIM           = "15_zoom_tim_cat_click_tim";	                // 7. Клик по Тиму после того как кот испугался
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_CAT_AFTER_APPLY_BALL = "15_zoom_tim_cat_click_cat_after_apply_ball";	// 8. Клик по коту если есть мяч
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_BALL          = "15_zoom_tim_cat_click_ball";	                // 9. Клик по мячу с котом
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_MOUSE         = "15_zoom_tim_cat_click_mouse";	            // 10. Клик по мышу без кота
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_MOUSE1        = "15_zoom_tim_cat_click_mouse1";	            // 11. Клик по мышу без кота
	public const string TIP_15_ZOOM_TIM_CAT_AFTER_MOUSE_ENTER   = "15_zoom_tim_cat_after_mouse_enter";	        // 12. После того как зашатил в норку
	public const string TIP_15_ZOOM_TIM_CAT_CLICK_MOUSE_HOLE    = "15_zoom_tim_cat_click_mouse_hole";	        // 13. Клик по норке без мыши
	public const string TIP_15_ZOOM_MOUSETRAP_TIM_FOOT_CLICK    = "15_zoom_mousetrap_tim_foot_click";	        // 14. Тим наступил на капкан
	public const string TIP_15_ZOOM_MOUSETRAP_TIM_FOOT_CLICK1   = "15_zoom_mousetrap_tim_foot_click1";	        // 14. Тим наступил на капкан
	public const string TIP_15_ZOOM_MOUSETRAP_TIM_FOOT_CLICK2   = "15_zoom_mousetrap_tim_foot_click2";	        // 14. Тим наступил на капкан
	public const string TIP_15_ZOOM_CAR_DOOR_WITHOUT_HANDLE     = "15_zoom_car_door_without_handle";	        // 15. Зум на замочную скважину в дверях пож.маш.


	//level 16 
	public const string TIP_16_TINY_STAIRS_CLOSE_PLATE_CLICK    = "16_tiny_stairs_close_plate_click";			// 0. Клик по задвинутой панели
	public const string TIP_16_TINY_STAIRS_CAT_CLICK            = "16_tiny_stairs_cat_click";					// 1. Клик по Коту
	public const string TIP_16_TINY_STAIRS_CAT_TURNED           = "16_tiny_stairs_cat_turned";					// 2. Клик по Коту когда была выдвинута панель
	public const string TIP_16_TINY_STAIRS_WHITOUT_HANDLE       = "16_tiny_stairs_whitout_handle";			    // 3. Клик по замку на двери без ручки
	public const string TIP_16_TINY_STAIRS_AFTER_MOVIE_LAURA_FREE = "16_tiny_stairs_after_movie_laura_free";    // 4. Тап по пульту до освобождения Лоры
	public const string TIP_16_TINY_STAIRS_TIM_LAURA_CLICK      = "16_tiny_stairs_tim_laura_click";				// 5. Клик по Тиму и Лоре после освобождения
	public const string TIP_16_TINY_STAIRS_TIM_LAURA_CLICK1     = "16_tiny_stairs_tim_laura_click1";		    // 5. Клик по Тиму и Лоре после освобождения
	public const string TIP_16_ZOOM_CAR_TIM_CLICK               = "16_zoom_car_tim_click";					    // 6. Клик по Машине Тима до того как залезали в воду
	public const string TIP_16_ZOOM_TABLE_LORA_CLICK            = "16_zoom_table_lora_click";				    // 7. Клик по Столику Лоры до того как её освободили
	public const string TIP_16_ZOOM_TABLE_LORA_CLICK1           = "16_zoom_table_lora_click1";				    // 8. Клик по Столику Лоры до того как её освободили
	public const string TIP_16_ZOOM_TABLE_LORA_CLICK2           = "16_zoom_table_lora_click2";				    // 9. Клик по Столику Лоры до того как её освободили
	public const string TIP_16_ZOOM_WALL_WITHOUT_ALL            = "16_zoom_wall_without_all";				    // 10. Нет деталей для насоса
	public const string TIP_16_ZOOM_WALL_AFTER_BALL_INSERT      = "16_zoom_wall_after_ball_insert";				// 11. Мяч вставлен в насос
	public const string TIP_16_ZOOM_WALL_AFTER_VALVE_INSERT     = "16_zoom_wall_after_valve_insert";		    // 12. Клапан встален в насос
	public const string TIP_16_ZOOM_WALL_WITH_ALL               = "16_zoom_wall_with_all";  				    // 13. Клик по насосу с мячом и клапаном


	//level 17 
	public const string TIP_17_TINY_ATTIC_FIRST_VISIT           = "17_tiny_attic_first_visit";					// 0. Первый заход в объект
	public const string TIP_17_TINY_ATTIC_BUTTERY_CLICK         = "17_tiny_attic_buttery_click";				// 1. Клик по маслоке
	public const string TIP_17_TINY_ATTIC_BUTTERY_SMALL         = "17_tiny_attic_buttery_small";				// 2. Клик по маслоке (когда Тим маленький)
	public const string TIP_17_TINY_ATTIC_AFTER_TIM_LAURA_EXIT  = "17_tiny_attic_after_tim_laura_exit";		    // 3. Клик по замочному отверстию после ухода Тима и Лоры
	public const string TIP_17_ZOOM_MACHINE_DONT_WORK           = "17_zoom_machine_dont_work";                  // 4. Клик по неработающей антенне
	public const string TIP_17_ZOOM_BOX_CLOSE                   = "17_zoom_box_close";                          // 5. Клик по коробке антенны
	public const string TIP_17_ZOOM_SHERE_SCREWDRIVER_CLICK     = "17_zoom_shere_screwdriver_click";            // 6. Клик по плафону для отвертки
	public const string TIP_17_ZOOM_SHERE_SCREWDRIVER_CLICK1    = "17_zoom_shere_screwdriver_click1";           // 7. Клик по плафону для отвертки
	public const string TIP_17_ZOOM_SHERE_WITHOUT_LAMP          = "17_zoom_shere_without_lamp";                 // 8. Клик по плафону который в мгновение
	public const string TIP_17_ZOOM_SHERE_WITHOUT_LAMP1         = "17_zoom_shere_without_lamp1";                // 9. Клик по плафону который в мгновение
	public const string TIP_17_MG_NET_CLICK_SCREEN              = "17_mg_net_click_screen";                     // 10. Клик по плафонам с лампочками которые в миниигре
	public const string TIP_17_MG_NET_WHITHOUT_LAMP             = "17_mg_net_whithout_lamp";                    // 11. Клик по плафонам без лампочек
	public const string TIP_17_MG_NET_WITH_LAMPS                = "17_mg_net_with_lamps";                       // 12. Клик по плафонам с лампочками


	// level 18
	public const string TIP_18_FIRST_VISIT                      = "18_first_visit";							    // 0. Первый заход в объект
	public const string TIP_18_CLICK_ROAD                       = "18_click_road";							    // 1. Клик по дороге
	public const string TIP_18_ZOOM_POST_CLICK_PLATE            = "18_zoom_post_click_plate";                   // 2. Клик по столбу до того как вставили кабель в розетку
	public const string TIP_18_ZOOM_POST_CLICK_WITH_ROPE        = "18_zoom_post_click_with_rope";               // 3. Клик по столбу с блоком розетки и веревкой
	public const string TIP_18_ZOOM_POST_APPLY_CABLE            = "18_zoom_post_apply_cable";                   // 4. Клик по столбу с блоком розетки и веревкой


	// level 19
	public const string TIP_19_FIRST_VISIT                      = "19_first_visit";							    // 0. Первый заход в локацию
	public const string TIP_19_CLICK_TIM_WITH_ROPE              = "19_click_tim_with_rope";						// 1. Клик по Тиму до того как Крос упал в яму
	/// <summary>
	/// The value's spelling follows the field name, "cabel", and any code that matches it must use
	/// exactly that spelling.
	/// </summary>
	public const string TIP_19_CLICK_TIM_WITH_CABEL             = "19_click_tim_with_cabel";				    // 2. Клик по Тиму до того как Крос упал в яму
	public const string TIP_19_ZOOM_STONES_CLICK                = "19_zoom_stones_click";						// 3. Зум по маленькому домику
	public const string TIP_19_ZOOM_STONES_GRASS_CLICK          = "19_zoom_stones_grass_click";					// 4. Зум по маленькому домику когда там трава
	public const string TIP_19_ZOOM_STONES_GRASS_CLICK_1        = "19_zoom_stones_grass_click_1";				// 5. Зум по маленькому домику когда там трава
	public const string TIP_19_ZOOM_STONES_CABEL_CLICK          = "19_zoom_stones_cabel_click";					// 6. Зум по маленькому домику когда там кабель
	public const string TIP_19_ZOOM_STONES_CABEL_CLICK_1        = "19_zoom_stones_cabel_click_1";				// 7. Зум по маленькому домику когда там кабель
	  

	// level 20
	public const string TIP_20_CLICK_STONES                     = "20_click_stones";					        // 0. Клик по домику когда он намагничен
	public const string TIP_20_CLICK_STONES_1                   = "20_click_stones_1";					        // 1. Клик по домику когда у тима есть намагничивающий брусок
	public const string TIP_20_CLICK_HOUSE_AFTER_HO 	        = "20_click_house_after_ho";					// 2. Клик по домику когда тиму дали топор после монолога 2 за тима


	// level 21
	public const string TIP_21_FIRST_VISIT                      = "21_first_visit";							    // 0. Первый заход в локацию
	public const string TIP_21_AFTER_BENNY_MOVIE                = "21_after_benny_movie";						// 1. После анимации беня когда была минигра (выключение)
	public const string TIP_21_CLICK_TRAP                       = "21_click_trap";						        // 2. Клик по приманке
	public const string TIP_21_CLICK_TRAP_1                     = "21_click_trap_1";						    // 3. Клик по приманке
	public const string TIP_21_CLICK_TRAP_2                     = "21_click_trap_2";						    // 4. Клик по приманке
	public const string TIP_21_AFTER_STONE_FELL                 = "21_after_stone_fell";						// 5. После того как бенни поскользнулся и упал
	public const string TIP_21_AFTER_TUSK_CUT                   = "21_after_tusk_cut";						    // 6. После того как от бенни отрезали бивни
	public const string TIP_21_LEFT_STONE_CLICK                 = "21_left_stone_click";						// 7. Клик по левому камню
	public const string TIP_21_ZOOM_STONE_GROUND_CLICK          = "21_zoom_stone_ground_click";					// 8. Клик по земле под камнем (такая темная)
	public const string TIP_21_ZOOM_STONE_GROUND_CLICK_1        = "21_zoom_stone_ground_click_1";				// 9. Клик по земле под камнем (такая темная)
	public const string TIP_21_ZOOM_TUSKS_CLICK                 = "21_zoom_tusks_click";						// 10. Клик по клыкам
	public const string TIP_21_ZOOM_TUSKS_CLICK_1               = "21_zoom_tusks_click_1";						// 11. Клик по клыкам
	

	// level 22
	public const string TIP_22_FIRST_VISIT                      = "22_first_visit";							    // 0. Первый заход в локацию
	public const string TIP_22_ZOOM_FIREPLACE_EMPTY_CLICK       = "22_zoom_fireplace_empty_click";				// 1. Клик по камину 
	public const string TIP_22_ZOOM_FIREPLACE_EMPTY_CLICK_1     = "22_zoom_fireplace_empty_click_1";	        // 2. Клик по камину 
	public const string TIP_22_ZOOM_FIREPLACE_EMPTY_OIL_CLICK   = "22_zoom_fireplace_empty_oil_click";          // 3. Клик по камину с бочкой бензина 
	public const string TIP_22_ZOOM_FIREPLACE_GRASS_CLICK       = "22_zoom_fireplace_grass_click";    			// 4. Клик по камину с сеном
	public const string TIP_22_ZOOM_FIREPLACE_GRASS_CLICK_AFTER_OIL     = "22_zoom_fireplace_grass_click_after_oil";	// 5. Клик по камину с сеном с бензином 
	public const string TIP_22_ZOOM_FIREPLACE_GRASS_CLICK_AFTER_OIL_1   = "22_zoom_fireplace_grass_click_after_oil_1";// 6. Клик по камину с сеном с бензином 1 раз
	public const string TIP_22_ZOOM_FIREPLACE_GRASS_CLICK_AFTER_OIL_2   = "22_zoom_fireplace_grass_click_after_oil_2";// 7. Клик по камину с сеном с бензином 2 раза
	public const string TIP_22_AFTER_FIRE_BURNING               = "22_after_fire_burning";                      // 8. Клик по камину когда уже горит огонь
	public const string TIP_22_CLICK_FIREPLACE                  = "22_click_fireplace";                         // 9. Клик по камину когда уже можно выуживать кирпичи

	public const string TIP_22_CLOSED_HOLE_CLICK                = "22_closed_hole_click";                       // 10. Закрытый вход в клетку
	public const string TIP_22_ZOOM_BONES_CLICK                 = "22_zoom_bones_click";                        // 11. Клик по скелетам
	public const string TIP_22_ZOOM_WALL_NO_STONES              = "22_zoom_wall_no_stones";                     // 12. Дырка в стене без камней
	public const string TIP_22_ZOOM_WALL_STONES_INSERTED        = "22_zoom_wall_stones_inserted";               // 13. Дырка в стене в камнями
	public const string TIP_22_PUZZLE_COMPLETE                  = "22_puzzle_complete";                         // 14. Дырка в стене исчезла

	public const string TIP_22_ZOOM_HOLE_HOOK_CLICK             = "22_zoom_hole_hook_click";                    // 15. Клик по дыре с крюком
	public const string TIP_22_ZOOM_HOLE_HOOK_CLICK_1           = "22_zoom_hole_hook_click_1";                  // 16. Клик по дыре с крюком
	public const string TIP_22_ZOOM_HOLE_HOOK_CLICK_2           = "22_zoom_hole_hook_click_2";                  // 17. Клик по дыре с крюком
	public const string TIP_22_ZOOM_HOLE_CAR_CLICK              = "22_zoom_hole_car_click";                     // 18. Клик по дыре с колесами от машины
	public const string TIP_22_ZOOM_HOLE_CAR_CLICK_1            = "22_zoom_hole_car_click_1";                   // 19. Клик по дыре с колесами от машины
	/// <summary>
	/// This key has no comment. Its value still follows the "22_" level prefix.
	/// </summary>
	public const string TIP_22_ZOOM_HOLE_LANDSLEEP_CLICK        = "22_zoom_hole_landsleep_click";
	

	// level 23
	public const string TIP_23_FIRST_VISIT                      = "23_first_visit";							    // 0. Первый заход в локацию
	public const string TIP_23_ZOOM_STONES_KNIFE_CLICK          = "23_zoom_stones_knife_click";				    // 1. Зум на камни пока они зажаты веревкой
	public const string TIP_23_ZOOM_STONES_KNIFE_CLICK_1        = "23_zoom_stones_knife_click_1";				// 2. Зум по камням летающим
	public const string TIP_23_AFTER_FIRST_BOUY_APPLIED         = "23_after_first_bouy_applied";				// 3. Клик по тиму после того как вставили первый буй


	// level 24
	public const string TIP_24_ZOOM_APPARATUS_CLICK             = "24_zoom_apparatus_click";					// 0. Зум по камере с бати-шаром
	public const string TIP_24_ZOOM_TIM_CLICK                   = "24_zoom_tim_click";						    // 1. Зум по камере с бати-шаром
	public const string TIP_24_ZOOM_TIM_CLICK_1                 = "24_zoom_tim_click_1";						// 2. Зум по камере с бати-шаром
	public const string TIP_24_ZOOM_BAT_HANDLE_1_CLICK          = "24_zoom_bat_handle_1_click";					// 3. Зум по камере с бати-шаром
	public const string TIP_24_ZOOM_BAT_HANDLE_1_CLICK_1        = "24_zoom_bat_handle_1_click_1";				// 4. Зум по камере с бати-шаром
	public const string TIP_24_ZOOM_BAT_HANDLE_2_CLICK          = "24_zoom_bat_handle_2_click";					// 5. Зум по камере с бати-шаром





	// level 25

	public const string TIP_25_HOLE_CLICK                       = "25_hole_click";						        // 0. Клик по дыре в лодке
	public const string TIP_25_ZOOM_BOAT_ROPE_CLICK             = "25_zoom_boat_rope_click";					// 1. Клик по веревке
	public const string TIP_25_ZOOM_BOUY_CLICK                  = "25_zoom_bouy_click";							// 2. Клик по бую
	public const string TIP_25_ZOOM_BOUY_CRACK_CLICK            = "25_zoom_bouy_crack_click";					// 3. Клик по бую с зазубриной
	public const string TIP_25_ZOOM_BOUY_CRACK_CLICK_BALLOON    = "25_zoom_bouy_crack_click_balloon";           // 4. Клик по бую с зазубриной
	public const string TIP_25_ZOOM_BOUY_CRACK_CLICK_APPARATUS  = "25_zoom_bouy_crack_click_apparatus";         // 5. Клик по бую с зазубриной
	public const string TIP_25_ZOOM_BOUY_RING_CLICK             = "25_zoom_bouy_ring_click";					// 6. Клик по бую с кольцом
	public const string TIP_25_ZOOM_BOUY_RING_AFTER_APPARATUS   = "25_zoom_bouy_ring_after_apparatus";		    // 7. Клик по бую если к бую примкнуто устройство
	public const string TIP_25_ZOOM_BOUY_VALVE_CLICK            = "25_zoom_bouy_valve_click";					// 8. Клик по бую с клапаном
	public const string TIP_25_ZOOM_BOUY_READY                  = "25_zoom_bouy_ready";                         // 9. Клик по бую когда он готов


	// level 26
	public const string TIP_26_FIRST_VISIT                      = "26_first_visit";								// 0. Первый заход в локацию



	// level 27
	// 0. Заход после мувика
	public const string TIP_27_AFTER_MOVIE                      = "27_after_movie";                              // 0. Клик по бую после мувика
	
	public const string TIP_27_ZOOM_FRIDGE_ICE_CLICK            = "27_zoom_fridge_ice_click";					// 3. Клик по холодильнику когда лед растаял 

	public const string TIP_27_ZOOM_BOOK_LOCK_CLICK             = "27_zoom_book_lock_click";					// 4. Зум по книге когда маленький
	public const string TIP_27_ZOOM_BOOK_LOCK_CLICK_1           = "27_zoom_book_lock_click_1";					// 5. Зум по книге когда маленький

	/// <summary>
	/// The "28_" prefix is part of the value regardless of which heading it sits under. Code that
	/// groups keys by prefix will count this key with the "28_" keys.
	/// </summary>
	public const string TIP_28_ZOOM_TRASH_CLICK_FLIPPERS        = "28_zoom_trash_click_flippers";				// 1. Зум по мусорке с ластами
			


	// level 28
	public const string TIP_28_BARELL_MINIGAME_CLICK            = "28_barell_minigame_click";					// 2. Зум по мини-игре с бочками's
	public const string TIP_28_BARELL_MINIGAME_CLICK_1          = "28_barell_minigame_click_1";					// 3. Зум по мини-игре с бочками's
	public const string TIP_28_BARELL_MINIGAME_CLICK_2          = "28_barell_minigame_click_2";					// 4. Зум по мини-игре с бочками
	

	// level 29
	public const string TIP_29_FIRST_VISIT                      = "29_first_visit";								// 0. Первый заход в локацию
	/// <summary>
	/// Several keys here share the ordinal 0 in their comments. Only the string values need to be
	/// unique, so this causes no clash.
	/// </summary>
	public const string TIP_29_ZOOM_GARAGE_CLICK                = "29_zoom_garage_click";				        // 0. Зум по гаражу первый раз
	public const string TIP_29_ZOOM_GARAGE_CLICK_HAS_KEY        = "29_zoom_garage_click_has_key";				// 0. Зум по гаражу первый раз
	public const string TIP_29_ZOOM_GARBAGE_CLICK               = "29_zoom_garbage_click";				        // 0. Зум по мусорке

	public const string TIP_29_ZOOM_WINDOW_CLICK                = "29_zoom_window_click";					    // 0. Зум по окну первый раз
	public const string TIP_29_ZOOM_WINDOW_CLICK_1              = "29_zoom_window_click_1";						// 0. Зум по окну первый раз
	public const string TIP_29_ZOOM_WINDOW_CLICK_AFTER_GREASE   = "29_zoom_window_click_after_grease";			// 0. Зум по окну первый раз
	

	// level 30

	public const string TIP_30_CLICK_HOLE                       = "30_click_hole";								// 1. Клик по дыре внизу
	public const string TIP_30_ZOOM_FIREBURNER_CLICK            = "30_zoom_fireburner_click";	    		    // 2. Зум по огнемету перед тем как засунули кирпичи и шланг
	public const string TIP_30_ZOOM_FIREBURNER_CLICK_BRICKS     = "30_zoom_fireburner_click_bricks";  		    // 3. Зум по огнемету когда есть кирпичи
	public const string TIP_30_ZOOM_FIREBURNER_CLICK_EMPTY_CAN  = "30_zoom_fireburner_click_empty_can";		    // 4. Зум по огнемету когда есть баллон от газа но он пустой
	public const string TIP_30_ZOOM_FIREBURNER_CLICK_CAN_WITH_GREASE = "30_zoom_fireburner_click_can_with_grease";	// 5. Зум по огнемету когда есть баллон с жиром
	public const string TIP_30_ZOOM_FIREBURNER_INSERT_HOSE      = "30_zoom_fireburner_insert_hose";  			// 6. Зум по огнемету когда есть шланг
	public const string TIP_30_ZOOM_BALLON_CLICK_WITHOUT_ALL    = "30_zoom_ballon_click_without_all";	        // 7. Зум по баллону без ничего
	public const string TIP_30_ZOOM_BALLON_CLICK_WITHOUT_ALL_1  = "30_zoom_ballon_click_without_all_1";	        // 7. Зум по баллону без ничего
	public const string TIP_30_ZOOM_BALLON_CLICK_WITHOUT_VALVE  = "30_zoom_ballon_click_without_valve";	        // 8. Зум по баллону без клапана
	public const string TIP_30_ZOOM_BALLON_CLICK_WITHOUT_HOSE   = "30_zoom_ballon_click_without_hose";	        // 9. Зум по баллону без шланга
	public const string TIP_30_ZOOM_BALLON_AFTER_HOSE_INSERTED  = "30_zoom_ballon_after_hose_inserted";	        // 10. Зум по баллону с парочкой деталей но без шланга
	/// <summary>
	/// The comments on this and the next key describe the balloon, but the values name the wheel
	/// and the mouse. The values are what matter at run time.
	/// </summary>
	public const string TIP_30_ZOOM_WHEEL_CLICK_MOUSE           = "30_zoom_wheel_click_mouse";				    // 11. Зум по баллону с парочкой деталей но без шланга
	public const string TIP_30_ZOOM_WHEEL_CLICK_MOUSE_1         = "30_zoom_wheel_click_mouse_1";				    // 12. Зум по баллону с парочкой деталей но без шланга
	public const string TIP_30_ZOOM_MEDIACAL_KIT_CLICK_FLASHLIGHT = "30_zoom_mediacal_kit_click_flashlight";	    // 13. Зум по аптечке со всеми деталями фонарика
	public const string TIP_30_ZOOM_MEDIACAL_KIT_CLICK_FLASHLIGHT_1 = "30_zoom_mediacal_kit_click_flashlight_1";  // 14. Зум по аптечке со всеми деталями фонарика
	public const string TIP_30_ZOOM_MEDIACAL_KIT_AFTER_INSERT_BULB = "30_zoom_mediacal_kit_after_insert_bulb";	    // 15. Зум по аптечке со всеми деталями фонарика после вставки лампы
	public const string TIP_30_ZOOM_MEDIACAL_KIT_CLICK_LOCK     = "30_zoom_mediacal_kit_click_lock";			// 16. Зум по аптечке с замком
	public const string TIP_30_ZOOM_MEDIACAL_KIT_CLICK_LOCK_1   = "30_zoom_mediacal_kit_click_lock_1";			// 16. Зум по аптечке с замком
	

		
	// level 31
	public const string TIP_31_FIRST_VISIT                      = "31_first_visit";								// 1. Первый заход в локацию
	public const string TIP_31_CLICK_GUITAR                     = "31_click_guitar";						    // 2. Клик по корпусу гитары
	public const string TIP_31_CLICK_FLAG                       = "31_click_flag";						        // 3. Клик по флагу
	public const string TIP_31_CLICK_CHEMICALS                  = "31_click_chemicals";							// 4. Клик по химикатам
	public const string TIP_31_AFTER_BENNY                      = "31_after_benny";								// 5. После того как бенни поменяли таблетки и сосиски
	public const string TIP_31_ZOOM_TABLE_CLICK_SAUSAGE         = "31_zoom_table_click_sausage";			    // 6. Клик по сосиске первый раз
	public const string TIP_31_ZOOM_TABLE_CLICK_SAUSAGE_1       = "31_zoom_table_click_sausage_1";			    // 6. Клик по сосиске первый раз
	public const string TIP_31_ZOOM_TABLE_CLICK_SAUSAGE_2       = "31_zoom_table_click_sausage_2";			    // 6. Клик по сосиске первый раз
	public const string TIP_31_ZOOM_TABLE_CLICK_SAUSAGE_AFTER_CUT = "31_zoom_table_click_sausage_after_cut";       // 7. Клик по Сосискам после того как их разрезали
	public const string TIP_31_ZOOM_TABLE_CLICK_SAUSAGE_AFTER_CUT_1 = "31_zoom_table_click_sausage_after_cut_1";   // 7. Клик по Сосискам после того как их разрезали
	public const string TIP_31_ZOOM_TABLE_AFTER_INSERT_PILLS    = "31_zoom_table_after_insert_pills";           // 8. Клик по столику когда в сосику вставили таблетки
	public const string TIP_31_ZOOM_BED_CLICK                   = "31_zoom_bed_click";						    // 9. Клик по кровати до того как перещупали живот бене
	public const string TIP_31_ZOOM_BED_CLICK_1                 = "31_zoom_bed_click_1";						// 10. Клик по кровати после того как перещупали живот бене





	//level 32

	public const string TIP_32_FIRST_VISIT                      = "32_first_visit";								// 1. Первый заход в локацию
	public const string TIP_32_CLICK_DOG                        = "32_click_dog";						        // 1. Клик по собаке
	public const string TIP_32_CLICK_DOG_1                      = "32_click_dog_1";						        // 2. Клик по собаке
	public const string TIP_32_CLICK_DOG_2                      = "32_click_dog_2";						        // 3. Клик по собаке
	public const string TIP_32_CLICK_DOG_WITH_SAUSAGE           = "32_click_dog_with_sausage";				    // 4. Клик по собаке когда есть сосика с таблетками
	public const string TIP_32_CLICK_DOG_WITH_SAUSAGE_1         = "32_click_dog_with_sausage_1";				    // 5. Клик по собаке когда есть сосика с таблетками
	public const string TIP_32_ZOOM_MAILBOX_PACKAGE_CLICK       = "32_zoom_mailbox_package_click";				// 6. Клик по прямоугольнику посылки в почтовом ящике

	//level 33


	public const string TIP_33_HOTEL_ROOM_FIRST_VISIT           = "33_hotel_room_first_visit";					// 1. Первый заход в локацию
	public const string TIP_33_ZOOM_DOR_CLICK                   = "33_zoom_dor_click";						    // 2. Клик по двери, открываем и он проваливается в малые размеры
	public const string TIP_33_ZOOM_PILLOW_CLICK                = "33_zoom_pillow_click";					    // 3. Клик по подушке с цветами
	public const string TIP_33_ZOOM_PICTURE_CLICK               = "33_zoom_picture_click";				        // 4. Клик по картине
	public const string TIP_33_ZOOM_BED_CLICK_PIN               = "33_zoom_bed_click_pin";				        // 5. Клик по кровати, когда пин - в ней
	public const string TIP_33_ZOOM_WINDOW_CLICK_TO_NOT_HENDLE  = "33_zoom_window_click_to_not_hendle";	   		// 7. Клик по окну, когда у него нет ручки
	public const string TIP_33_ZOOM_WINDOW_CLICK_1              = "33_zoom_window_click_1";	            		// 8. Повторный Клик по окну, когда у него нет ручки
	public const string TIP_33_ZOOM_WINDOW_CLICK_2              = "33_zoom_window_click_2";	            		// 9. Повторный Клик по окну, когда у него нет ручки
	public const string TIP_33_ZOOM_WINDOW_CLICK_3              = "33_zoom_window_click_3";	            		// 10. Повторный Клик по окну, когда у него нет ручки
	public const string TIP_33_ZOOM_PILLOW_CLICK_TO_NUMBER      = "33_zoom_pillow_click_to_number";				// 11. Клик по цветам, когда тим напротив мини-игры с прелюдией
	public const string TIP_33_ZOOM_WINDOW_CLICK_TO_NUMBER      = "33_zoom_window_click_to_number";				// 12. Клик по окну, когда тим напротив мини-игры с прелюдией
	public const string TIP_33_ZOOM_PICTURE_APPLY_PICTURE_PARTS = "33_zoom_picture_apply_picture_parts";        // 13. Клик на картину с вырезом после появления рогатки
	public const string TIP_33_ZOOM_PICTURE_CLICK_SAFE          = "33_zoom_picture_click_safe";                 // 14. Клик на сейф после появления рогатки
	public const string TIP_33_ZOOM_PICTURE_APPLY_SAFE_PART     = "33_zoom_picture_apply_safe_part";            // 14. Применение детали к сейфу
	public const string TIP_33_ZOOM_PICTURE_CLICK_TO_SLINGSHOT  = "33_zoom_picture_click_to_slingshot";			// 15. Клик на рогатку
	/// <summary>
	/// This key is listed last but numbered 6 in its comment. Declaration order does not change the
	/// value.
	/// </summary>
	public const string TIP_33_HOTEL_ROOM_SAVE_TIM              = "33_hotel_room_save_tim";				        // 6. Клик по Тиму, когда у него юбка

	
	

	

	// level 34

	
	public const string TIP_34_BATHROOM                         = "34_bathroom";					            // 1. Туалет
	public const string TIP_34_ZOOM_SINK_CLICK                  = "34_zoom_sink_click";					        // 2. Клик по Раковине в туалете
	public const string TIP_34_APPLY_GLASS                      = "34_apply_glass";					            // 3. Применения стекла в ракавине




	//level 35

	public const string TIP_35_CARNICE_FIRST_VISIT              = "35_carnice_first_visit";					    // 1. Первый заход в локацию
	public const string TIP_35_CARNICE_CLICK_TIM                = "35_carnice_click_tim";						// 2. Клик по Тиму до получения рогатки
	public const string TIP_35_CARNICE_CLICK_TIM_1              = "35_carnice_click_tim_1";						// 3. Клик по Тиму до получения рогатки
	public const string TIP_35_CARNICE_APPLY_SLINGSHOT          = "35_carnice_apply_slingshot";					// 4. Когда на улице появляется птичка, к рогатке одевают запчасти
	public const string TIP_35_CARNICE_CLICK_TIM_NOT_BIRD       = "35_carnice_click_tim_not_bird";				// 5. Клик по Тиму, когда нет птички и рогатки
	public const string TIP_35_CARNICE_CLICK_TIM_NOT_BIRD_1     = "35_carnice_click_tim_not_bird_1";			// 6. Клик по Тиму, когда нет птички и рогатки

	

	// DreamWorld_Green
	// начиная с 102 пошли



	public const string TIP_102_DREAMWORLD_GREEN_FIRST_VISIT    = "102_dreamworld_green_first_visit";           // 1. Первый заход в зеелную локу, Тим со сферой
	public const string TIP_102_DREAMWORLD_GREEN_SPHERE_CLICK   = "102_dreamworld_green_sphere_click";          // 2. Первый заход в зеелную локу, Тим со сферой
	public const string TIP_102_ZOOM_BOAT_RIFLE_CLICK           = "102_zoom_boat_rifle_click";					// 3. Клик по винтовке


	// Downtown_Green
	public const string TIP_103_ZOOM_FRUIT_CLICK_1              = "103_zoom_fruit_click_1";                     // 1. Клик по фрукту 1
	public const string TIP_103_ZOOM_FRUIT_CLICK_2              = "103_zoom_fruit_click_2";                     // 2. Клик по фрукту 2
	public const string TIP_103_ZOOM_FRUIT_CLICK_3              = "103_zoom_fruit_click_3";                     // 3. Клик по фрукту 3
	public const string TIP_103_STAIRS_GREEN_RIGHT_CLICK        = "103_stairs_green_right_click";               // 4. Правая стрелка
	public const string TIP_103_STARIS_GREEN_STAIRS_CLICK       = "103_staris_green_stairs_click";              // 5. Лестница вниз


	// Industrial_Green
	public const string TIP_104_DUMP_GREEN_FIRST_VISIT          = "104_dump_green_first_visit";                 // 1. Первый заход
	public const string TIP_104_DUMP_GREEN_PLANE_CLICK          = "104_dump_green_plane_click";                 // 2. Клик по самолету
	public const string TIP_104_ZOOM_BOX_CLICK_1                = "104_zoom_box_click_1";                       // 3. Клик по ящику
	public const string TIP_104_ZOOM_BOX_CLICK_2                = "104_zoom_box_click_2";                       // 3. Клик по ящику
	public const string TIP_104_ZOOM_FRIDGE_CLICK_1             = "104_zoom_fridge_click_1";                    // 4. Клик по холодильнику
	public const string TIP_104_ZOOM_FRIDGE_CLICK_2             = "104_zoom_fridge_click_2";                    // 5. Клик по холодильнику




	// HouseEntrance_Green
	public const string TIP_105_ENTRANCE_GREEN_FIRST_VISIT      = "105_entrance_green_first_visit";             // 1. Первый заход
	public const string TIP_105_ENTRANCE_GREEN_AFTER_MOVIE      = "105_entrance_green_after_movie";             // 2. Первый заход после мувика
	public const string TIP_105_ENTRANCE_GREEN_CABLE_CLICK_1    = "105_entrance_green_cable_click_1";           // 3. Клик по кабелям
	public const string TIP_105_ENTRANCE_GREEN_CABLE_CLICK_2    = "105_entrance_green_cable_click_2";           // 4. Клик по кабелям
	
	
	public const string TIP_105_ZOOM_EDGE_HOLE_CLICK_1          = "105_zoom_edge_hole_click_1";                 // 5. Клик по дыре в краю
	public const string TIP_105_ZOOM_EDGE_HOLE_CLICK_2          = "105_zoom_edge_hole_click_2";                 // 6. Клик по дыре в краю
	public const string TIP_105_ZOOM_EDGE_PIT_CLICK_1           = "105_zoom_edge_pit_click_1";                  // 7. Клик по колодцу
	public const string TIP_105_ZOOM_EDGE_PIT_CLICK_2           = "105_zoom_edge_pit_click_2";                  // 8. Клик по колодцу
	public const string TIP_105_ZOOM_EDGE_PIT_CLICK_3           = "105_zoom_edge_pit_click_3";                  // 9. Клик по колодцу
	public const string TIP_105_ZOOM_EDGE_AFTER_APPLY_OARLOCK   = "105_zoom_edge_after_apply_oarlock";          // 10. Зум по столбу после того как вставили уключину
	public const string TIP_105_ZOOM_EDGE_AFTER_APPLY_LIAN      = "105_zoom_edge_after_apply_lian";                 // 11. Зум по столбу после того как вставили крюк с веревкой



	// SpiderNest_Green
	public const string TIP_106_SPIDERS_FIRST_VISIT             = "106_spiders_first_visit";                    // 1. Первый заход в локацию
	public const string TIP_106_SPIDERS_SPIDER_CLICK_1          = "106_spiders_spider_click_1";                 // 2. Клик по паутине
	public const string TIP_106_SPIDERS_SPIDER_CLICK_2          = "106_spiders_spider_click_2";                 // 3. Клик по паутине
	public const string TIP_106_SPIDERS_SPIDER_CLICK_3          = "106_spiders_spider_click_3";                 // 4. Клик по паутине
	public const string TIP_106_SPIDERS_SPIDER_CLICK_4          = "106_spiders_spider_click_4";                 // 5. Клик по паутине
	public const string TIP_106_ZOOM_SPIDERHOLE_HOLE_CLICK      = "106_zoom_spiderhole_hole_click";             // 6. Клик по дыре


	// Antarctic_Bonfire_Green
	public const string TIP_107_POLAR_FIRST_VISIT               = "107_polar_first_visit";                      // 1. Первый заход в локацию
	

	// Antarctic_Station_Green
	public const string TIP_108_ZOOM_WINDOW_CLICK               = "108_zoom_window_click";                      // 1. Клик по окну
	public const string TIP_108_ZOOM_WINDOW_GLASS_CLICK         = "108_zoom_window_glass_click";                // 2. Клик по разбитым стеклам в окне
	public const string TIP_108_ZOOM_SNOW_CLICK                 = "108_zoom_snow_click";                        // 3. Клик по сугробу снега
	public const string TIP_108_ZOOM_LADDER_CLICK_1             = "108_zoom_ladder_click_1";                    // 4. Клик по лестнице

	public const string TIP_108_ZOOM_LADDER_CLICK_2             = "108_zoom_ladder_click_2";                    // 5. Клик по лестнице
	

	public const string TIP_108_ZOOM_GENERATOR_CLICK            = "108_zoom_generator_click";                   // 6. Клик по генератору
	/// <summary>
	/// The declaration is split across two lines with the comment between the name and the "=". C#
	/// allows this, and it still declares one constant whose value is the string on the following
	/// line.
	/// </summary>
	public const string TIP_108_ZOOM_GENERATOR_WITHOUT_FUNEL_CLICK // 7. Клик по генератору
            = "108_zoom_generator_without_funel_click";
	public const string TIP_108_ZOOM_GENERATOR_CLICK_TANK_WITH_JERRYCAN // 8. Клик по генератору
            = "108_zoom_generator_click_tank_with_jerrycan";
	public const string TIP_108_ZOOM_GENERATOR_AFTER_APPLY_FUNNEL    // 9. Клик по генератору
            = "108_zoom_generator_after_apply_funnel";
	public const string TIP_108_ZOOM_GENERATOR_AFTER_APPLY_JERRYCAN  // 10. Клик по генератору
            = "108_zoom_generator_after_apply_jerrycan";
	public const string TIP_108_ZOOM_GENERATOR_APPLY_STARTER    = "108_zoom_generator_apply_starter";           // 11. Вставка стартера


	public const string TIP_108_BARRACK_STREET_DOOR_CLICK       = "108_barrack_street_door_click";              // 12. Клик по двери которая заперта
	public const string TIP_108_BARRACK_STREET_DOOR_OPEN        = "108_barrack_street_door_open";               // 13. Дверь открыта
	public const string TIP_108_ZOOM_LEDDER_AFTER_APPLY_HOOK    = "108_zoom_ledder_after_apply_hook";           // 14. Клик по лестнице после того как приделали веревку с крюком


	// Антарктическая станция горящая
	public const string TIP_109_ZOOM_TABLE_CLICK_WITHOUT_ENERGY = "109_zoom_table_click_without_energy";        // 0. Нет стартера от генератора
	public const string TIP_109_ZOOM_TABLE_CLICK_WITHOUT_HANDLE = "109_zoom_table_click_without_handle";        // 1. Нет ручки
	public const string TIP_109_ZOOM_TABLE_CLICK_WITHOUT_TEAPOT = "109_zoom_table_click_without_teapot";        // 2. Нет чайника
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_1      = "109_barrack_inside_tim_click_1";             // 3. Клик по тиму в бараке
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_2      = "109_barrack_inside_tim_click_2";             // 4. Клик по тиму в бараке
	/// <summary>
	/// Several 109 keys repeat ordinals 4 and 5 in their comments. Their values run from _1 to _6
	/// without gaps.
	/// </summary>
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_3      = "109_barrack_inside_tim_click_3";             // 4. Клик по тиму в бараке
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_4      = "109_barrack_inside_tim_click_4";             // 5. Клик по тиму в бараке
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_5      = "109_barrack_inside_tim_click_5";             // 4. Клик по тиму в бараке
	public const string TIP_109_BARRACK_INSIDE_TIM_CLICK_6      = "109_barrack_inside_tim_click_6";             // 5. Клик по тиму в бараке
	public const string TIP_109_ZOOM_TIM_CLICK_1                = "109_zoom_tim_click_1";                       // 6. Клик на Тима
	public const string TIP_109_ZOOM_TIM_CLICK_2                = "109_zoom_tim_click_2";                       // 6. Клик на Тима
	public const string TIP_109_ZOOM_RADIO_CLICK_WITHOUT_POWER  = "109_zoom_radio_click_without_power";        // 7. Клик по радио без питания
	public const string TIP_109_ZOOM_RADIO_CLICK_WITH_POWER_1   = "109_zoom_radio_click_with_power_1";         // 8. Клик по радио без питания
	public const string TIP_109_ZOOM_RADIO_CLICK_WITH_POWER_2   = "109_zoom_radio_click_with_power_2";         // 8. Клик по радио без питания
	public const string TIP_109_ZOOM_RADIO_CLICK_WORK           = "109_zoom_radio_click_work";                  // 9. Клик по радио запитанному
	
	public const string TIP_109_ZOOM_DREMA_CLICK_1              = "109_zoom_drema_click_1";                     // 10. Клик по Дреме
	public const string TIP_109_ZOOM_DREMA_CLICK_2              = "109_zoom_drema_click_2";                     // 11. Клик по Дреме

	public const string TIP_109_ZOOM_DREMA_CLICK_AFTER_APPLY_TRANQ_1 = "109_zoom_drema_click_after_apply_tranq_1";  // 12. Клик по Дреме когда есть транквилизатор
	public const string TIP_109_ZOOM_DREMA_CLICK_AFTER_APPLY_TRANQ_2 = "109_zoom_drema_click_after_apply_tranq_2";  // 13. Клик по Дреме когда есть транквилизатор
	public const string TIP_109_ZOOM_DREMA_CLICK_AFTER_APPLY_TRANQ_3 = "109_zoom_drema_click_after_apply_tranq_3";  // 14. Клик по Дреме когда есть транквилизатор

	
	
	// 110
	public const string TIP_110_ZOOM_WIRE_CLICK_WIRE_WITH_ICE_1 = "110_zoom_wire_click_wire_with_ice_1";        // 0. Провод с кубиком воды (1)
	public const string TIP_110_ZOOM_WIRE_CLICK_WIRE_WITH_ICE_2 = "110_zoom_wire_click_wire_with_ice_2";        // 1. Провод с кубиком воды (2)
	public const string TIP_110_ZOOM_WIRE_APPLY_BOIL            = "110_zoom_wire_apply_boil";                   // 2. Нагревание воды паяльной лампой
	public const string TIP_110_ZOOM_WIRE_CLICK_WIRE_1          = "110_zoom_wire_click_wire_1";                 // 3. Провод с ничем (1)
	public const string TIP_110_ZOOM_WIRE_CLICK_WIRE_2          = "110_zoom_wire_click_wire_2";                 // 4. Провод с ничем (2)
	public const string TIP_110_ZOOM_WIRE_AFTER_APPLY_PLIERS    = "110_zoom_wire_after_apply_pliers";          // 5. После отрезания проводов
	
	public const string TIP_110_ANTENNA_CLICK_UNWORK            = "110_antenna_click_unwork";                   // 6. Клик по антенне неработающей
	public const string TIP_110_ANTENNA_CLICK_WORK              = "110_antenna_click_work";                     // 7. Клик по антенне работающей
	

	// 111

	public const string TIP_111_ZOOM_GAS_TANK_CLICK_TANK        = "111_zoom_gas_tank_click_tank";               // 1. Клик по бочке когда её ноут взорвал
	public const string TIP_111_ZOOM_DOOR_CLICK                 = "111_zoom_door_click";                        // 2. Клик по двери когда к ней вели дорогу
}
