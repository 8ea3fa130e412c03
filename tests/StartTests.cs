/*
 * Drives the game through a runner: boots from the first scene to the title menu, quits through
 * the menu, and checks that Main started straight at the title loads saved data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FromTheLogoWaitingReachesTitleAndWritesBothSaveFiles()
	{
		Runner.Start(Scenes.First);
		WaitFor("Opening", 4.5f);
		// Exactly two files must exist in the working directory once the opening appears.
		Assert.Equal(2, Directory.GetFiles(".").Length);
		WaitFor("Title", 40);
		Runner.Wait(0.5f);
		Assert.True(Runner.Shows("title_button_start"));

		Runner.Press(KeyCode.DownArrow);
		Assert.True(Runner.Shows("title_button_playerdata"));
		Assert.False(Runner.Shows("title_button_start"));
		Assert.True(Runner.Shows("LockKey_EX"));
	}

	[Fact]
	public void EndThenZQuits()
	{
		StartAt("Title");
		Runner.Press(KeyCode.UpArrow);
		Runner.Press(KeyCode.Z);
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void AStartPastTheLogoLoadsTheSaveFirst()
	{
		MarisaSaveData.setData(1, 0, 3, 1, 170000);
		SaveAndLoad.Save();
		// Zeroing the last value after saving means EXTRA can only appear if the save was loaded.
		MarisaSaveData.setData(1, 0, 3, 1, 0);
		Console.SetIn(new StringReader("wait 0.1\n"));
		Program.Main(new[] { "--scene", "Title" });
		Assert.True(Runner.Shows("EXTRA"));
	}
}
