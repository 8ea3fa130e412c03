/*
 * Drives the title, config and player data menus with key presses and reads their labels through
 * TextOf, checking what each choice saves.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string TextOf(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	[Fact]
	public void TheExtraEntryIsSkippedWithNoHighScoreAndOfferedWithOne()
	{
		StartAt("Title");
		// With no high score saved, Down skips the extra entry and goes straight to player data.
		Runner.Press(KeyCode.DownArrow);
		Assert.True(Runner.Shows("title_button_playerdata"));
		Runner.Press(KeyCode.UpArrow);
		Assert.True(Runner.Shows("title_button_start"));

		MarisaSaveData.setData(1, 0, 3, 1, 500);
		StartAt("Title");
		Assert.True(Runner.Shows("EXTRA"));
		Assert.False(Runner.Shows("LockKey_EX"));
		Runner.Press(KeyCode.DownArrow);
		Assert.True(Runner.Shows("title_button_extra"));
		Runner.Press(KeyCode.Z);
		WaitFor("CharSelectEX", 3);
	}

	[Fact]
	public void TheVolumesChosenInConfigAreSavedAndLoadedAgainAtTheLogo()
	{
		StartAt("Config");
		// Three Rights on the first row bring BGM to 40, then Down and one Left set the second
		// row. X back to the title saves both.
		for (int i = 0; i < 3; i++) Runner.Press(KeyCode.RightArrow);
		Runner.Press(KeyCode.DownArrow);
		Runner.Press(KeyCode.LeftArrow);
		Assert.Equal("40", TextOf("BGMVolumeText"));
		Runner.Press(KeyCode.X);
		WaitFor("Title", 3);

		// Setting other values in memory proves the Logo scene reads the saved volumes back.
		CommonParameter.setData(0.1f, 0.4f);
		StartAt("Logo");
		Assert.Equal(0.4f, CommonParameter.bgmVolume);
		Assert.Equal(0.3f, CommonParameter.seVolume);
	}

	[Fact]
	public void TheResetZeroesTheHighScoresOfTheViewShownAndKeepsTheRest()
	{
		ReimuSaveData.setData(3, 1200, 2, 1, 5000);
		SakuyaSaveData.setDataEx(2, 800, 3, 0, 4000, 1);
		YoumuSaveData.setDataEx(4, 900, 1, 1, 3000, 0);
		SaveAndLoad.Save();
		SaveAndLoad.SaveEx();
		StartAt("PlayerData");
		// Right switches to the EX view. Up, Z, Up, Z then confirms the reset there.
		Runner.Press(KeyCode.RightArrow);
		Assert.Equal("4000", TextOf("SakuyaScoreText"));
		Runner.Press(KeyCode.UpArrow);
		Runner.Press(KeyCode.Z);
		Runner.Press(KeyCode.UpArrow);
		Runner.Press(KeyCode.Z);
		Assert.Equal("0", TextOf("SakuyaScoreText"));
		Runner.Press(KeyCode.X);
		Assert.False(Runner.Shows("SUB_WINDOWEX"));
		Assert.Equal("PlayerData", Runner.scene);

		// Loading over a changed record shows the reset zeroed both EX high scores. It kept
		// Reimu's normal one and the rest of Sakuya's EX record.
		SakuyaSaveData.setDataEx(1, 0, 3, 1, 4000, 0);
		SaveAndLoad.Load();
		Assert.Equal(new[] { 0, 0, 5000 }, new[] { SakuyaSaveData.getHighscoreEx(), YoumuSaveData.getHighscoreEx(), ReimuSaveData.getHighscore() });
		Assert.Equal(new[] { 2, 800, 3, 0 }, new[] { SakuyaSaveData.getAreaEx(), SakuyaSaveData.getScoreEx(), SakuyaSaveData.getLifeEx(), SakuyaSaveData.getBombEx() });
		Assert.True(SakuyaSaveData.getContinueEx());
		Assert.Equal(3, ReimuSaveData.getArea());
	}

	[Fact]
	public void TheResetWindowReopenedAfterACancelWaitsForTheNextKey()
	{
		ReimuSaveData.setData(3, 1200, 2, 1, 5000);
		StartAt("PlayerData");
		Runner.Press(KeyCode.DownArrow);
		Runner.Press(KeyCode.Z);
		// The second Z cancels the window. The Z after it must open the window again rather than
		// be used up by the cancel.
		Runner.Press(KeyCode.Z);
		Assert.False(Runner.Shows("SUB_WINDOW"));
		Runner.Press(KeyCode.Z);
		Assert.True(Runner.Shows("SUB_WINDOW"));
		Runner.Press(KeyCode.UpArrow);
		Runner.Press(KeyCode.Z);
		Assert.Equal("0", TextOf("ReimuScoreText"));
	}
}
