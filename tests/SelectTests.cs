/*
 * Drives the normal and EX character select screens: choosing a heroine, new game or continue in
 * her window, and which heroines the EX screen locks.
 */
using UnityEngine;
using Xunit;

public class SelectTests : GameTest
{
	/// <summary>Z on the heroine the cursor starts on opens her window, whose Z continues her run.</summary>
	static void ContinueFirstHeroine(string select, string map)
	{
		StartAt(select);
		Runner.Press(KeyCode.Z);
		Runner.Press(KeyCode.Z);
		WaitFor(map, 3);
	}

	[Fact]
	public void NewGameInTheWindowResetsTheHeroineAndReachesTheFirstMap()
	{
		// The window's upper choice starts a new game. Marisa's run resets to area 1, score 0, 3
		// lives and 1 bomb, keeping her 7000 record.
		MarisaSaveData.setData(3, 5000, 2, 0, 7000);
		StartAt("CharSelect");
		Runner.Press(KeyCode.DownArrow);
		Runner.Press(KeyCode.Z);
		Assert.True(Runner.Shows("SUB_MARISA"));
		Runner.Press(KeyCode.UpArrow);
		Runner.Press(KeyCode.Z);
		WaitFor("Map0-1", 3);

		Assert.Equal(Common.MARISA, Common.getCurrentCharacter());
		Assert.Equal(new[] { 1, 0, 3, 1, 7000 }, new[] { MarisaSaveData.getArea(), MarisaSaveData.getScore(), MarisaSaveData.getLife(), MarisaSaveData.getBomb(), MarisaSaveData.getHighscore() });
	}

	[Fact]
	public void ContinueFromAreaThreeLoadsItsMapWithTheSavedLifeBombAndScore()
	{
		ReimuSaveData.setData(3, 12345, 5, 2, 0);
		// Area 3 in the save leads to Map2-3, and the saved life, bomb and score become the
		// current ones.
		ContinueFirstHeroine("CharSelect", "Map2-3");

		Assert.Equal(Common.REIMU, Common.getCurrentCharacter());
		Assert.Equal(new[] { 5, 2, 12345 }, new[] { CommonControl.getLife(), CommonControl.getBomb(), CommonControl.getScore() });
	}

	[Fact]
	public void TheEXSelectPassesOverAHeroineWithNoHighScore()
	{
		// Only Marisa has a high score, so Reimu shows a lock and Up from Marisa skips her to the
		// back entry.
		MarisaSaveData.setData(-100, -100, -100, -100, 5000);
		StartAt("CharSelectEX");
		Assert.True(Runner.Shows("LockKey_Reimu"));
		Assert.False(Runner.Shows("LockKey_Marisa"));

		Runner.Press(KeyCode.UpArrow);
		Assert.True(Runner.Shows("charsel_back_on"));
		Assert.False(Runner.Shows("select_reimu_on"));
		Runner.Press(KeyCode.Z);
		WaitFor("Title", 3);
	}

	[Fact]
	public void WithNoHeroineClearedTheEXSelectStartsOnBack()
	{
		StartAt("CharSelectEX");
		Assert.True(Runner.Shows("charsel_back_on"));
		Runner.Press(KeyCode.Z);
		WaitFor("Title", 3);
	}

	[Fact]
	public void TheEXContinueKeepsTheSavedContinueFlag()
	{
		// Youmu's normal high score of 100 unlocks her EX run, and its continue flag of 1 carries
		// into the game.
		YoumuSaveData.setData(-100, -100, -100, -100, 100);
		YoumuSaveData.setDataEx(3, 900, 2, 0, 4000, 1);
		ContinueFirstHeroine("CharSelectEX", "MapEX2-3");

		Assert.Equal(1, CommonControl.getContinue());
		Assert.Equal(2, CommonControl.getLife());
	}

	[Fact]
	public void TheEXCheatKeyShowsAndKeepsReimusEXArea()
	{
		StartAt("CharSelectEX");
		Runner.Press(KeyCode.R);
		// R shows Reimu's EX area as 6 and saves it, as the Load over a reset record shows.
		Assert.Contains(Runner.Show(), line => line.StartsWith("text StatusText: れいむエリア = 6"));

		ReimuSaveData.setDataEx(1, 0, 3, 1, 0, 0);
		SaveAndLoad.Load();
		Assert.Equal(6, ReimuSaveData.getAreaEx());
	}
}
