using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example host afresh: a reset engine (empty PlayerPrefs, new scene), empty
/// Steam servers and the game's static fields at their start values, then the Menu scene or a
/// level, driven with the host's own input commands.
/// </summary>
public abstract class Harness
{
	protected Harness()
	{
		Steamworks.SteamStore.Clear();
		Stored_Data.load_awake_only_once_check = true;
		ChallengesScript.do_on_start = true;
		ControllerControlClass.controller_mode = false;
		LevelPreview_COOP.co_op_enabled = false;
		HideCursor.first_start = true;
		OptionsBoard.gui_size = 1;
		Level_selection.current_stage = 1;
		ScoreCounter.score_count = 0;
		ScoreCounter.score_for_level = 0;
		MenuOrganizer.story_level_finish = MenuOrganizer.story_level_replay = MenuOrganizer.story_level_exit = false;
		MenuOrganizer.challenge_level_exit = MenuOrganizer.party_to_menu_exit = MenuOrganizer.challenge_level_finish = false;
		MenuOrganizer.challenge_level_won_1 = MenuOrganizer.challenge_level_won_2 = MenuOrganizer.challenge_level_won_3 = false;
		Unlockables.hat_unlock = true;
		Unlockables.want_show = Unlockables.go_righ_to_next_level = false;
		Minigames_Player_Config.playing_partymode = false;
		Minigames_Player_Config.player_selected_character = new[] { 5, 0, 0, 0, 0 };
		Minigames_Player_Config.player_scores = new[] { 500, 0, 0, 0, 0 };
		Minigames_Player_Config.current_level = Minigames_Player_Config.current_player_id = 0;
		typeof(QualityChange).GetField("quality_level", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		Program.Start();
	}

	/// <summary>
	/// Runs host input lines, as a user types them.
	/// </summary>
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	/// <summary>
	/// What the host prints (OpenURL, Quit, Debug.Log) while the lines run.
	/// </summary>
	protected static string Printed(params string[] lines)
	{
		var written = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(written);
		try { Run(lines); }
		finally { System.Console.SetOut(console); }
		return written.ToString();
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static string State(string name) => Get<Animator>(name).current_state;

	/// <summary>
	/// A later launch: the game starts again on what PlayerPrefs hold, in the given scene, and the
	/// scene's opening fade runs out.
	/// </summary>
	protected static void Relaunch(string scene = "Menu")
	{
		Stored_Data.load_awake_only_once_check = true;
		Load(scene);
		Engine.Frames(20);
	}

	/// <summary>
	/// A first launch straight into a scene, as Unity's editor plays the open scene.
	/// </summary>
	protected static void Launch(string scene)
	{
		Engine.Reset();
		Stored_Data.load_awake_only_once_check = true;
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Loads a scene as the game would (at the end of a frame), and runs the scene's first frame.
	/// </summary>
	protected static void Load(string scene)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		Engine.Frames(2);
	}
}
