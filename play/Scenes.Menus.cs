// Scenes: the logo, the opening, the title menu, the volume settings and the player data.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers each menu scene's builder in table. Other scenes pass these keys as sceneName
	/// strings, so a key must match those strings exactly.
	/// </summary>
	static partial void AddMenus()
	{
		table["Logo"] = Logo;
		table["Opening"] = Opening;
		table["Title"] = Title;
		table["Config"] = Config;
		table["PlayerData"] = PlayerData;
	}

	static void Logo()
	{
		LogoManager logo = Manager<LogoManager>("LogoManager");
		logo.sceneName = "Opening";
		// The logo fades in for 1 s, holds for 2 s and fades out for 1 s, so Opening starts about
		// 4 s after the logo first appears.
		logo.fadeInSecond = 1;
		logo.waitSecond = 2;
		logo.fadeOutSecond = 1;
		Picture("logo");
	}

	static void Opening()
	{
		OpeningManager opening = Manager<OpeningManager>("OpeningManager");
		opening.sceneName = "Title";
		opening.fadeInSecond = 1;
		opening.waitSecond = 1;
		opening.fadeOutSecond = 1;
		opening.SE_OK = Sound("SE_OK");
		opening.BLACK_BG = Picture("BLACK_BG");
		opening.OpeningText = Text("OpeningText");
		// The guide sits 300 units below the centre, and its mover is handed this same object as
		// the thing to move.
		GameObject guide = Picture("OperationGuide_0", null, 0, -300);
		guide.AddComponent<OpeningBGMover>().OperationGuide_0 = guide;
	}

	static void Title()
	{
		TitleManager title = Manager<TitleManager>("TitleManager");
		// Each target string matches a key registered in table: CharSelect and CharSelectEX by
		// AddSelect, and PlayerData and Config in AddMenus.
		title.sceneName_CharacterSelect = "CharSelect";
		title.sceneName_CharacterSelectEX = "CharSelectEX";
		title.sceneName_PlyaerData = "PlayerData";
		title.sceneName_Config = "Config";
		MenuSounds(title);
		Picture("title_logo");
		foreach (string button in new[] { "title_button_start", "title_button_extra", "title_button_playerdata", "title_button_config", "title_button_end" })
			Picture(button);
		Picture("LockKey_EX");
		Picture("EXTRA");
		OperationGuideManager guides = Obj("OperationGuideManager").AddComponent<OperationGuideManager>();
		// The three guides share one row, 850 apart, at x = 0, 850 and 1700.
		guides.OperationGuide_0 = Picture("OperationGuide_0", null, 0, -200);
		guides.OperationGuide_1 = Picture("OperationGuide_1", null, 850, -200);
		guides.OperationGuide_2 = Picture("OperationGuide_2", null, 1700, -200);
	}

	/// <summary>A menu manager's fade-out time and its three sound effects (the fields share their names).</summary>
	static void MenuSounds(dynamic manager)
	{
		// The parameter is dynamic, so each field is found by name at run time. A manager that
		// lacks one of these fields throws a RuntimeBinderException here instead of failing to
		// compile.
		manager.fadeOutSecond = 1;
		manager.SE_CHOICE = Sound("SE_CHOICE");
		manager.SE_OK = Sound("SE_OK");
		manager.SE_NG = Sound("SE_NG");
	}

	static void Config()
	{
		ConfigManager config = Manager<ConfigManager>("ConfigManager");
		config.sceneName_Title = "Title";
		MenuSounds(config);
		Picture("config_bg");
		foreach (string button in new[] { "title_button_bgm", "title_button_se", "title_button_ext" })
			Picture(button);
		config.BGMVolumeText = Text("BGMVolumeText");
		config.SEVolumeText = Text("SEVolumeText");
		config.BGM_CHART = Shape("BGM_CHART");
		config.BGM_CHART.AddComponent<Chart_BGM>();
		config.SE_CHART = Shape("SE_CHART");
		config.SE_CHART.AddComponent<Cart_SE>();
	}

	static void PlayerData()
	{
		// The manager comes first: it runs first each frame, so a key meant for an open window is
		// not taken by the screen behind it as well.
		PlayerDataManager data = Manager<PlayerDataManager>("PlayerDataManager");
		data.sceneName = "Title";
		// This must run before InitWindow, because both windows copy SE_CHOICE and SE_OK from the
		// manager and would otherwise copy nulls.
		MenuSounds(data);
		Picture("playerdata_bg");
		Picture("button_initialize");
		Picture("button_ext");
		data.TOPBAND_NORMAL = Picture("TOPBAND_NORMAL");
		data.TOPBAND_EX = Picture("TOPBAND_EX");
		data.TOPBAND_RIGHTARROW = Picture("TOPBAND_RIGHTARROW");
		data.TOPBAND_LEFTARROW = Picture("TOPBAND_LEFTARROW");
		// HIGHSCOREVIEWER is set before the windows are built, because InitWindow hands it to each
		// window as PLAYER_DATA_TEXT.
		data.HIGHSCOREVIEWER = Obj("HIGHSCOREVIEWER");
		HighScoreViewer viewer = data.HIGHSCOREVIEWER.AddComponent<HighScoreViewer>();
		// The four score texts are children of the viewer object, one for each heroine.
		viewer.ReimuScoreText = Text("ReimuScoreText", data.HIGHSCOREVIEWER);
		viewer.MarisaScoreText = Text("MarisaScoreText", data.HIGHSCOREVIEWER);
		viewer.YoumuScoreText = Text("YoumuScoreText", data.HIGHSCOREVIEWER);
		viewer.SakuyaScoreText = Text("SakuyaScoreText", data.HIGHSCOREVIEWER);
		data.SUB_WINDOW = Picture("SUB_WINDOW");
		InitWindow(data.SUB_WINDOW.AddComponent<HighScoreInitSubWindow>(), data);
		data.SUB_WINDOWEX = Picture("SUB_WINDOWEX");
		InitWindow(data.SUB_WINDOWEX.AddComponent<HighScoreInitSubWindowEX>(), data);
		PlayerData_OperationGuideManager guides = Obj("PlayerData_OperationGuideManager").AddComponent<PlayerData_OperationGuideManager>();
		guides.OperationGuide_0 = Picture("OperationGuide_0", null, 0, -200);
		// This guide sits 800 to the right of the first, on the same row.
		guides.OperationGuide_1 = Picture("OperationGuide_1", null, 800, -200);
	}

	/// <summary>Fills a high score reset window (normal or EX: the same fields) and its two buttons.</summary>
	static void InitWindow(MonoBehaviour window, PlayerDataManager data)
	{
		// The window is used as dynamic because the normal and EX window types share these field
		// names but have no shared declared type here.
		dynamic w = window;
		w.SE_CHOICE = data.SE_CHOICE;
		w.SE_OK = data.SE_OK;
		// The two buttons are children of the window, so they move and hide along with it.
		w.SELECT_INIT = Picture("SELECT_INIT", window.gameObject);
		w.SELECT_CANCEL = Picture("SELECT_CANCEL", window.gameObject);
		// SceneManager receives the manager's GameObject, not the PlayerDataManager component
		// itself.
		w.SceneManager = data.gameObject;
		w.PLAYER_DATA_TEXT = data.HIGHSCOREVIEWER;
	}
}
