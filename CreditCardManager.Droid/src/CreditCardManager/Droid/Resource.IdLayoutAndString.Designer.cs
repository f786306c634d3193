#pragma warning disable 1591

namespace CreditCardManager.Droid
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Id
		{
			public const int ALT = 2131558450;

			public const int CTRL = 2131558451;

			public const int FUNCTION = 2131558452;

			public const int META = 2131558453;

			public const int SHIFT = 2131558454;

			public const int SYM = 2131558455;

			public const int action0 = 2131558587;

			public const int action_bar = 2131558524;

			public const int action_bar_activity_content = 2131558401;

			public const int action_bar_container = 2131558523;

			public const int action_bar_root = 2131558519;

			public const int action_bar_spinner = 2131558402;

			public const int action_bar_subtitle = 2131558491;

			public const int action_bar_title = 2131558490;

			public const int action_container = 2131558584;

			public const int action_context_bar = 2131558525;

			public const int action_divider = 2131558591;

			public const int action_image = 2131558585;

			public const int action_menu_divider = 2131558403;

			public const int action_menu_presenter = 2131558404;

			public const int action_mode_bar = 2131558521;

			public const int action_mode_bar_stub = 2131558520;

			public const int action_mode_close_button = 2131558492;

			public const int action_text = 2131558586;

			public const int actions = 2131558600;

			public const int activity_chooser_view_content = 2131558493;

			public const int add = 2131558439;

			public const int alertTitle = 2131558512;

			public const int all = 2131558482;

			public const int always = 2131558456;

			public const int async = 2131558486;

			public const int auto = 2131558468;

			public const int beginning = 2131558447;

			public const int blocking = 2131558487;

			public const int bottom = 2131558461;

			public const int buttonPanel = 2131558499;

			public const int cancel_action = 2131558588;

			public const int center = 2131558469;

			public const int center_horizontal = 2131558470;

			public const int center_vertical = 2131558471;

			public const int checkbox = 2131558515;

			public const int chronometer = 2131558596;

			public const int clip_horizontal = 2131558478;

			public const int clip_vertical = 2131558479;

			public const int collapseActionView = 2131558457;

			public const int container = 2131558541;

			public const int contentPanel = 2131558502;

			public const int coordinator = 2131558542;

			public const int custom = 2131558509;

			public const int customPanel = 2131558508;

			public const int decor_content_parent = 2131558522;

			public const int default_activity_button = 2131558496;

			public const int design_bottom_sheet = 2131558544;

			public const int design_menu_item_action_area = 2131558551;

			public const int design_menu_item_action_area_stub = 2131558550;

			public const int design_menu_item_text = 2131558549;

			public const int design_navigation_view = 2131558548;

			public const int disableHome = 2131558432;

			public const int edit_query = 2131558526;

			public const int end = 2131558448;

			public const int end_padder = 2131558602;

			public const int enterAlways = 2131558463;

			public const int enterAlwaysCollapsed = 2131558464;

			public const int exitUntilCollapsed = 2131558465;

			public const int expand_activities_button = 2131558494;

			public const int expanded_menu = 2131558514;

			public const int fill = 2131558480;

			public const int fill_horizontal = 2131558481;

			public const int fill_vertical = 2131558472;

			public const int fingerprint_btnCancel = 2131558556;

			public const int fingerprint_btnFallback = 2131558557;

			public const int fingerprint_imgFingerprint = 2131558553;

			public const int fingerprint_txtHelp = 2131558554;

			public const int fingerprint_txtReason = 2131558555;

			public const int @fixed = 2131558484;

			public const int forever = 2131558488;

			public const int ghost_view = 2131558410;

			public const int home = 2131558405;

			public const int homeAsUp = 2131558433;

			public const int icon = 2131558498;

			public const int icon_group = 2131558601;

			public const int ifRoom = 2131558458;

			public const int image = 2131558495;

			public const int info = 2131558597;

			public const int italic = 2131558489;

			public const int item_touch_helper_previous_elevation = 2131558400;

			public const int largeLabel = 2131558540;

			public const int left = 2131558473;

			public const int line1 = 2131558423;

			public const int line3 = 2131558424;

			public const int listMode = 2131558429;

			public const int list_item = 2131558497;

			public const int masked = 2131558607;

			public const int media_actions = 2131558590;

			public const int message = 2131558605;

			public const int middle = 2131558449;

			public const int mini = 2131558483;

			public const int mr_art = 2131558570;

			public const int mr_chooser_list = 2131558559;

			public const int mr_chooser_route_desc = 2131558562;

			public const int mr_chooser_route_icon = 2131558560;

			public const int mr_chooser_route_name = 2131558561;

			public const int mr_chooser_title = 2131558558;

			public const int mr_close = 2131558567;

			public const int mr_control_divider = 2131558573;

			public const int mr_control_playback_ctrl = 2131558579;

			public const int mr_control_subtitle = 2131558582;

			public const int mr_control_title = 2131558581;

			public const int mr_control_title_container = 2131558580;

			public const int mr_custom_control = 2131558568;

			public const int mr_default_control = 2131558569;

			public const int mr_dialog_area = 2131558564;

			public const int mr_expandable_area = 2131558563;

			public const int mr_group_expand_collapse = 2131558583;

			public const int mr_media_main_control = 2131558571;

			public const int mr_name = 2131558566;

			public const int mr_playback_control = 2131558572;

			public const int mr_title_bar = 2131558565;

			public const int mr_volume_control = 2131558574;

			public const int mr_volume_group_list = 2131558575;

			public const int mr_volume_item_icon = 2131558577;

			public const int mr_volume_slider = 2131558578;

			public const int multiply = 2131558440;

			public const int navigation_header_container = 2131558547;

			public const int never = 2131558459;

			public const int none = 2131558434;

			public const int normal = 2131558430;

			public const int notification_background = 2131558599;

			public const int notification_main_column = 2131558593;

			public const int notification_main_column_container = 2131558592;

			public const int parallax = 2131558476;

			public const int parentPanel = 2131558501;

			public const int parent_matrix = 2131558411;

			public const int pin = 2131558477;

			public const int progress_circular = 2131558406;

			public const int progress_horizontal = 2131558407;

			public const int radio = 2131558517;

			public const int right = 2131558474;

			public const int right_icon = 2131558598;

			public const int right_side = 2131558594;

			public const int save_image_matrix = 2131558412;

			public const int save_non_transition_alpha = 2131558413;

			public const int save_scale_type = 2131558414;

			public const int screen = 2131558441;

			public const int scroll = 2131558466;

			public const int scrollIndicatorDown = 2131558507;

			public const int scrollIndicatorUp = 2131558503;

			public const int scrollView = 2131558504;

			public const int scrollable = 2131558485;

			public const int search_badge = 2131558528;

			public const int search_bar = 2131558527;

			public const int search_button = 2131558529;

			public const int search_close_btn = 2131558534;

			public const int search_edit_frame = 2131558530;

			public const int search_go_btn = 2131558536;

			public const int search_mag_icon = 2131558531;

			public const int search_plate = 2131558532;

			public const int search_src_text = 2131558533;

			public const int search_voice_btn = 2131558537;

			public const int select_dialog_listview = 2131558538;

			public const int shortcut = 2131558516;

			public const int showCustom = 2131558435;

			public const int showHome = 2131558436;

			public const int showTitle = 2131558437;

			public const int sliding_tabs = 2131558603;

			public const int smallLabel = 2131558539;

			public const int snackbar_action = 2131558546;

			public const int snackbar_text = 2131558545;

			public const int snap = 2131558467;

			public const int spacer = 2131558500;

			public const int split_action_bar = 2131558408;

			public const int src_atop = 2131558442;

			public const int src_in = 2131558443;

			public const int src_over = 2131558444;

			public const int start = 2131558475;

			public const int status_bar_latest_event_content = 2131558589;

			public const int submenuarrow = 2131558518;

			public const int submit_area = 2131558535;

			public const int tabMode = 2131558431;

			public const int tag_transition_group = 2131558425;

			public const int text = 2131558426;

			public const int text2 = 2131558427;

			public const int textSpacerNoButtons = 2131558506;

			public const int textSpacerNoTitle = 2131558505;

			public const int text_input_password_toggle = 2131558552;

			public const int textinput_counter = 2131558420;

			public const int textinput_error = 2131558421;

			public const int time = 2131558595;

			public const int title = 2131558428;

			public const int titleDividerNoCustom = 2131558513;

			public const int title_template = 2131558511;

			public const int toolbar = 2131558604;

			public const int top = 2131558462;

			public const int topPanel = 2131558510;

			public const int touch_outside = 2131558543;

			public const int transition_current_scene = 2131558415;

			public const int transition_layout_save = 2131558416;

			public const int transition_position = 2131558417;

			public const int transition_scene_layoutid_cache = 2131558418;

			public const int transition_transform = 2131558419;

			public const int uniform = 2131558445;

			public const int up = 2131558409;

			public const int useLogo = 2131558438;

			public const int view_offset_helper = 2131558422;

			public const int visible = 2131558606;

			public const int volume_item_container = 2131558576;

			public const int withText = 2131558460;

			public const int wrap_content = 2131558446;

			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Id()
			{
			}
		}

		public partial class Integer
		{
			public const int abc_config_activityDefaultDur = 2131296260;

			public const int abc_config_activityShortDur = 2131296261;

			public const int app_bar_elevation_anim_duration = 2131296265;

			public const int bottom_sheet_slide_duration = 2131296266;

			public const int cancel_button_image_alpha = 2131296262;

			public const int config_tooltipAnimTime = 2131296263;

			public const int design_snackbar_text_max_lines = 2131296264;

			public const int google_play_services_version = 2131296256;

			public const int hide_password_duration = 2131296267;

			public const int mr_controller_volume_group_list_animation_duration_ms = 2131296257;

			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131296258;

			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131296259;

			public const int show_password_duration = 2131296268;

			public const int status_bar_notification_info_maxnum = 2131296269;

			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Integer()
			{
			}
		}

		public partial class Interpolator
		{
			public const int mr_fast_out_slow_in = 2131165184;

			public const int mr_linear_out_slow_in = 2131165185;

			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Interpolator()
			{
			}
		}

		public partial class Layout
		{
			public const int abc_action_bar_title_item = 2130968576;

			public const int abc_action_bar_up_container = 2130968577;

			public const int abc_action_menu_item_layout = 2130968578;

			public const int abc_action_menu_layout = 2130968579;

			public const int abc_action_mode_bar = 2130968580;

			public const int abc_action_mode_close_item_material = 2130968581;

			public const int abc_activity_chooser_view = 2130968582;

			public const int abc_activity_chooser_view_list_item = 2130968583;

			public const int abc_alert_dialog_button_bar_material = 2130968584;

			public const int abc_alert_dialog_material = 2130968585;

			public const int abc_alert_dialog_title_material = 2130968586;

			public const int abc_dialog_title_material = 2130968587;

			public const int abc_expanded_menu_layout = 2130968588;

			public const int abc_list_menu_item_checkbox = 2130968589;

			public const int abc_list_menu_item_icon = 2130968590;

			public const int abc_list_menu_item_layout = 2130968591;

			public const int abc_list_menu_item_radio = 2130968592;

			public const int abc_popup_menu_header_item_layout = 2130968593;

			public const int abc_popup_menu_item_layout = 2130968594;

			public const int abc_screen_content_include = 2130968595;

			public const int abc_screen_simple = 2130968596;

			public const int abc_screen_simple_overlay_action_mode = 2130968597;

			public const int abc_screen_toolbar = 2130968598;

			public const int abc_search_dropdown_item_icons_2line = 2130968599;

			public const int abc_search_view = 2130968600;

			public const int abc_select_dialog_material = 2130968601;

			public const int design_bottom_navigation_item = 2130968602;

			public const int design_bottom_sheet_dialog = 2130968603;

			public const int design_layout_snackbar = 2130968604;

			public const int design_layout_snackbar_include = 2130968605;

			public const int design_layout_tab_icon = 2130968606;

			public const int design_layout_tab_text = 2130968607;

			public const int design_menu_item_action_area = 2130968608;

			public const int design_navigation_item = 2130968609;

			public const int design_navigation_item_header = 2130968610;

			public const int design_navigation_item_separator = 2130968611;

			public const int design_navigation_item_subheader = 2130968612;

			public const int design_navigation_menu = 2130968613;

			public const int design_navigation_menu_item = 2130968614;

			public const int design_text_input_password_icon = 2130968615;

			public const int FingerprintDialog = 2130968616;

			public const int mr_chooser_dialog = 2130968617;

			public const int mr_chooser_list_item = 2130968618;

			public const int mr_controller_material_dialog_b = 2130968619;

			public const int mr_controller_volume_item = 2130968620;

			public const int mr_playback_control = 2130968621;

			public const int mr_volume_control = 2130968622;

			public const int notification_action = 2130968623;

			public const int notification_action_tombstone = 2130968624;

			public const int notification_media_action = 2130968625;

			public const int notification_media_cancel_action = 2130968626;

			public const int notification_template_big_media = 2130968627;

			public const int notification_template_big_media_custom = 2130968628;

			public const int notification_template_big_media_narrow = 2130968629;

			public const int notification_template_big_media_narrow_custom = 2130968630;

			public const int notification_template_custom_big = 2130968631;

			public const int notification_template_icon_group = 2130968632;

			public const int notification_template_lines_media = 2130968633;

			public const int notification_template_media = 2130968634;

			public const int notification_template_media_custom = 2130968635;

			public const int notification_template_part_chronometer = 2130968636;

			public const int notification_template_part_time = 2130968637;

			public const int select_dialog_item_material = 2130968638;

			public const int select_dialog_multichoice_material = 2130968639;

			public const int select_dialog_singlechoice_material = 2130968640;

			public const int support_simple_spinner_dropdown_item = 2130968641;

			public const int Tabbar = 2130968642;

			public const int Toolbar = 2130968643;

			public const int tooltip = 2130968644;

			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Layout()
			{
			}
		}

		public partial class Mipmap
		{
			public const int icon = 2130903040;

			public const int icon_round = 2130903041;

			public const int launcher_foreground = 2130903042;

			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Mipmap()
			{
			}
		}

		public partial class String
		{
			public const int abc_action_bar_home_description = 2131361820;

			public const int abc_action_bar_up_description = 2131361821;

			public const int abc_action_menu_overflow_description = 2131361822;

			public const int abc_action_mode_done = 2131361823;

			public const int abc_activity_chooser_view_see_all = 2131361824;

			public const int abc_activitychooserview_choose_application = 2131361825;

			public const int abc_capital_off = 2131361826;

			public const int abc_capital_on = 2131361827;

			public const int abc_font_family_body_1_material = 2131361838;

			public const int abc_font_family_body_2_material = 2131361839;

			public const int abc_font_family_button_material = 2131361840;

			public const int abc_font_family_caption_material = 2131361841;

			public const int abc_font_family_display_1_material = 2131361842;

			public const int abc_font_family_display_2_material = 2131361843;

			public const int abc_font_family_display_3_material = 2131361844;

			public const int abc_font_family_display_4_material = 2131361845;

			public const int abc_font_family_headline_material = 2131361846;

			public const int abc_font_family_menu_material = 2131361847;

			public const int abc_font_family_subhead_material = 2131361848;

			public const int abc_font_family_title_material = 2131361849;

			public const int abc_search_hint = 2131361828;

			public const int abc_searchview_description_clear = 2131361829;

			public const int abc_searchview_description_query = 2131361830;

			public const int abc_searchview_description_search = 2131361831;

			public const int abc_searchview_description_submit = 2131361832;

			public const int abc_searchview_description_voice = 2131361833;

			public const int abc_shareactionprovider_share_with = 2131361834;

			public const int abc_shareactionprovider_share_with_application = 2131361835;

			public const int abc_toolbar_collapse_description = 2131361836;

			public const int appbar_scrolling_view_behavior = 2131361850;

			public const int bottom_sheet_behavior = 2131361851;

			public const int character_counter_pattern = 2131361852;

			public const int common_google_play_services_unknown_issue = 2131361792;

			public const int library_name = 2131361859;

			public const int mr_button_content_description = 2131361799;

			public const int mr_cast_button_connected = 2131361800;

			public const int mr_cast_button_connecting = 2131361801;

			public const int mr_cast_button_disconnected = 2131361802;

			public const int mr_chooser_searching = 2131361803;

			public const int mr_chooser_title = 2131361804;

			public const int mr_controller_album_art = 2131361805;

			public const int mr_controller_casting_screen = 2131361806;

			public const int mr_controller_close_description = 2131361807;

			public const int mr_controller_collapse_group = 2131361808;

			public const int mr_controller_disconnect = 2131361809;

			public const int mr_controller_expand_group = 2131361810;

			public const int mr_controller_no_info_available = 2131361811;

			public const int mr_controller_no_media_selected = 2131361812;

			public const int mr_controller_pause = 2131361813;

			public const int mr_controller_play = 2131361814;

			public const int mr_controller_stop = 2131361815;

			public const int mr_controller_stop_casting = 2131361816;

			public const int mr_controller_volume_slider = 2131361817;

			public const int mr_system_route_name = 2131361818;

			public const int mr_user_route_category_name = 2131361819;

			public const int password_toggle_content_description = 2131361853;

			public const int path_password_eye = 2131361854;

			public const int path_password_eye_mask_strike_through = 2131361855;

			public const int path_password_eye_mask_visible = 2131361856;

			public const int path_password_strike_through = 2131361857;

			public const int s1 = 2131361793;

			public const int s2 = 2131361794;

			public const int s3 = 2131361795;

			public const int s4 = 2131361796;

			public const int s5 = 2131361797;

			public const int s6 = 2131361798;

			public const int search_menu_title = 2131361837;

			public const int status_bar_notification_info_overflow = 2131361858;

			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
