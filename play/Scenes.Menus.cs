// Scenes: the logo, the opening and the title menu.
using UnityEngine;

public static partial class Scenes
{
	static partial void AddMenus()
	{
		table["Logo"] = Logo;
		table["Opening"] = Opening;
		table["Title"] = Title;
	}

	static void Logo()
	{
		LogoManager logo = Manager<LogoManager>("LogoManager");
		logo.sceneName = "Opening";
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
		GameObject guide = Picture("OperationGuide_0", null, 0, -300);
		guide.AddComponent<OpeningBGMover>().OperationGuide_0 = guide;
	}

	static void Title()
	{
		TitleManager title = Manager<TitleManager>("TitleManager");
		title.sceneName_CharacterSelect = "CharSelect";
		title.sceneName_CharacterSelectEX = "CharSelectEX";
		title.sceneName_PlyaerData = "PlayerData";
		title.sceneName_Config = "Config";
		title.fadeOutSecond = 1;
		title.SE_CHOICE = Sound("SE_CHOICE");
		title.SE_OK = Sound("SE_OK");
		title.SE_NG = Sound("SE_NG");
		Picture("title_logo");
		foreach (string button in new[] { "title_button_start", "title_button_extra", "title_button_playerdata", "title_button_config", "title_button_end" })
			Picture(button);
		Picture("LockKey_EX");
		Picture("EXTRA");
		OperationGuideManager guides = Obj("OperationGuideManager").AddComponent<OperationGuideManager>();
		guides.OperationGuide_0 = Picture("OperationGuide_0", null, 0, -200);
		guides.OperationGuide_1 = Picture("OperationGuide_1", null, 850, -200);
		guides.OperationGuide_2 = Picture("OperationGuide_2", null, 1700, -200);
	}
}
