// The scenes of the game, built in code: Unity would load them from scene files, which are not in
// this repository. Each holds only the objects, components, inspector values and animator
// transitions that the scripts look up; art is a blank placeholder (a name, an empty material).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the game's scenes in code, one call per scene load: Program.Start hands Build to the
/// engine, and Build picks the Menu, the party room or a climbing level by name. The helpers create
/// plain objects, UI controls, cameras and animators, and record each button's On Click in on_click
/// and each slider's or scrollbar's On Value Changed in value_changed. Program's click, submit and
/// slide commands read those two dictionaries to call the wired methods. Several builders look up
/// components added earlier on the main camera, so the order of the calls inside Menu and Level
/// matters. The hat prefab arrays are cached per scene and shared by every hat loader built in that
/// scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// What each slider or scrollbar's On Value Changed event calls, as wired in the scene.
	/// </summary>
	public static readonly Dictionary<GameObject, Action> value_changed = new Dictionary<GameObject, Action>();

	/// <summary>
	/// What each button's On Click calls, as wired in the scene: the script, its method and argument.
	/// </summary>
	public static readonly Dictionary<GameObject, (Component script, string method, string arg)> on_click = new Dictionary<GameObject, (Component, string, string)>();

	/// <summary>
	/// The animator controller data of the scene: each clip and the state it ends in. Clips last
	/// clip_length seconds; states missing here stay until played away.
	/// </summary>
	static readonly string[] transitions =
	{
		"FadeIn>IDLE_A", "FadeOut>IDLE", "BlackIn>IDLE_black", "BlackOut>IDLE_clear",
		"CareerUIShowPreview>CareerUIShownPreview", "CareerUIHidePreview>CareerUIHiddenPreview",
		"CareerUIProceed>CareerUIProceeded", "CareerUIProceedBackwards>CareerUIShownPreview",
		"CareerUIShow>CareerUIShown", "CareerUIHide>CareerUIHidden",
		"CareerUIShowEnter>CareerUIShownEnter", "CareerUIHideEnter>CareerUIHiddenEnter", "CareerEnterFlash>CareerUIShownEnter",
		"Menu_Bot_Show>Menu_Bot_Shown", "Menu_Bot_Hide>Menu_Bot_Hidden",
		"MinigamesPlayerUIShow>MinigamesPlayerUIShown", "MinigamesPlayerUIHide>MinigamesPlayerUIHidden",
		"CareerCounterChange>IdleStart",
		"ChallengeTextTransition>ChallengeTextTransition_Middle", "ChallengeTextTransition_Middle>ChallengeTextIdle",
		"DeathMessageShow>DeathMessageIdle", "TutorialTooltipShow>TutorialTooltipShown", "TutorialTooltipHide>TutorialTooltipHidden",
		"Tut_show>Tut_shown", "Tut_hide>Tut_hidden", "Blink>WaitAndRepeat", "WaitAndRepeat>Blink",
		"PistonLadderOpen>PistonLadderOpened", "PistonLadderClose>PistonLadderClosed", "Falling>end",
	};

	/// <summary>
	/// Anim registers every clip of the transitions table with this length; the only other clip it
	/// adds, CareerNameChange, is given 0.4 s instead.
	/// </summary>
	public const float clip_length = 0.3f;

	/// <summary>
	/// Any name other than Menu and PartyVoid is treated as a level, and Level reads the level
	/// number from the digits at the end of the name, so a name without trailing digits makes
	/// int.Parse throw a FormatException there.
	/// </summary>
	public static void Build(string scene)
	{
		// Both dictionaries are static and keyed by the previous scene's objects; without clearing
		// them, Program.Click's search and Submit's lookup would still see the old scene's buttons
		// and sliders alongside the new ones.
		value_changed.Clear();
		on_click.Clear();
		// Dropping the cache makes the first Hats call of the new scene build fresh hat prefabs
		// instead of handing out the previous scene's objects.
		hats = locked_hats = null;
		if (scene == "Menu") Menu();
		else if (scene == "PartyVoid") PartyVoid();
		else Level(scene);
	}

	// ---------------------------------------------------------------- helpers

	public static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		// The parent and the tag are set only when they are given, so root objects and untagged
		// objects come from the same call.
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// Sets the world position, not the local one, and returns the same object, so it can wrap a
	/// creating call: At(Make(...), x, y, z).
	/// </summary>
	public static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// A UI element is a plain object that also has a RectTransform.
	/// </summary>
	static GameObject Ui(string name, GameObject parent)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<RectTransform>();
		return go;
	}

	/// <summary>
	/// The text defaults to empty, and Program.Show leaves out empty texts, so a label shows up
	/// only once a script or the caller fills it.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Each name gets a twin ending in _Shadow; Program.Show skips those twins, so only the first
	/// label of each pair is printed.
	/// </summary>
	static void Labels(GameObject parent, params string[] names)
	{
		foreach (string name in names) { Label(name, parent); Label(name + "_Shadow", parent); }
	}

	/// <summary>
	/// Buttons made without a script have no On Click entry; the options and credits buttons get
	/// theirs later, once the board they open exists. A second assignment for the same button
	/// replaces the first, because the indexer overwrites.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, Component script = null, string method = null, string arg = null)
	{
		GameObject go = Ui(name, parent);
		go.tag = "SceneButton";
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		if (script != null) on_click[go] = (script, method, arg);
		return go;
	}

	/// <summary>
	/// The explicit navigation links set in the inspector: each button leads to the next one, left
	/// to right or top to bottom.
	/// </summary>
	static void Chain(bool horizontal, params GameObject[] buttons)
	{
		// Each button gets its neighbours on one axis only; the first has no link before it and
		// the last none after it.
		for (int i = 0; i < buttons.Length; i++)
		{
			Selectable s = buttons[i].GetComponent<Selectable>();
			// Navigation is a struct, so this is a copy: the links are set on the copy and written
			// back at the end of the loop, and without that write-back nothing would change.
			Navigation nav = s.navigation;
			Selectable before = i > 0 ? buttons[i - 1].GetComponent<Selectable>() : null;
			Selectable after = i < buttons.Length - 1 ? buttons[i + 1].GetComponent<Selectable>() : null;
			// Only the two fields of the chosen axis are touched, so one button can be chained
			// once horizontally and once vertically and keep both sets of links. Chaining it twice
			// on the same axis overwrites the earlier links.
			if (horizontal) { nav.selectOnLeft = before; nav.selectOnRight = after; }
			else { nav.selectOnUp = before; nav.selectOnDown = after; }
			s.navigation = nav;
		}
	}

	/// <summary>
	/// The slider gets a range but no value; Program.Slide sets the value and then runs the action
	/// stored here.
	/// </summary>
	static Slider Slide(string name, GameObject parent, float min, float max, Action changed)
	{
		GameObject go = Ui(name, parent);
		go.tag = "SceneButton";
		Slider s = go.AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		value_changed[go] = changed;
		return s;
	}

	/// <summary>
	/// Every animator gets the whole transitions table, whatever object it sits on, so any script
	/// can play any of these clips on it.
	/// </summary>
	public static Animator Anim(GameObject go, string state, bool enabled = true)
	{
		Animator a = go.AddComponent<Animator>();
		foreach (string t in transitions)
		{
			string[] ends = t.Split('>');
			a.AddState(ends[0], clip_length, ends[1]);
		}
		a.AddState("CareerNameChange", 0.4f);
		// The starting state can be one that is not in the table (CareerUIShown, CameraShake); as
		// the table's comment says, such a state stays until something plays another.
		a.Play(state);
		// The state is set before the animator is switched off, so a disabled animator still
		// starts in the given state; Program.Show lists only enabled animators.
		a.enabled = enabled;
		return a;
	}

	/// <summary>
	/// A board that slides across the screen: its clips animate UI_preview_manualcontrol's
	/// preview_state, hidden at 0, shown at 0.5, leaving to the right towards 1.
	/// </summary>
	static GameObject Board(string name, GameObject parent, string state = "CareerUIHiddenPreview")
	{
		GameObject go = Ui(name, parent);
		var preview = go.AddComponent<UI_preview_manualcontrol>();
		// The sampler turns the board's current clip and its progress t, used as the lerp
		// fraction, into preview_state. Halfway through CareerUIShowPreview, t = 0.5 gives Lerp(0,
		// 0.5, 0.5) = 0.25.
		Anim(go, state).sampler = (animator, current, t) =>
		{
			switch (current)
			{
				case "CareerUIShowPreview": preview.preview_state = Mathf.Lerp(0f, 0.5f, t); break;
				case "CareerUIShownPreview": preview.preview_state = 0.5f; break;
				case "CareerUIHidePreview": preview.preview_state = Mathf.Lerp(0.5f, 0f, t); break;
				case "CareerUIProceed": preview.preview_state = Mathf.Lerp(0.5f, 1f, t); break;
				case "CareerUIProceedBackwards": preview.preview_state = Mathf.Lerp(1f, 0.5f, t); break;
				// Hidden states, CareerUIProceeded and any other state give 0. Program.Visible
				// counts a board as off screen at 0 or at 1 and above, so only the shown state and
				// the clips in motion make its contents visible.
				default: preview.preview_state = 0f; break;
			}
		};
		return go;
	}

	/// <summary>
	/// Canvases are always root objects; the enabled flag decides both whether Program.Show lists
	/// the canvas and whether Program.Visible counts the texts under it.
	/// </summary>
	static GameObject Screen_canvas(string name, bool enabled)
	{
		GameObject go = Ui(name, null);
		go.AddComponent<Canvas>().enabled = enabled;
		go.AddComponent<CanvasScaler>();
		return go;
	}

	/// <summary>
	/// A camera with the four image effects the options switch.
	/// </summary>
	static GameObject Cam(string name, bool enabled)
	{
		// Only the camera named Main Camera gets the MainCamera tag; every other camera is
		// untagged.
		GameObject go = Make(name, null, name == "Main Camera" ? "MainCamera" : null);
		go.AddComponent<Camera>().enabled = enabled;
		go.AddComponent<Antialiasing>();
		go.AddComponent<DepthOfField>();
		go.AddComponent<EdgeDetection>();
		go.AddComponent<ScreenSpaceAmbientOcclusion>();
		return go;
	}

	/// <summary>
	/// With a null parent the sound object becomes a root, as the music source does.
	/// </summary>
	static AudioSource Sound(string name, GameObject parent)
	{
		AudioSource s = Make(name, parent).AddComponent<AudioSource>();
		return s;
	}

	/// <summary>
	/// The gamepad and cursor handling every scene's main camera carries.
	/// </summary>
	static void Controls(GameObject cam)
	{
		// Controls reads its button colours from these two fields; every scene's main camera gets
		// the same pair.
		ControllerControlClass controller = cam.AddComponent<ControllerControlClass>();
		controller.button_white = Color.white;
		controller.button_red = Color.red;
		cam.AddComponent<HideCursor>();
	}

	/// <summary>
	/// The rigidbody is left non-kinematic here; callers set isKinematic where the object must stay
	/// in place until a script frees it.
	/// </summary>
	static GameObject Body(string name, GameObject parent, string tag = null)
	{
		GameObject go = Make(name, parent, tag);
		go.AddComponent<Rigidbody>();
		go.AddComponent<Renderer>();
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// Returns the object after handing it to Engine.MakeAsset, so it can wrap a creating call the
	/// way At does.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		Engine.MakeAsset(go);
		return go;
	}

	static void Common(string music)
	{
		// The Shadow animator's starting clip follows the argument: IDLE_A in the Menu, FadeOut
		// (ending in IDLE) in PartyVoid, and BlackOut (ending in IDLE_clear) otherwise. Level
		// passes its scene name, so every level starts with BlackOut.
		Anim(Make("Shadow"), music == "Menu" ? "IDLE_A" : music == "PartyVoid" ? "FadeOut" : "BlackOut");
		Make("EventSystem").AddComponent<EventSystem>();
		GameObject env = Make("SFX_ENVIRONMENT");
		// The environment and GUI sounds hang under two group objects, while the music source
		// stays a root of its own.
		foreach (string s in new[] { "SFX-ambient", "SFX-grab", "SFX-woodhit", "SFX-woodbreak", "SFX-badum" }) Sound(s, env);
		GameObject gui = Make("SFX_GUI");
		Sound("SFX-buttonover", gui);
		Sound("SFX-buttonclick", gui);
		Sound("SFX-music", null);
	}

	/// <summary>
	/// The scene's hat prefabs, shared by every Game_LoadHat in it.
	/// </summary>
	static GameObject[] hats, locked_hats;

	/// <summary>
	/// Game_LoadHat's hats: 1 to Stored_Data.overall_hat_count, each with a locked form.
	/// </summary>
	static void Hats(Game_LoadHat loader)
	{
		// The arrays hold one extra slot so that hat numbers 1 to overall_hat_count index them
		// directly; slot 0 stays null.
		int count = Stored_Data.overall_hat_count + 1;
		// Only the first loader of a scene builds the prefabs; later loaders in the same scene get
		// the same two arrays. Build resets the cache between scenes.
		if (hats == null)
		{
			hats = new GameObject[count];
			locked_hats = new GameObject[count];
			for (int i = 1; i < count; i++)
			{
				hats[i] = Prefab(Make("hat_" + i));
				hats[i].AddComponent<Renderer>();
				locked_hats[i] = Prefab(Make("hat_" + i + "_locked"));
				locked_hats[i].AddComponent<Renderer>();
			}
		}
		loader.hat_array = hats;
		loader.hat_locked_array = locked_hats;
		// Unlike the prefab arrays, the placement arrays are new for each loader, so changing one
		// loader's offsets leaves the others alone. Rotations stay zero; positions sit 0.5 above
		// the head and scales are 1.
		loader.hat_position = new Vector3[count];
		loader.hat_rotation = new Vector3[count];
		loader.hat_scale = new Vector3[count];
		for (int i = 1; i < count; i++)
		{
			loader.hat_position[i] = new Vector3(0, 0.5f, 0);
			loader.hat_scale[i] = Vector3.one;
		}
	}

	static Color[] Palette()
	{
		// The palette runs over 20 colours with the first channel rising from 0 to 1 and the
		// second falling from 1 to 0; i = 4 gives about (0.211, 0.789, 0.5). Each call builds a
		// new array.
		var colors = new Color[20];
		for (int i = 0; i < colors.Length; i++) colors[i] = new Color(i / 19f, 1f - i / 19f, 0.5f);
		return colors;
	}

	// ---------------------------------------------------------------- Menu

	static void Menu()
	{
		GameObject main_objects = Make("MainMenu_objects");
		GameObject career_objects = Make("Career_objects");
		GameObject character_objects = Make("Character_objects");
		GameObject challenges_objects = Make("Challenges_objects");
		GameObject multiplayer_objects = Make("Multiplayer_objects");
		// Only the main menu group is active at the start. Program's Find goes through
		// GameObject.Find, which sees only active objects, so objects under the hidden groups
		// cannot be named in commands until a script shows their group.
		foreach (GameObject hidden in new[] { career_objects, character_objects, challenges_objects, multiplayer_objects }) hidden.SetActive(false);

		// The main camera carries the menu's controller scripts; the screen builders below look up
		// MenuControl and Stored_Data on it, so those must be added before the builders run.
		GameObject cam = Cam("Main Camera", true);
		cam.AddComponent<AudioListener>();
		cam.AddComponent<Stored_Data>();
		MenuControl menu = cam.AddComponent<MenuControl>();
		menu.MainMenu_objects = main_objects;
		menu.Career_objects = career_objects;
		menu.Character_objects = character_objects;
		menu.Challenges_objects = challenges_objects;
		menu.Multiplayer_objects = multiplayer_objects;
		cam.AddComponent<SFX_Controlls>();
		cam.AddComponent<QualityChange>();
		Controls(cam);
		cam.AddComponent<CameraMenuRotation>();
		Common("Menu");

		// MainScreen adds Character_Customization to the camera and CharacterScreen reads it back,
		// so these two calls must keep this order.
		MainScreen(cam, main_objects);
		CareerScreen(cam, career_objects);
		CharacterScreen(cam, main_objects, character_objects);
		ChallengesScreen(cam);
		MultiplayerScreen(cam);
		Lobby();
		// The achievements and credits screens exist only as disabled canvases and cameras until a
		// script turns them on.
		Screen_canvas("AchievementsCanvas", false);
		Screen_canvas("AchievementsCanvas2", false);
		Cam("Achievements_Camera", false);
		GameObject credits = Screen_canvas("CreditsCanvas", false);
		GameObject link = Btn("Credits_Link", credits);
		// Credits_Redirect sits on the link button itself, so it can only be added after Btn has
		// made the object, and the On Click is wired here by hand instead of through Btn.
		on_click[link] = (link.AddComponent<Credits_Redirect>(), "OpenPage", "https://example.com/credits");
		Cam("Credits_Camera", false).AddComponent<CameraCreditsRotation>();

		// The Steam scripts live together on one root object outside the menu groups.
		GameObject steam = Make("SteamAchievementsObject");
		steam.AddComponent<SteamManager>();
		steam.AddComponent<MyAchievementsScript>();
		steam.AddComponent<TestName>().higlight_color = new Color(1f, 0.8f, 0f);

		// MenuOrganizer comes last, so it rearranges the screens after the others have started.
		cam.AddComponent<MenuOrganizer>();
	}

	static void MainScreen(GameObject cam, GameObject main_objects)
	{
		GameObject canvas = Screen_canvas("MainCanvas", true);
		GameObject top = Ui("Menu_Horizontal_Top", canvas);
		// The top row starts in its shown state; the state is not in the table, so it stays until
		// a clip is played.
		Anim(top, "CareerUIShown");
		MenuControl menu = cam.GetComponent<MenuControl>();
		GameObject story = Btn("Menu_Story_Button", top, menu, "MM_to_CM");
		GameObject character = Btn("Menu_Characater_Button", top, menu, "MM_to_CHM");
		GameObject party = Btn("Menu_Editor_Button", top, menu, "MM_to_MPM");
		GameObject challenges = Btn("Menu_Challenges_Button", top, menu, "MainMenu_to_Challenges");
		// The options and credits buttons are made unwired; their On Click entries are set below,
		// once the boards they open exist.
		GameObject options_button = Btn("Menu_Options_Button", top);
		GameObject credits_button = Btn("Menu_Credits_Button", top);
		// The six top buttons are linked left to right in the order they appear.
		Chain(true, story, character, party, challenges, options_button, credits_button);
		story.AddComponent<ButtonSounds>();
		Anim(Ui("Menu_Horizontal_Bot", canvas), "Menu_Bot_Shown");
		// Unlike most labels, this one is made with its text, so Program.Show prints it from the
		// first frame.
		MoreGamesEffect more_games = Label("MoreGames_Text", canvas, "More games").gameObject.AddComponent<MoreGamesEffect>();
		more_games.C_normal = Color.white;
		more_games.C_over = Color.red;

		GameObject welcome = Board("WelcomeBoard", canvas);
		Btn("WelcomeBoard_Button_Close", welcome, welcome.AddComponent<WelcomeMessage>(), "PressedOK");

		GameObject credits = Board("CreditsBoard", canvas);
		CreditsBoard board = credits.AddComponent<CreditsBoard>();
		board.home_url = "https://example.com/home";
		board.twitter_url = "https://example.com/news";
		Btn("CreditsBoard_Button_Close", credits, board, "ButtonClose");
		// The credits button opens the same board whose close button is wired just above.
		on_click[credits_button] = (board, "ButtonShow", null);

		GameObject options = Board("OptionsBoard", canvas);
		OptionsBoard options_board = options.AddComponent<OptionsBoard>();
		// Eight empty labels whose names follow the pattern options_xxx_text.
		foreach (string o in new[] { "aa", "dof", "ed", "ao", "xam", "yam", "xag", "yag" }) Label("options_" + o + "_text", options);
		Stored_Data data = cam.GetComponent<Stored_Data>();
		// The GUI slider runs from 1 to 3 and the other three from 0 to 1; the sound and
		// sensitivity sliders call Stored_Data's save methods on the camera's instance.
		Slide("GUI_slider", options, 1, 3, options_board.Gui_Size_Changed);
		Slide("SFX_slider", options, 0, 1, data.SaveSFX);
		Slide("MUSIC_slider", options, 0, 1, data.SaveMUSIC);
		Slide("SENSITIVITY_slider", options, 0, 1, data.SaveSENSITIVITY);
		// The quality scrollbar has no value_changed entry, so Program.Slide sets its value and
		// calls nothing.
		Ui("QualityScrollbar", options).AddComponent<Scrollbar>();
		Btn("Options_Close_Button", options, options_board, "CloseBoard");
		on_click[options_button] = (options_board, "ShowBoard", null);
		// transform.Find looks only among the board's direct children, which is where Slide and
		// Btn put these controls; the close button ends the vertical chain.
		Chain(false, options.transform.Find("GUI_slider").gameObject, options.transform.Find("SFX_slider").gameObject,
			options.transform.Find("MUSIC_slider").gameObject, options.transform.Find("SENSITIVITY_slider").gameObject,
			options.transform.Find("Options_Close_Button").gameObject);

		// The menu climber's head gets its own hat loader, and Character_Customization reaches it
		// through secondary_climbers.
		GameObject climber = Make("Menu_Climber", main_objects);
		GameObject head = Make("Menu_Climber_H", climber);
		head.AddComponent<Renderer>();
		Hats(head.AddComponent<Game_LoadHat>());
		cam.AddComponent<Character_Customization>().secondary_climbers = new[] { head };

		// The vehicle is a prefab with AutoKill's life_time of 3 seconds; the spawner gets two
		// spawn entries whose x values differ only in sign.
		GameObject vehicle = Prefab(Make("Menu_Vehicle"));
		vehicle.AddComponent<Renderer>();
		vehicle.AddComponent<AutoKill>().life_time = 3f;
		Menu_vehicle_random_spawner spawner = Make("Menu_Vehicle_Spawner", main_objects).AddComponent<Menu_vehicle_random_spawner>();
		spawner.my_vehicle = vehicle;
		spawner.spawn_values = new[] { new Vector4(-30, 0, 40, 0.25f), new Vector4(30, 0, 40, 0.75f) };
	}

	static void CareerScreen(GameObject cam, GameObject career_objects)
	{
		GameObject canvas = Screen_canvas("CareerCanvas", false);
		Level_selection selection = cam.AddComponent<Level_selection>();
		// The stage arrays get one slot more than max_stages, so stages 1 to max_stages index them
		// directly; slot 0 stays null.
		int stages = Level_selection.max_stages + 1;
		selection.stage_names = new string[stages];
		selection.stage_descriptions = new string[stages];
		selection.stage_images = new Sprite[stages];
		for (int i = 1; i < stages; i++)
		{
			selection.stage_names[i] = "stage " + i;
			selection.stage_descriptions[i] = "Climb to the top of stage " + i + ".";
			selection.stage_images[i] = new Sprite { name = "stage_" + i };
		}
		GameObject rest = Ui("EverythingElse", canvas);
		Anim(rest, "CareerUIShown");
		GameObject left = Btn("Career_Button_Left", rest, selection, "PreviousStage");
		GameObject right = Btn("Career_Button_Right", rest, selection, "NextStage");
		GameObject menu_button = Btn("Career_Button_Menu", rest, cam.GetComponent<MenuControl>(), "CM_to_MM");
		// The enter button has a parent and animator of its own, separate from the rest of the
		// screen.
		GameObject enter_parent = Ui("EnterParent", canvas);
		Anim(enter_parent, "CareerUIShownEnter");
		GameObject enter = Btn("StoryEnter", enter_parent, selection, "ShowPreview");
		// The two chains touch different axes, so StoryEnter keeps both: left to
		// Career_Button_Left, right to Career_Button_Right, up to Career_Button_Menu, and the menu
		// button's down link leads back to it.
		Chain(true, left, enter, right);
		Chain(false, menu_button, enter);
		GameObject name_parent = Ui("LevelNameParent", canvas);
		Anim(name_parent, "CareerNameIdle");
		selection.StageNameObj = Label("Career_LevelName", name_parent).gameObject;
		selection.StageNameObjShadow = Label("Career_LevelName_Shadow", name_parent).gameObject;
		GameObject counter_parent = Ui("LevelCounterParent", canvas);
		Anim(counter_parent, "IdleStart");
		selection.StageCounterObj = Label("Career_LevelCounter", counter_parent).gameObject;
		selection.StageCounterObjShadow = Label("Career_LevelCounter_Shadow", counter_parent).gameObject;
		// One object per stage, each with an Animation and an Animated_pivot child.
		for (int i = 1; i < stages; i++)
		{
			GameObject text = Make("Stage" + i + "_text", canvas);
			text.AddComponent<Animation>();
			Make("Animated_pivot", text);
		}
		// The auto-enabler gets its check_camera only at the end of this method, after the level
		// camera exists.
		canvas.AddComponent<CanvasScalerAutoEnabler>();

		GameObject preview = Board("LevelPreview", canvas);
		LevelPreview_COOP coop = preview.AddComponent<LevelPreview_COOP>();
		Labels(preview, "Career_Level_Info", "Career_LevelInfo_Coop", "Career_LevelInfo_Coop1", "Career_LevelInfo_Coop2", "Career_LevelInfo_Name");
		Label("Career_Button_Coop_Text", preview);
		GameObject play = Btn("Career_Button_Play", preview, selection, "ProceedPreview");
		// The play button's ButtonSelectNextIfDisabled has is_special set and no target_object.
		play.AddComponent<ButtonSelectNextIfDisabled>().is_special = true;
		Ui("LevelIcon", preview).AddComponent<Image>();

		GameObject scores = Board("ScoreBoard", canvas);
		ScoreBoard_Story story = scores.AddComponent<ScoreBoard_Story>();
		// The leaderboards button needs ScoreBoard_Story, so this chain is made only after the
		// score board exists. It links Play, Coop and Leaderboards from top to bottom.
		Chain(false, play, Btn("Career_Button_Coop", preview, coop, "CoopButtonPress"), Btn("Career_Button_Leaderboards", preview, story, "ShowLeaderBoards"));
		story.my_color_red = Color.red;
		Labels(scores, "ScoreBoard-BestTimes", "ScoreBoard-Name");
		Label("ScoreBoard_Button_Mode_Text", scores);
		Label("ScoreBoard_Button_Close_Text", scores);
		Chain(true, Btn("ScoreBoard_Button_Mode", scores, story, "SwitchButton"), Btn("ScoreBoard_Button_Close", scores, story, "CloseLeaderBoards"));
		// Two score lists are built, the main one and the friends' one whose avatar names start
		// with F. Each holds six rows of number, name and time labels with shadow twins.
		var avatars = new List<Transform>();
		foreach (string list in new[] { "", "F" })
		{
			GameObject texts = Ui(list == "" ? "ScoreBoard_TextObjects" : "ScoreBoard_TextObjectsFriends", scores);
			for (int i = 1; i <= 6; i++)
			{
				foreach (string column in new[] { "Num", "Name", "Time" })
				{
					Label("Story_ScoreBoard_" + column + "_" + i, texts);
					Label("Story_ScoreBoard_" + column + "_" + i + "_shadow", texts);
				}
				GameObject avatar = Ui(list + "Avatar" + i, scores);
				avatar.AddComponent<RawImage>();
				GameObject shadow = Ui(list + "Avatar" + i + "_shadow", scores);
				shadow.AddComponent<Image>();
				// AvatarArray is filled row by row, avatar then its shadow, main list first: 24
				// entries. Avatar1 sits at 0 and its shadow at 1, and FAvatar1 at 12.
				avatars.Add(avatar.transform);
				avatars.Add(shadow.transform);
			}
		}
		story.AvatarArray = avatars.ToArray();
		GameObject loading = Ui("Loading", scores);
		story.LoadingObject = loading.transform;
		// The loading dots and their shadow are both children of the Loading object whose
		// transform ScoreBoard_Story receives.
		LoadingAnimation dots = loading.AddComponent<LoadingAnimation>();
		dots.loading_object = Label("Loading_dots", loading).gameObject;
		dots.loading_object_shadow = Label("Loading_dots_Shadow", loading).gameObject;

		GameObject time = Board("TimeBoard", canvas);
		Labels(time, "TimeBoard-Name", "TimeBoard-Time");
		Btn("TimeBoard_Button_Close", time, time.AddComponent<TimeBoard>(), "NextWindow");

		GameObject unlocked = Board("UnlockedBoard", canvas);
		Labels(unlocked, "UnlockedBoard-Name", "UnlockedBoard-Time");
		Btn("UnlockedBoard_Button_Close", unlocked, unlocked.AddComponent<Unlockables>(), "CloseUnlockMessage");

		GameObject finish = Board("CareerFinishBoard", canvas);
		Btn("CarreerFinishBoard_Button_Close", finish, finish.AddComponent<FinishBoard>(), "CloseUnlockMessage");

		// The level selection camera and its animator both start disabled, in state
		// LEVEL_SELECTION_AT_1.
		GameObject level_cam = Cam("Level_Camera", false);
		Anim(level_cam, "LEVEL_SELECTION_AT_1", false);
		// Career_Start sits in the career group, which starts inactive.
		Make("Career_Start", career_objects).AddComponent<MENU_CAREER_LEVEL_START>();
		canvas.GetComponent<CanvasScalerAutoEnabler>().check_camera = level_cam.transform;
		Make("Level_Camera_Moving_Parent");
	}

	static void CharacterScreen(GameObject cam, GameObject main_objects, GameObject character_objects)
	{
		GameObject canvas = Screen_canvas("CharacterCanvas", false);
		GameObject rest = Ui("Character_EverythingElse", canvas);
		Anim(rest, "CareerUIShown");
		// This local named hats is the Character_Customization component on the camera, not the
		// static hat array.
		Character_Customization hats = cam.GetComponent<Character_Customization>();
		GameObject menu_button = Btn("Character_Customization_Button_Menu", rest, cam.GetComponent<MenuControl>(), "CHM_to_MM");
		GameObject left = Btn("Character_Button_Left", rest, hats, "Head_arr_previous");
		GameObject right = Btn("Character_Button_Right", rest, hats, "Head_arr_next");
		// Each arrow's ButtonSelectNextIfDisabled targets the other arrow.
		right.AddComponent<ButtonSelectNextIfDisabled>().target_object = left;
		left.AddComponent<ButtonSelectNextIfDisabled>().target_object = right;
		right.AddComponent<FixUnlockedButtons>();
		Chain(true, left, right);
		// The vertical chain links the menu button down to the left arrow; the arrows keep the
		// horizontal links made just before.
		Chain(false, menu_button, left);
		GameObject board = Board("CharacterBoard", canvas);
		Btn("CharacterBoard_Button_Close", board, board.AddComponent<CharacterMessage>(), "PressedOK");
		Cam("Character_Camera", false);
		GameObject preview = Make("H_customization", character_objects);
		preview.AddComponent<Renderer>();
		// The preview head is in the character group, which starts inactive, and gets a second
		// loader that shares the scene's cached hat prefabs with the menu climber's head.
		Hats(preview.AddComponent<Game_LoadHat>());
	}

	static void ChallengesScreen(GameObject cam)
	{
		GameObject canvas = Screen_canvas("ChallengesCanvas", false);
		ChallengesScript challenges = cam.AddComponent<ChallengesScript>();
		challenges.max_current_challenge_pages = 3;
		// Slot 0 of the title arrays is empty, so the three pages are indexed 1 to 3.
		challenges.challenge_titles = new[] { "", "Step by step", "Leap of faith", "Crazy carts" };
		challenges.challenge_subtitles_locked = new[] { "", "locked", "locked", "locked" };
		challenges.challenge_subtitles = new string[31];
		challenges.challenge_descriptions = new string[31];
		challenges.challenge_images = new Sprite[31];
		for (int i = 1; i <= 30; i++)
		{
			// Challenges 1 to 30 are spread over the three titles, ten to each. i = 1 gives
			// titles[1] + " 1", Step by step 1; i = 10 gives (19 / 10) = 1 and 9 % 10 + 1 = 10,
			// Step by step 10; i = 11 gives Leap of faith 1; i = 30 gives Crazy carts 10.
			challenges.challenge_subtitles[i] = challenges.challenge_titles[(i + 9) / 10] + " " + ((i - 1) % 10 + 1);
			challenges.challenge_descriptions[i] = "Reach the finish of stage " + ((i - 1) % 10 + 1) + ".";
			challenges.challenge_images[i] = new Sprite { name = "challenge_" + i };
		}
		GameObject rest = Ui("ChallengesEverythingElse", canvas);
		Anim(rest, "CareerUIShown");
		GameObject left = Btn("Challenges_Button_Left", rest, challenges, "PreviousPagePressed");
		GameObject right = Btn("Challenges_Button_Right", rest, challenges, "NextPagePressed");
		// The column list starts with the menu button, so the vertical chain runs from it, through
		// the stage buttons, down to the enter button.
		var column = new List<GameObject> { Btn("Challenges_Button_Menu", rest, cam.GetComponent<MenuControl>(), "Challenges_to_MainMenu") };
		Labels(rest, "Challenges_ChallengeName");
		challenges.stage_texts = new Transform[11];
		challenges.stage_buttons = new Transform[11];
		for (int i = 1; i <= 10; i++)
		{
			// The stage number goes in as the click argument; Program.Call converts it to the
			// parameter type of SelectButtonPressed.
			GameObject button = Btn("Challenges_Stage" + i + "_Button", rest, challenges, "SelectButtonPressed", i.ToString());
			// When a script fills this child label, Program.Show prints it under its parent's
			// name, such as Challenges_Stage3_Button/Text.
			Label("Text", button);
			column.Add(button);
			challenges.stage_buttons[i] = button.transform;
			challenges.stage_texts[i] = Label("Challenges_Stage" + i + "_Text", rest).transform;
			Label("Challenges_Stage" + i + "_Text_Shadow", rest);
		}
		// Slot 0 of the stage buttons points at stage 1's button, so index 0 and index 1 reach the
		// same button.
		challenges.stage_buttons[0] = challenges.stage_buttons[1];
		GameObject enter_parent = Ui("ChallengesEnterParent", canvas);
		Anim(enter_parent, "CareerUIShownEnter");
		column.Add(Btn("ChallengesEnter", enter_parent, challenges, "LoadLevel"));
		Chain(false, column.ToArray());
		// The last entry of the column is the enter button, so it links left and right to the page
		// arrows while keeping its vertical links.
		Chain(true, left, column[column.Count - 1], right);
		// This preview starts shown (preview_state 0.5), while the decoy below starts hidden.
		GameObject preview = Board("ChallengesLevelPreview", canvas, "CareerUIShownPreview");
		Labels(preview, "Challenges_StageName", "Challenges_LevelInfo");
		Ui("Challenges_LevelIcon", preview).AddComponent<Image>();
		GameObject decoy = Ui("ChallengesLevelPreviewDecoy", canvas);
		Anim(decoy, "CareerUIHiddenPreview");
		// The original and decoy arrays match by index: stage name to Decoy_StageName and level
		// info to Decoy_LevelInfo. transform.Find returns the labels themselves, not their shadow
		// twins.
		challenges.original_texts = new[] { preview.transform.Find("Challenges_StageName"), preview.transform.Find("Challenges_LevelInfo") };
		challenges.decoy_texts = new[] { Label("Decoy_StageName", decoy).transform, Label("Decoy_LevelInfo", decoy).transform };
		challenges.original_images = new[] { preview.transform.Find("Challenges_LevelIcon") };
		GameObject decoy_icon = Ui("Decoy_LevelIcon", decoy);
		decoy_icon.AddComponent<Image>();
		challenges.decoy_images = new[] { decoy_icon.transform };
		// The button lists are set to empty arrays rather than left null.
		challenges.original_buttons = new Transform[0];
		challenges.decoy_buttons = new Transform[0];
		GameObject title = Ui("LevelNameParentChallenges", canvas);
		Anim(title, "ChallengeTextIdle");
		Labels(title, "Challenges_LevelName_ChallengeName");

		GameObject board = Board("ChallengesBoard", canvas);
		Btn("ChallengesBoard_Button_Close", board, board.AddComponent<ChallengesMessage>(), "PressedOK");
		GameObject unlocked = Board("ChallengesUnlockedBoard", canvas);
		Btn("CHUnlockedBoard_Button_Close", unlocked, unlocked.AddComponent<ChallengeUnlockMessage>(), "ButtonPressed");
		GameObject finished = Board("ChallengesFinishedBoard", canvas);
		Label("CHFinishedBoard-Name", finished);
		Label("CHFinishedBoard-Name_Shadow", finished);
		Btn("CHFinishedBoard_Button_Close", finished, finished.AddComponent<ChallengeCompleteMessage>(), "ButtonPressed");
		Cam("Challenges_Camera", false);
	}

	static void MultiplayerScreen(GameObject cam)
	{
		GameObject canvas = Screen_canvas("MultiplayerCanvas", false);
		GameObject rest = Ui("MinigamesEverythingElse", canvas);
		Anim(rest, "CareerUIShown");
		Minigames_Player_Config party = cam.AddComponent<Minigames_Player_Config>();
		GameObject menu_button = Btn("Minigames_Button_Menu", rest, cam.GetComponent<MenuControl>(), "MPM_to_MM");
		var row = new List<GameObject>();
		for (int i = 1; i <= 4; i++)
		{
			// Each player button passes its number, 1 to 4, as the click argument, and gets an
			// empty Text child.
			row.Add(Btn("Player" + i + "_Button", rest, party, "Character_Button_Pressed", i.ToString()));
			Label("Text", row[i - 1]);
		}
		Anim(Ui("MinigamesPlayers", canvas), "MinigamesPlayerUIShown");
		GameObject enter = Btn("PartyMode_Enter", canvas, party, "EnterPressed");
		// The enter button starts in its hidden enter state and is a child of the canvas, not of
		// the row.
		Anim(enter, "CareerUIHiddenEnter");
		// Enter sits between Player4 and the menu button while it is shown; the row's links come last.
		Chain(true, row[3], enter, menu_button);
		row.Add(menu_button);
		// This chain overwrites Player4's right link and the menu button's left link set just
		// before, so from Player4 the right move goes straight to the menu button. The enter
		// button keeps its own links: left to Player4 and right to the menu button.
		Chain(true, row.ToArray());
		PartyMode_ButtonConnections links = row[3].AddComponent<PartyMode_ButtonConnections>();
		links.EnterButton = enter;
		links.OtherButton = menu_button;
		GameObject message = Board("PartyMessage", canvas);
		Btn("PartyMessage_Button_Close", message, message.AddComponent<PartyMessage>(), "PressedOK");
		Cam("Multiplayer_Camera", false);

		// Both arrays have five slots, so players 1 to 4 index them directly.
		party.spawned_selected_character = new GameObject[5];
		party.character_prefabs = new GameObject[5];
		for (int i = 1; i <= 4; i++)
		{
			GameObject character = Make("party_character_" + Minigames_Player_Config.character_names[i]);
			Body("middle_part", character);
			Make("spring_part", character).AddComponent<SpringJoint>();
			// Each character's leg gets palette colour i × 4, so players 1 to 4 use entries 4, 8,
			// 12 and 16 of the 20.
			Body("leg_part", character).GetComponent<Renderer>().sharedMaterial.color = Palette()[i * 4];
			Body("leg_part2", character);
			party.character_prefabs[i] = Prefab(character);
		}
		// In the menu, the showcase and podium arrays are empty; only PartyVoid fills them.
		party.showcase_array = new GameObject[0];
		party.winning_dummies_bodies = new GameObject[0];
	}

	/// <summary>
	/// The three-slot lobby of MP_PlayerSelection.
	/// </summary>
	static void Lobby()
	{
		GameObject lobby = Make("MP_Lobby");
		MP_PlayerSelection selection = lobby.AddComponent<MP_PlayerSelection>();
		// StateName and ColorList match by index, slot 0 being no player in black.
		selection.StateName = new[] { "no player", "red", "blue", "green", "yellow", "purple" };
		selection.ColorList = new[] { Color.black, Color.red, new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0), new Color(0.5f, 0, 0.5f) };
		selection.ActiveObjects = new GameObject[0];
		selection.HelpActiveObjects = new GameObject[0];
		// Each of the three lobby slots gets its own piston, with an Animation, and a one-climber
		// array.
		var slots = new GameObject[3][];
		for (int i = 1; i <= 3; i++)
		{
			Make("PistonPlayer" + i, lobby).AddComponent<Animation>();
			GameObject climber = Make("MP_Climber" + i, lobby);
			climber.AddComponent<Renderer>();
			slots[i - 1] = new[] { climber };
		}
		selection.ClimberObjects1 = slots[0];
		selection.ClimberObjects2 = slots[1];
		selection.ClimberObjects3 = slots[2];
		for (int i = 1; i <= 5; i++) { Label("MP_Message" + i, lobby); Label("MP_Message" + i + "_Shadow", lobby); }
		GameObject rounds = Ui("MP_RoundsScrollBar", lobby);
		rounds.AddComponent<Scrollbar>();
		// The lobby's two scrollbars are wired here directly, so Program.Slide calls
		// Changed_Rounds or Changed_Difficulty on this MP_PlayerSelection.
		value_changed[rounds] = selection.Changed_Rounds;
		GameObject difficulty = Ui("MP_DiffScrollBar", lobby);
		difficulty.AddComponent<Scrollbar>();
		value_changed[difficulty] = selection.Changed_Difficulty;
		// MP_Button6 has no On Click entry.
		Btn("MP_Button6", lobby);
	}

	// ---------------------------------------------------------------- levels

	/// <summary>
	/// One climbing level serves "Level_N" and the challenge stages "sbs_stageN", "lof_stageN" and
	/// "cc_stageN"; the name decides the level number, the finish and the stage's mechanics.
	/// </summary>
	static void Level(string scene)
	{
		// Only Level_ names count as story levels; sbs_ stages are neither story nor lof nor cc,
		// and they take the plain challenge path.
		bool story = scene.StartsWith("Level_");
		bool lof = scene.StartsWith("lof_");
		bool cc = scene.StartsWith("cc_");
		// The level number is the run of digits at the end of the name: lof_stage7 gives 7 and
		// Level_12 gives 12. A name without them gives an empty match, and int.Parse throws a
		// FormatException.
		int number = int.Parse(System.Text.RegularExpressions.Regex.Match(scene, @"\d+$").Value);

		GameObject cam = Cam("Main Camera", true);
		At(cam, 0, -3, -40);
		cam.AddComponent<AudioListener>();
		Anim(cam, "CameraShake", false);
		cam.AddComponent<Stored_Data>();
		cam.AddComponent<OptionsBoard>();
		Movement movement = cam.AddComponent<Movement>();
		// playing_story is set on every level, challenge stages included; only playing_lof depends
		// on the name.
		movement.playing_story = true;
		movement.playing_lof = lof;
		cam.AddComponent<SmoothFollowScript>();
		cam.AddComponent<InGameMenuControl>();
		cam.AddComponent<ScoreCounter>();
		cam.AddComponent<SFX_Controlls>();
		Controls(cam);
		SwitchMoovementScript coop = cam.AddComponent<SwitchMoovementScript>();
		coop.blue_color = new Material { name = "blue", color = new Color(0, 0, 1) };
		coop.green_color = new Material { name = "green", color = new Color(0, 1, 0) };
		coop.metal_color = new Material { name = "metal", color = new Color(0.6f, 0.6f, 0.6f) };
		coop.robot_body = Prefab(Make("robot_chest")).transform;
		// A level's name is neither Menu nor PartyVoid, so Common starts the Shadow animator in
		// BlackOut.
		Common(scene);

		// The death message animator starts disabled, already in DeathMessageShow.
		Anim(Make("DeathMessage"), "DeathMessageShow", false);
		// The in-game menu board has no parent, so no canvas sits above it, and Program.Visible
		// decides its visibility from preview_state alone.
		GameObject in_game_menu = Board("InGameMenu", null);
		InGameMenuControl menu = cam.GetComponent<InGameMenuControl>();
		// Exit calls ExitToMenu_Story on story levels and ExitToMenu_Challenges on challenge
		// stages; Back and Exit are linked top to bottom.
		Chain(false, Btn("GameMenu_Button_Back", in_game_menu, menu, "HideMenu"),
			Btn("GameMenu_Button_Exit", in_game_menu, menu, story ? "ExitToMenu_Story" : "ExitToMenu_Challenges"));

		GameObject canvas = Screen_canvas("Canvas", true);
		Tutorial_Control tutorial = canvas.AddComponent<Tutorial_Control>();
		Ui("Circle1", canvas).AddComponent<Image>();
		Ui("GrabCircle1", canvas).AddComponent<Image>();
		// WinMessage is a plain UI object, not a Board, so its animator has no sampler setting a
		// preview_state.
		Anim(Ui("WinMessage", canvas), "CareerUIHiddenPreview");
		Labels(canvas, "Win_Level_Info");

		// The camera follows the B1 body part that Climber returns, not the head.
		GameObject body = Climber(cam);
		cam.GetComponent<SmoothFollowScript>().target_climber = body;

		// The plain hold has a collider but no rigidbody, while the movable hold and the falling
		// objects are kinematic bodies; all carry the GrabEnvironment tag.
		GameObject hold = At(Make("hold", null, "GrabEnvironment"), -1, 2, -30);
		hold.AddComponent<Collider>();
		GameObject movable = At(Make("movable_hold", null, "GrabEnvironment"), 1, 2, -29);
		movable.AddComponent<Collider>();
		movable.AddComponent<Rigidbody>().isKinematic = true;
		At(Body("falling_object", null, "GrabEnvironment"), 0, 3, -30).GetComponent<Rigidbody>().isKinematic = true;
		// Crazy cart stages skip this object because CrazyCart puts its own critical_object on the
		// cart, so each scene holds only one object of that name.
		if (!cc) At(Body("critical_object", null, "GrabEnvironment"), 2, 3, -30).GetComponent<Rigidbody>().isKinematic = true;
		At(Make("frozen_object", null, "GrabEnvironment"), -2, 3, -30).AddComponent<Collider>();
		GameObject ladder_parent = At(Make("LadderParent"), 0, 5, -30);
		Anim(ladder_parent, "LadderMove", false);
		Body("Ladder", ladder_parent, "GrabEnvironment").GetComponent<Rigidbody>().isKinematic = true;

		if (story)
		{
			// The final hold at the top of a story level takes the level number; only levels 1 to
			// 3 get the tutorial, and every story level gets the props.
			GameObject top = At(Body("play_on_grab", null, "GrabEnvironment"), 0, 8, -30);
			top.GetComponent<Rigidbody>().isKinematic = true;
			PlayAnimOnTouch final = top.AddComponent<PlayAnimOnTouch>();
			final.final_object = true;
			final.level_number = number;
			final.add_rigidbodies = new GameObject[0];
			if (number <= 3) Tutorial(canvas, tutorial, number);
			Props(body);
		}
		else
		{
			GameObject finish = At(Make("FinishZone"), 0, 8, -30);
			finish.AddComponent<Collider>();
			StageFinish stage = finish.AddComponent<StageFinish>();
			stage.stage_number = number;
			// The category names the challenge page: lof stages use page 2, cc stages page 3, and
			// sbs stages page 1. For cc_stage4 the zone gets stage_number 4 and
			// challenges_page_3_unlocked.
			stage.challenge_category = "challenges_page_" + (lof ? 2 : cc ? 3 : 1) + "_unlocked";
		}
		if (lof) LeapOfFaith(cam, body);
		if (cc) CrazyCart(cam);
	}

	/// <summary>
	/// The climber: body parts under "Climber", the control hands CH1/CH2 under "Climber_parts"
	/// (kinematic: both hold at the start), each carrying its real hand H1/H2 with CheckGrab.
	/// </summary>
	static GameObject Climber(GameObject cam)
	{
		GameObject climber = Make("Climber");
		var parts = new List<GameObject>();
		// All ten body parts are tagged Player and sit under Climber; parts[0] is the head H,
		// placed at (0, 1, -30).
		foreach (string part in new[] { "H", "B1", "B2", "B3", "A1", "A2", "L1", "L2", "T1", "T2" })
			parts.Add(Body(part, climber, "Player"));
		At(parts[0], 0, 1, -30);
		Make("FaceParts", parts[0]).AddComponent<Renderer>();
		Hats(parts[0].AddComponent<Game_LoadHat>());
		GameLoad_Color color = climber.AddComponent<GameLoad_Color>();
		color.color_pallete = Palette();
		color.ClimberObjects = parts.ToArray();
		GameObject hands = Make("Climber_parts");
		for (int i = 1; i <= 2; i++)
		{
			// CH1 is placed at (-1, 0, -30) and CH2 at (1, 0, -29).
			GameObject control = At(Make("CH" + i, hands), i == 1 ? -1 : 1, 0, i == 1 ? -30 : -29);
			control.AddComponent<Rigidbody>().isKinematic = true;
			GameObject hand = Body("H" + i, control, "Player");
			// The hand and its two marker children sit at local zero, so all of them start where
			// their control hand is.
			hand.transform.localPosition = Vector3.zero;
			hand.AddComponent<SpringJoint>();
			hand.AddComponent<CheckGrab>();
			Make("H" + i + "_Grab", hand).transform.localPosition = Vector3.zero;
			Make("CH" + i + "default_pos", hand).transform.localPosition = Vector3.zero;
		}
		// Returns B1, whose parent is Climber; Props finds the head through that parent, and
		// LeapOfFaith collects the ten body parts through it.
		return parts[1];
	}

	static void Tutorial(GameObject canvas, Tutorial_Control tutorial, int level)
	{
		GameObject board = Board("TutorialBoard", canvas);
		TutorialMessage message = board.AddComponent<TutorialMessage>();
		string mouse_text = "Hold the left or right mouse button to lift a hand, move the mouse to move it and let go to grab.";
		string pad_text = "Hold the left or right trigger to lift a hand, move the stick to move it and let go to grab.";
		foreach (string t in new[] { "TutorialBoard-Text1", "TutorialBoard-Text2" })
		{
			string text = t.EndsWith("1") ? mouse_text : pad_text;
			// Text1 holds the mouse text and Text2 the pad text. All four labels start disabled,
			// so Program.Show prints none of them until a script enables them.
			Label(t, board, text).enabled = false;
			Label(t + "_Shadow", board, text).enabled = false;
		}
		message.mouse_1 = Ui("TutorialBoard_Mouse1", board).transform;
		message.mouse_2 = Ui("TutorialBoard_Mouse2", board).transform;
		message.gamepad_1 = Ui("TutorialBoard_Gamepad1", board).transform;
		message.gamepad_2 = Ui("TutorialBoard_Gamepad2", board).transform;
		GameObject close = Btn("TutorialBoard_Button_Close", board, message, "PressedOK");
		ControllerMoseButtonHide prompt = close.AddComponent<ControllerMoseButtonHide>();
		prompt.mouse_button = Ui("TutorialBoard_Close_Mouse", close).transform;
		prompt.controller_button = Ui("TutorialBoard_Close_Pad", close).transform;
		// Levels 2 and 3 stop here with the board only; level 1 goes on to build the full guided
		// tutorial.
		if (level != 1) return;

		// The tutorial values set below rise from 4 at the zone to 8 at the hold and 12 at the
		// door, and final_state matches that last value.
		tutorial.final_state = 12;
		foreach (string icon in new[] { "TutIcon_LeftMouse", "TutIcon_RightMouse", "TutIcon_Grab", "TutIcon_Arrow", "TutIcon_Finish" })
			Body(icon, null).GetComponent<Rigidbody>().isKinematic = true;
		for (int i = 1; i <= 12; i++)
		{
			// Each of the twelve tooltips starts hidden; TutorialTooltipHidden has no clip in the
			// table, so it stays until a show clip is played.
			Anim(Ui("Tutorial" + i, canvas), "TutorialTooltipHidden");
			GameObject shown = Make("TutorialObject" + i);
			// The blinking object's own animator starts disabled, while its part's animator
			// blinks: Blink and WaitAndRepeat lead into each other, a clip_length each.
			Anim(shown, "Blink", false);
			shown.AddComponent<TutorialObjectStopBlink>();
			PartStopBlink part = Make("TutorialObject" + i + "_part", shown).AddComponent<PartStopBlink>();
			Anim(part.gameObject, "Blink");
			part.targetObject = shown.transform;
		}
		TutorialTriggerEnter zone = At(Make("TutorialZone"), 0, 4, -30).AddComponent<TutorialTriggerEnter>();
		zone.gameObject.AddComponent<Collider>();
		zone.set_tutorial_value = 4;
		// The zone, the door and Tutorial_Control all address the same canvas object.
		zone.tutorial_object = canvas;
		GameObject tut_hold = At(Make("tutorial_hold", null, "GrabEnvironment"), -1, 4, -30);
		tut_hold.layer = 15;
		tut_hold.AddComponent<Collider>();
		tut_hold.AddComponent<TutorialGrabDetection>().set_state = 8;
		Tutorial_SetTutNumberAfterAnim after = Make("TutorialDoor").AddComponent<Tutorial_SetTutNumberAfterAnim>();
		Anim(after.gameObject, "DoorOpen", false);
		after.tutorial_manager_object = canvas;
		after.set_tutorial_value_to = 12;
		GameObject door_trigger = At(Make("TutorialDoorTrigger"), 0, 6, -30);
		door_trigger.AddComponent<Collider>();
		// Touching the door trigger starts the disabled DoorOpen animator of the door object.
		PlayAnimOnTouch opens = door_trigger.AddComponent<PlayAnimOnTouch>();
		opens.is_trigger = true;
		opens.just_effect = true;
		opens.start_anim_of_object = after.gameObject;
		opens.add_rigidbodies = new GameObject[0];

		GameObject screens = Make("TutorialScreens");
		screens.AddComponent<TutorialScreens>();
		for (int i = 1; i <= 6; i++)
		{
			// The first screen is named Canvas_tut and starts enabled in Tut_shown; Canvas_tut2 to
			// Canvas_tut6 start disabled in Tut_hidden. All six animators start disabled.
			GameObject tut = Screen_canvas(i == 1 ? "Canvas_tut" : "Canvas_tut" + i, i == 1);
			Anim(tut, i == 1 ? "Tut_shown" : "Tut_hidden", false);
		}
	}

	/// <summary>
	/// Leap of faith: the look-down camera, the level's wind and the breaking target.
	/// </summary>
	static void LeapOfFaith(GameObject cam, GameObject body)
	{
		LeapOfFaith_switch_camera look = cam.AddComponent<LeapOfFaith_switch_camera>();
		look.climber_body = body;
		// The ground lies at y = -60, five units below the target at -55.
		look.ground = At(Make("Ground"), 0, -60, -30);
		// Program.Show prints non-empty TextMesh texts but skips names ending in Shadow, so only
		// WindText would appear.
		foreach (string w in new[] { "WindText", "WindTextShadow" }) Make(w).AddComponent<TextMesh>();
		foreach (string w in new[] { "WindTextArrow1", "WindTextArrow1Shadow", "WindTextArrow2", "WindTextArrow2Shadow" }) Make(w);
		lof_wind wind = Make("Wind").AddComponent<lof_wind>();
		wind.level_force = new Vector3(-2.34f, 0, 0);
		var parts = new List<Transform>();
		// Walking the parent of B1 collects every child of Climber, so the wind acts on all ten
		// body parts; the hands under Climber_parts are left out.
		foreach (Transform part in body.transform.parent) parts.Add(part);
		wind.body_parts = parts.ToArray();
		GameObject target = At(Make("LOF_Target"), 0, -55, -30);
		target.AddComponent<Collider>();
		LOF_break_system breaking = target.AddComponent<LOF_break_system>();
		GameObject boards = Make("LOF_Boards", target);
		Body("board_1", boards).GetComponent<Rigidbody>().isKinematic = true;
		Anim(Body("FinalAnimation", boards), "Idle", false);
		breaking.break_object = boards.transform;
		GameObject jointed = Body("LOF_Jointed", target);
		jointed.AddComponent<FixedJoint>();
		// The same jointed body appears in the rigidbody, fixed joint and force lists, while the
		// hinge and spring lists are empty arrays, not null.
		breaking.destroy_rigidbodies = new[] { jointed.transform };
		breaking.destroy_fixedjoints = new[] { jointed.transform };
		breaking.destroy_hingejoints = new Transform[0];
		breaking.destroy_springjoints = new Transform[0];
		breaking.apply_force_rigidbodies = new[] { jointed.transform };
		breaking.apply_force_vector = new Vector3(0, 5, 0);
	}

	/// <summary>
	/// Crazy carts: a cart with a critical hold and two thrusters, frozen until LookDown.
	/// </summary>
	static void CrazyCart(GameObject cam)
	{
		At(Make("RightCornerPoint"), 40, -5, 0);
		CrazyCarts_Logic logic = cam.AddComponent<CrazyCarts_Logic>();
		GameObject cart = At(Body("Cart", null), 0, -2, -30);
		cart.GetComponent<Rigidbody>().isKinematic = true;
		// At sets a world position, so the critical hold ends up at (0, 1, -30) whatever its place
		// under the cart.
		At(Body("critical_object", cart, "GrabEnvironment"), 0, 1, -30).GetComponent<Rigidbody>().isKinematic = true;
		var thrusters = new List<Transform>();
		for (int i = 1; i <= 2; i++)
		{
			GameObject thruster = Body("Thruster" + i, cart);
			thruster.GetComponent<Rigidbody>().isKinematic = true;
			// Each thruster starts kinematic, with its constant force disabled and its particles
			// stopped.
			thruster.AddComponent<ConstantForce>().enabled = false;
			thruster.AddComponent<ThrusterConfig>();
			Make("Particle System", thruster).AddComponent<ParticleSystem>().Stop();
			thrusters.Add(thruster.transform);
		}
		logic.thruster_array = thrusters.ToArray();
		logic.objects_array = new[] { cart.transform };
	}

	/// <summary>
	/// The story levels' props, each with its inspector values: traps, breakables, moving parts,
	/// the force field and its button, the turbine, a projectile launcher and a dropper.
	/// </summary>
	static void Props(GameObject body)
	{
		// At sets world positions, so the props placed with At below, such as the electrified
		// object at (1, 0, 0), are not offset by the Props group's position.
		GameObject props = At(Make("Props"), 20, 0, -30);
		Anim(Body("BearTrap", props), "Snap", false).gameObject.AddComponent<BearTrap>();

		GameObject electric = At(Body("ElectrifiedObject", props), 1, 0, 0);
		ElectrifiedObject shock = electric.AddComponent<ElectrifiedObject>();
		// The sparks and glow are children of the electrified object, not prefabs made with
		// Prefab, and both start with their particles stopped.
		shock.sparks_prefab = Make("Sparks", electric);
		shock.sparks_prefab.AddComponent<ParticleSystem>().Stop();
		shock.glow_prefab = Make("Glow", electric);
		shock.glow_prefab.AddComponent<ParticleSystem>().Stop();
		shock.connected_light = true;
		shock.light_object = Make("ElectrifiedLight", electric);
		shock.light_object.AddComponent<Renderer>();
		shock.green = new Material { name = "green", color = new Color(0, 1, 0) };
		shock.red = new Material { name = "red", color = new Color(1, 0, 0) };

		GameObject crate = Body("BreakObject", props);
		crate.GetComponent<Rigidbody>().isKinematic = true;
		BreakObject breaking = crate.AddComponent<BreakObject>();
		// The splinters are a prefab carrying particles and an auto-destroy component, and the
		// crate only holds its transform.
		GameObject splinters = Prefab(Make("Splinters"));
		splinters.AddComponent<ParticleSystem>();
		splinters.AddComponent<ParticleSystemAutoDestroy>();
		breaking.particles = splinters.transform;
		breaking.FromColor = Color.red;
		breaking.ToColor = Color.white;

		GameObject shelf = Body("BreakOnTag", props);
		shelf.AddComponent<BreakObjectOnContactTag>().hit_tag = "Player";
		Body("Shelf_board1", shelf);
		Body("Shelf_board2", shelf);

		GameObject button = Make("Stairs_Button", props);
		button.AddComponent<Collider>();
		Stairs_Stage4_Button stairs = button.AddComponent<Stairs_Stage4_Button>();
		stairs.light_object = Make("Stairs_Light", button).transform;
		stairs.light_object.gameObject.AddComponent<Renderer>();
		Anim(stairs.light_object.gameObject, "Blink");
		stairs.light_material = new Material { name = "light_on", color = new Color(0, 1, 0) };
		for (int i = 1; i <= 2; i++)
		{
			GameObject field = Make("ForceField" + i, props);
			field.AddComponent<Collider>();
			field.AddComponent<ForceField>().force_dir = new Vector3(0, 30, 0);
			// The first field goes to force_field1 and the second to force_field2; both push
			// straight up with (0, 30, 0).
			if (i == 1) stairs.force_field1 = field.transform; else stairs.force_field2 = field.transform;
		}

		GameObject turbine = Make("Turbine", props);
		turbine.AddComponent<Collider>();
		turbine.AddComponent<Turbine>();

		GameObject piston = Make("PistonLadder", props);
		Anim(piston, "PistonLadderClosed");
		PistonLadder ladder = piston.AddComponent<PistonLadder>();
		ladder.open_time = 1f;
		ladder.close_time = 1f;
		ladder.grab_objects = new[] { Make("piston_hold", piston, "GrabEnvironment") };

		// The escalator's reference points climb step by step: spawn (20, 0), diagonal start (20,
		// 1), diagonal end (21, 2) and end (22, 2), all at z = -30.
		Escalator escalator = At(Make("Escalator", props), 20, 0, -30).AddComponent<Escalator>();
		escalator.reference_spawn = new Vector3(20, 0, -30);
		escalator.reference_diagonal_start = new Vector3(20, 1, -30);
		escalator.reference_diagonal_end = new Vector3(21, 2, -30);
		escalator.reference_end = new Vector3(22, 2, -30);

		GameObject projectile = Prefab(Make("Projectile"));
		projectile.AddComponent<Rigidbody>();
		// Projectiles are prefabs with a critical height of -10.
		projectile.AddComponent<DestroyProjectileBasedOnHeight>().critical_height = -10f;
		ProjectileShoot cannon = Make("Cannon", props).AddComponent<ProjectileShoot>();
		cannon.projectile = projectile.transform;
		cannon.auto_fire = true;
		cannon.auto_fire_delay = 1f;

		GameObject item = Prefab(Make("DroppedItem"));
		Body("DroppedItem_body", item).AddComponent<pm_delete_fallen>();
		DropItems dropper = Make("Dropper", props).AddComponent<DropItems>();
		dropper.object_pool = new[] { item };

		GameObject lever = Body("ActivateLever", props);
		Anim(lever, "LeverPull", false);
		ActivateLever pull = lever.AddComponent<ActivateLever>();
		pull.target = Make("LeverDoor", props);
		Anim(pull.target, "DoorClosed", false);
		pull.change_boolean_condition = "open";
		// The crate is added to a list that ActivateLever already holds, not assigned, and it is
		// made kinematic through that list's first entry.
		pull.unfreeze_rigidbodyies.Add(Body("LeverCrate", props));
		pull.unfreeze_rigidbodyies[0].GetComponent<Rigidbody>().isKinematic = true;

		GameObject rock = Body("UnfreezeRock", props);
		rock.GetComponent<Rigidbody>().isKinematic = true;
		Anim(rock, "Wobble", false);
		rock.AddComponent<UnfreezeOnClimberTouch>().turn_animator_on = true;

		GameObject torn = Body("TornBoard", props, "GrabEnvironment");
		torn.GetComponent<Rigidbody>().isKinematic = true;
		torn.AddComponent<Make_torn_objects_not_grabable>();
		torn.AddComponent<UnfreezeOnClimberTouch>();
		Make("TornBoard_hold", torn, "GrabEnvironment");

		GameObject pair_a = Body("classic_grab_a", props);
		GameObject pair_b = Body("classic_grab_b", props);
		pair_a.GetComponent<Rigidbody>().isKinematic = true;
		pair_b.GetComponent<Rigidbody>().isKinematic = true;
		// The two holds point at each other, but only the first gets UnfreezeOnClimberTouch.
		pair_a.AddComponent<Tutorial_2_falling_grab_manager>().other_one = pair_b;
		pair_b.AddComponent<Tutorial_2_falling_grab_manager>().other_one = pair_a;
		pair_a.AddComponent<UnfreezeOnClimberTouch>();

		GameObject glue = Make("GlueZone", props);
		glue.AddComponent<Collider>();
		// The glue zone's to_be_grabbed points at a separate crate body.
		glue.AddComponent<connect_objects_with_fixedjoint>().to_be_grabbed = Body("GluedCrate", props).transform;

		GameObject camera_stop = Make("CameraStop", props);
		camera_stop.AddComponent<Collider>();
		camera_stop.AddComponent<StopCameraOnTouch>();
		GameObject disco = Make("DiscoTile", props);
		disco.AddComponent<Renderer>();
		disco.AddComponent<DiscoTile>().color_array = Palette();
		Body("Sleeper", props).AddComponent<WakeUpRigidbody>();
		GameObject falling = Make("FallingPlank", props);
		// The plank's Falling animator starts disabled, and the trigger below starts it; the
		// Falling clip leads into the end state.
		Anim(falling, "Falling", false);
		falling.AddComponent<disableAnimatorAfterAnimation>().add_rigidbody = true;
		GameObject plank_trigger = Make("FallingPlankTrigger", props);
		plank_trigger.AddComponent<Collider>();
		PlayAnimOnTouch drops = plank_trigger.AddComponent<PlayAnimOnTouch>();
		drops.is_trigger = true;
		drops.just_effect = true;
		drops.start_anim_of_object = falling;
		drops.add_rigidbodies = new GameObject[0];
		GameObject label = Make("ShaderText", props);
		label.AddComponent<Renderer>();
		Change_text_shader_color shader = label.AddComponent<Change_text_shader_color>();
		shader.new_shader = new Shader { name = "Unlit" };
		shader.povolit_zmenu_shadera = true;
		shader.new_color = new Color(1, 1, 0);
		// body's parent is Climber, so this finds the climber's head H.
		Make("HeadLabel", props).AddComponent<MessageFollowHead>().climber_head = body.transform.parent.Find("H").gameObject;
		Make("AudioPlay", props).AddComponent<AudioSource>().gameObject.AddComponent<AudioPlay>();
	}

	// ---------------------------------------------------------------- PartyVoid

	/// <summary>
	/// The party's waiting room between rounds, and the podium after the last one.
	/// </summary>
	static void PartyVoid()
	{
		GameObject cam = Cam("Main Camera", true);
		cam.AddComponent<AudioListener>();
		cam.AddComponent<Stored_Data>();
		Controls(cam);
		// Common starts the Shadow animator in FadeOut for this scene.
		Common("PartyVoid");
		GameObject dummy = Make("character_dummy");
		Make("dummy_body", dummy).AddComponent<Renderer>();
		Make("dummy_legs", dummy).AddComponent<Renderer>();
		foreach (string helmet in new[] { "viking_helmet", "spaceman_helmet", "climber_helmet", "spy_helmet" })
			Make(helmet).AddComponent<Renderer>().enabled = false;
		// Seven slots hold showcases 1 to 6, all inactive at the start; slot 0 stays null.
		var showcase = new GameObject[7];
		var winners = new GameObject[5];
		for (int i = 1; i <= 6; i++)
		{
			showcase[i] = Make("Showcase_" + i);
			showcase[i].SetActive(false);
		}
		for (int place = 1; place <= 4; place++)
		{
			// The fourth place stands with the third.
			GameObject stand = showcase[Math.Min(place, 3) + 3];
			// Places 1 to 3 stand on showcases 4, 5 and 6; place 4 maps to min(4, 3) + 3 = 6 too.
			// Every place gets its point texts, a winner with a body and four hidden helmets, all
			// named with the place number.
			Make("Points_" + place + "_text", stand).AddComponent<TextMesh>();
			Make("Points_" + place + "_text_shadow", stand).AddComponent<TextMesh>();
			winners[place] = Make("Winner_" + place, stand);
			Make("winner_body", winners[place]).AddComponent<Renderer>();
			foreach (string helmet in new[] { "viking_helmet", "spaceman_helmet", "climber_helmet", "spy_helmet" })
				Make(helmet + place, stand).AddComponent<Renderer>().enabled = false;
		}
		Minigames_Player_Config party = cam.AddComponent<Minigames_Player_Config>();
		party.showcase_array = showcase;
		party.winning_dummies_bodies = winners;
		party.spawned_selected_character = new GameObject[5];
		party.character_prefabs = new GameObject[5];
		// The camera animator starts disabled in camera_partymode_start. Once that state's time
		// reaches 1, the sampler plays win3 when showcase 6 (places 3 and 4) is active, and win2
		// otherwise.
		Anim(cam, "camera_partymode_start", false).sampler = (animator, state, t) =>
		{
			if (state == "camera_partymode_start" && t >= 1f)
				animator.Play(showcase[6].activeSelf ? "camera_partymode_win3" : "camera_partymode_win2");
		};
	}
}
