/*
 * Covers the end of a run: Results compares the total with the saved record and resets the
 * heroine's run, and the credits, epilogue and results screens advance on Z.
 */
using UnityEngine;
using Xunit;

public class EndingTests : GameTest
{
	[Fact]
	public void ATotalAboveTheRecordIsStoredAsTheHighScoreAndTheRunIsReset()
	{
		Common.setCurrentCharacter(Common.MARISA);
		MarisaSaveData.setData(5, 1500000, 2, 1, 1000000);
		CommonControl.setScore(1500000);
		CommonControl.setLife(2);
		CommonControl.setBomb(1);
		// Marisa ends with 1500000 points, 2 lives and 1 bomb against a record of 1000000. X moves
		// on to Results.
		StartAt("Ending");
		Runner.Press(KeyCode.X);
		WaitFor("Results", 6);
		Runner.Wait(0.1f);

		Assert.True(Runner.Shows("HighScoreUpdate"));
		Assert.Equal("1620000", GameObject.Find("TotalScore").GetComponent<GUIText>().text);
		// The loaded save shows the run reset to area 1, score 0, 3 lives and 1 bomb, with the
		// total kept as the record.
		SaveAndLoad.Load();
		Assert.Equal(new[] { 1, 0, 3, 1, 1620000 }, new[] { MarisaSaveData.getArea(), MarisaSaveData.getScore(), MarisaSaveData.getLife(), MarisaSaveData.getBomb(), MarisaSaveData.getHighscore() });

		Runner.Press(KeyCode.Z);
		WaitFor("Title", 6);
		Runner.Wait(0.1f);
		Runner.Press(KeyCode.DownArrow);
		Assert.True(Runner.Shows("title_button_extra"));
	}

	[Fact]
	public void ATotalBelowTheRecordLeavesIt()
	{
		ReimuSaveData.setData(3, 200, 1, 0, 9000000);
		CommonControl.setScore(200);
		StartAt("Results");

		Assert.False(Runner.Shows("HighScoreUpdate"));
		Assert.Equal(9000000, ReimuSaveData.getHighscore());
		Assert.Equal(1, ReimuSaveData.getArea());
	}

	[Fact]
	public void ZSkipsTheCreditsToTheEnding()
	{
		StartAt("EndCredits");
		Runner.Wait(5);
		Assert.True(Runner.Shows("STAFF(Clone)"));
		Runner.Press(KeyCode.Z);
		WaitFor("Ending", 6);
	}

	[Fact]
	public void TheEpilogueGoesOnOnlyAfterItsStoryAndTheLogo()
	{
		StartAt("EpilogueEx");
		Runner.Wait(6);
		Runner.Press(KeyCode.Z);
		Runner.Press(KeyCode.Z);
		Runner.Wait(6);
		Assert.Equal("EpilogueEx", Runner.scene);

		Runner.Press(KeyCode.Z);
		Assert.False(Runner.Shows("SENARIO_NONAME"));
		Runner.Press(KeyCode.Z);
		Runner.Wait(7);
		Assert.Equal("EpilogueEx", Runner.scene);
		// Z presses move the epilogue on only once its story is read and the logo has settled near
		// y 0.
		Assert.InRange(GameObject.Find("SUB_LOGO").transform.position.y, -0.1f, 0.1f);

		Runner.Press(KeyCode.Z);
		WaitFor("ResultsEx", 6);
	}
}
