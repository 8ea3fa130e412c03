// Scenes: the staff credits, the ending, the epilogues of the EX run and both results screens.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddEndings()
	{
		table["EndCredits"] = EndCredits;
		table["Ending"] = Ending;
		table["Results"] = Results;
		table["EpilogueEx"] = EpilogueEx;
		table["BadEpilogueEx"] = BadEpilogueEx;
		table["ResultsEx"] = ResultsEx;
	}

	static void EndCredits()
	{
		EndCreditsManager credits = Manager<EndCreditsManager>("EndCreditsManager");
		credits.sceneName = "Ending";
		credits.fadeOutSecond = 2;
		credits.SE_OK = Sound("SE_OK");
		// Each credit is a line of text in screen space, scrolled up by ScrollCredits.
		Fill<GameObject>(credits, name => name == "SE_OK" ? credits.SE_OK : Prefab(Scrolling<ScrollCredits>(Text(name, null, "…").gameObject)));
		EndCreditsChars chars = Obj("EndCreditsChars").AddComponent<EndCreditsChars>();
		Fill<GameObject>(chars, name => name == "YINBALL" ? Prefab(Scrolling<ScrollChar_YinBall>(Picture(name))) : Prefab(Scrolling<ScrollChar_Reimu>(Picture(name))));
	}

	static GameObject Scrolling<T>(GameObject go) where T : Component, new()
	{
		go.AddComponent<T>();
		return go;
	}

	static void Ending()
	{
		EndingManager ending = Manager<EndingManager>("EndingManager");
		ending.sceneName = "Results";
		ending.fadeOutSecond = 2;
		ending.SE_OK = Sound("SE_OK");
		Picture("ending");
	}

	static void Results()
	{
		ScoreViewer viewer = ResultsScreen().AddComponent<ScoreViewer>();
		Fill<GUIText>(viewer, name => Text(name));
		viewer.LifeMagnification = 50000;
		viewer.BombMagnification = 20000;
	}

	static void ResultsEx()
	{
		ScoreViewerEX viewer = ResultsScreen().AddComponent<ScoreViewerEX>();
		Fill<GUIText>(viewer, name => Text(name));
		viewer.LifeMagnification = 10000;
		viewer.BombMagnification = 5000;
	}

	/// <summary>A results screen: the Z-to-Title manager and the pictures the score viewer finds by name; returns the viewer's object.</summary>
	static GameObject ResultsScreen()
	{
		ResultsManager results = Manager<ResultsManager>("ResultsManager");
		results.sceneName = "Title";
		results.fadeOutSecond = 2;
		results.SE_OK = Sound("SE_OK");
		foreach (string name in new[] { "char_reimu_on", "char_marisa_on", "char_myon_on", "char_sakuya_on",
			"Mini_Clear_Reimu", "Mini_Clear_Marisa", "Mini_Clear_Youmu", "Mini_Clear_Sakuya", "HighScoreUpdate" })
			Picture(name);
		return Obj("ScoreViewer");
	}

	static void EpilogueEx()
	{
		EpilogueExManager epilogue = Manager<EpilogueExManager>("EpilogueExManager");
		epilogue.sceneName = "ResultsEx";
		epilogue.fadeOutSecond = 2;
		epilogue.SE_OK = Sound("SE_OK");
		epilogue.SUB_LOGO = Picture("SUB_LOGO", null, 0, 6);
		epilogue.SUB_LOGO.AddComponent<EndLogoMove>();
		epilogue.SENARIO_NONAME = Picture("SENARIO_NONAME");
		Story();
	}

	static void BadEpilogueEx()
	{
		BadEpilogueExManager epilogue = Manager<BadEpilogueExManager>("BadEpilogueExManager");
		epilogue.sceneName = "ResultsEx";
		epilogue.fadeOutSecond = 2;
		epilogue.SE_OK = Sound("SE_OK");
		epilogue.BG_REIMU = Picture("BG_REIMU");
		epilogue.BG_YOUMU = Picture("BG_YOUMU");
		epilogue.BG_SAKUYA = Picture("BG_SAKUYA");
		Story();
	}

	/// <summary>The epilogue's story player: its lines are blank placeholders, one Z each.</summary>
	static void Story()
	{
		Text("InitScript").gameObject.AddComponent<SceneInit>().lines = new[] { "…", "…", "…" };
	}

	/// <summary>Fills each public field of that type, as a scene file would, with what make builds for the field's name.</summary>
	static void Fill<T>(Component script, Func<string, T> make)
	{
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(T)) field.SetValue(script, make(field.Name));
	}
}
