// Scenes: choosing a heroine (the normal and the EX select, each with a new game / continue
// window per heroine and the debug overlay) and the EX tutorial picture.
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] selectNames = { "reimu", "marisa", "myon", "sakuya" };

	static partial void AddSelect()
	{
		table["CharSelect"] = CharSelect;
		table["CharSelectEX"] = CharSelectEX;
		table["TutorialEx"] = TutorialEx;
	}

	static void CharSelect()
	{
		SelectScreen<SubWindowManager, StatusViewer>(Manager<CharSelectManager>("CharSelectManager"), "Map0-1", "Results");
		Shape("charsel_band").AddComponent<CharSelectManager2>();
		GameObject demo = Picture("charsel_demo", null, 0, -200);
		demo.AddComponent<Animator>();
		Charsel_demo shooter = demo.AddComponent<Charsel_demo>();
		GameObject shot = Picture("SHOT_REIMU");
		shot.tag = "shot";
		shot.AddComponent<Charsel_Bullet>();
		shooter.SHOT_REIMU = Prefab(shot);
		shooter.SE_POWERDOWN = Sound("SE_POWERDOWN");
		shooter.SE_POWERUP = Sound("SE_POWERUP");
		shooter.SE_SHOOT = Sound("SE_SHOOT");
		// Level effects: nothing hides them at the start, and Charsel_demo switches them over.
		foreach (string level in new[] { "SHOT_LOW", "SHOT_MIDDLE", "SHOT_HIGH" }) Picture(level, null, 200, -250);
	}

	static void CharSelectEX()
	{
		SelectScreen<SubWindowManagerEX, StatusViewerEX>(Manager<CharSelectManagerEX>("CharSelectManagerEX"), "TutorialEx", "ResultsEx");
		foreach (string key in new[] { "LockKey_Reimu", "LockKey_Marisa", "LockKey_Youmu", "LockKey_Sakuya" }) Picture(key);
	}

	/// <summary>What both select scenes hold: the manager's values, the heroines' buttons,
	/// portraits and texts, their charts, one window each (made after the manager, so that the key
	/// that closes a window is not also read by the manager) and the debug overlay.</summary>
	static void SelectScreen<TWindow, TViewer>(Component manager, string newGame, string results)
		where TWindow : Component, new() where TViewer : Component, new()
	{
		dynamic select = manager;
		select.backSceneName = "Title";
		select.newGameSceneName = newGame;
		select.fadeOutSecond = 1f;
		select.SE_CHOICE = Sound("SE_CHOICE");
		select.SE_OK = Sound("SE_OK");
		select.SE_NG = Sound("SE_NG");
		Picture("charsel_bg");
		foreach (string name in selectNames)
		{
			Picture("select_" + name + "_on");
			Picture("char_" + name + "_off", null, name == "reimu" ? 70 : -700, -13);
			Picture("char_" + name + "_on", null, 70, -13);
			Picture("charsel_text_" + name);
		}
		Picture("charsel_back_on");
		select.CHART_REIMU = Chart<Chart_reimu>("Chart_reimu");
		select.CHART_MARISA = Chart<Chart_marisa>("Chart_marisa");
		select.CHART_MYON = Chart<Chart_myon>("Chart_myon");
		select.CHART_SAKUYA = Chart<Chart_sakuya>("Chart_sakuya");
		select.SUB_REIMU = SubWindow<TWindow>("SUB_REIMU", 0, manager.gameObject, newGame);
		select.SUB_MARISA = SubWindow<TWindow>("SUB_MARISA", 1, manager.gameObject, newGame);
		select.SUB_MYON = SubWindow<TWindow>("SUB_MYON", 2, manager.gameObject, newGame);
		select.SUB_SAKUYA = SubWindow<TWindow>("SUB_SAKUYA", 3, manager.gameObject, newGame);
		dynamic viewer = Obj("StatusViewer").AddComponent<TViewer>();
		viewer.StatusText = Text("StatusText");
		viewer.sceneName = results;
		viewer.fadeOutSecond = 1f;
	}

	/// <summary>A heroine's new game / continue window; nextSceneName is its fallback if the fade never ends.</summary>
	static GameObject SubWindow<T>(string name, int heroine, GameObject manager, string fallback) where T : Component, new()
	{
		GameObject window = Picture(name);
		window.AddComponent<AudioSource>();
		dynamic sub = window.AddComponent<T>();
		sub.nextSceneName = fallback;
		sub.fadeOutSecond = 1f;
		sub.SE_CHOICE = Sound("SE_CHOICE", window);
		sub.SE_OK = Sound("SE_OK", window);
		sub.SELECT_NEWGAME = Picture("SELECT_NEWGAME", window);
		sub.SELECT_CONTINUE = Picture("SELECT_CONTINUE", window);
		sub.DECISION_NEWGAME = Picture("DECISION_NEWGAME", window);
		sub.DECISION_CONTINUE = Picture("DECISION_CONTINUE", window);
		sub.ACTIVE_CHAR = heroine;
		sub.SceneManager = manager;
		sub.AreaText = Text("AreaText", window);
		return window;
	}

	/// <summary>A heroine's scroll chart: a shape prefab that its script grows and tints.</summary>
	static GameObject Chart<T>(string name) where T : Component, new()
	{
		GameObject chart = Shape(name);
		chart.AddComponent<T>();
		return Prefab(chart);
	}

	static void TutorialEx()
	{
		ResultsManager tutorial = Manager<ResultsManager>("ResultsManager");
		tutorial.sceneName = "EX1-1";
		tutorial.fadeOutSecond = 1;
		tutorial.SE_OK = Sound("SE_OK");
		Picture("tutorial_ex");
	}
}
