/*
 * Plays the boss and EX stages through Runner. Each test starts a stage, presses Z through its
 * story and waits for a spell card's fight, then clears cards by destroying every Enemy-tagged
 * object. It then checks the scene change, save, life count or timing that follows. The helpers
 * run in that order, with PlayToTimeZero and ReadEndStory ending an EX fight. Every wait polls in
 * small steps under a cap, so a state that is never reached fails an assertion instead of running
 * forever.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
	static StageControl Control() { return GameObject.Find("MainCamera").GetComponent<StageControl>(); }
	static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }

	/// <summary>Starts a boss or EX stage and reads its story: 3 s, then Z through its lines.</summary>
	static void StartAndReadStory(string stage)
	{
		StartAt(stage);
		Runner.Wait(3);
		for (int i = 0; i < 10 && Runner.Shows("InitScript"); i++) Runner.Press(KeyCode.Z, 0.1f);
	}

	/// <summary>Runs until the fight of the card is on (after its cut-in and count).</summary>
	static void WaitForFight()
	{
		for (int i = 0; i < 150 && !Control().getPlaying(); i++) Runner.Wait(0.1f);
		Assert.True(Control().getPlaying());
	}

	/// <summary>Pops every enemy of the card at once, as a volley of shots would.</summary>
	static void ClearCard()
	{
		WaitForFight();
		// Every Enemy-tagged object goes in one frame, and the 0.1 s wait lets the stage notice
		// the card is empty.
		foreach (GameObject enemy in Enemies()) UnityEngine.Object.Destroy(enemy);
		Runner.Wait(0.1f);
	}

	[Fact]
	public void ABossStagesStoryEndsOnZThenTheFirstCardCutsInCountsAndFights()
	{
		// The story shows its first line about 3 s in, with no timer yet. One Z moves to the next
		// line and the second Z ends it.
		StartAt("2-5");
		Runner.Wait(3.2f);
		Assert.Contains("text InitScript: …", Runner.Show());
		Assert.False(Runner.Shows("time"));
		Runner.Press(KeyCode.Z, 0.1f);
		Assert.True(Runner.Shows("InitScript"));

		Runner.Press(KeyCode.Z, 0.05f);
		Assert.False(Runner.Shows("InitScript"));
		Assert.True(Runner.Shows("CutIn1") && Runner.Shows("time"));
		Runner.Wait(6);
		Assert.True(Runner.Shows("SpellCard1(Clone)"));
		Assert.Contains("text cutInCount1: 3", Runner.Show());
		// During the cut-in and the count, the card's two enemies exist but are kinematic, and the
		// fight is not on.
		Assert.False(Control().getPlaying());
		Assert.Equal(2, Enemies().Length);
		Assert.All(Enemies(), e => Assert.True(e.GetComponent<Rigidbody2D>().isKinematic));
		WaitForFight();
		Assert.False(Runner.Shows("cutInPicts1"));
	}

	[Fact]
	public void ClearingACardBringsTheBossBackToTheCentreAndStartsTheNext()
	{
		StartAndReadStory("2-5");
		ClearCard();
		// Right after the clear, the fight is off and the card counter reads 1. Up to 10 s is
		// allowed for the next cut-in, by which time the boss must be back at (0, 2.5, 0).
		Assert.False(Control().getPlaying());
		Assert.Equal(1, StageControl.getNowSpellCardNum());
		for (int i = 0; i < 100 && !Runner.Shows("CutIn2"); i++) Runner.Wait(0.1f);
		Assert.Equal(new Vector3(0, 2.5f, 0), GameObject.Find("Boss").transform.position);
		WaitForFight();
		Assert.True(Runner.Shows("SpellCard2(Clone)"));
		Assert.Equal(3, Enemies().Length);
	}

	[Fact]
	public void AfterTheLastCardTheBossFadesThenTheEndStoryAndTheClearSaveTheNextAreaAndLoadTheMap()
	{
		StartAndReadStory("2-5");
		for (int card = 0; card < 3; card++) ClearCard();
		SpriteRenderer boss = GameObject.Find("Boss").GetComponent<SpriteRenderer>();
		// Three clears end this boss, and the boss sprite's alpha must reach 0 before the end
		// story shows.
		for (int i = 0; i < 100 && boss.color.a > 0; i++) Runner.Wait(0.1f);
		Assert.Equal(0, boss.color.a);
		for (int i = 0; i < 100 && !Runner.Shows("InitScript"); i++) Runner.Wait(0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
		int score = CommonControl.getScore();
		Assert.True(score > 0);
		WaitFor("Map2-3", 5);

		// Overwriting Reimu's record in memory and loading it back proves the clear wrote area 3
		// and the run's score to the save file.
		ReimuSaveData.setData(1, 0, 3, 1, 0);
		SaveAndLoad.Load();
		Assert.Equal(3, ReimuSaveData.getArea());
		Assert.Equal(score, ReimuSaveData.getScore());
	}

	[Fact]
	public void TheFiveCardsOfTheLastAreaLeadToTheCredits()
	{
		StartAndReadStory("5-5");
		WaitForFight();
		Runner.Hold(KeyCode.RightArrow, 1);
		for (int card = 0; card < 5; card++)
		{
			ClearCard();
			Assert.Equal(card + 1, StageControl.getNowSpellCardNum());
		}
		for (int i = 0; i < 100 && !Runner.Shows("InitScript"); i++) Runner.Wait(0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
		WaitFor("EndCredits", 5);
	}

	[Fact]
	public void KaguyasFirstWarningComesFiveSecondsIntoTheFight()
	{
		StartAndReadStory("3-5");
		WaitForFight();
		string[] warnings = { "warning_L", "warning_C", "warning_R" };
		// 290 frames of 1/60 s are about 4.83 s with no warning. 0.2 s more brings it to about
		// 5.03 s, when warning_R must show.
		for (int i = 0; i < 290; i++)
		{
			Assert.DoesNotContain(warnings, Runner.Shows);
			Runner.Wait(1f / 60);
		}
		Runner.Wait(0.2f);
		Assert.True(Runner.Shows("warning_R"));
	}

	[Fact]
	public void ALostLifeReloadsTheBossStageAndSkipsItsStory()
	{
		StartAndReadStory("3-5");
		WaitForFight();
		StageControl control = Control();
		// The reload destroys this StageControl, so the Unity null check turns true. Up to 60 s is
		// allowed for a hit.
		for (int i = 0; i < 600 && control != null; i++) Runner.Wait(0.1f);
		Assert.Equal("3-5", Runner.scene);
		Assert.Equal(2, CommonControl.getLife());
		Runner.Wait(5);
		Assert.False(Runner.Shows("InitScript"));
		Assert.True(Runner.Shows("SpellCard1(Clone)"));
	}

	/// <summary>Starts an EX stage's fight and runs its time down to a moment before 0.</summary>
	static void PlayToTimeZero(string stage)
	{
		StartAndReadStory(stage);
		WaitForFight();
		Control().time = 0.2f;
		Runner.Wait(0.3f);
	}

	/// <summary>Presses Z through the end story once it shows.</summary>
	static void ReadEndStory()
	{
		for (int i = 0; i < 150 && !Runner.Shows("InitScript"); i++) Runner.Wait(0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
		Runner.Press(KeyCode.Z, 0.1f);
	}

	[Fact]
	public void AnExFirstPartEndsAtTimeZeroWhenTheLastThunderPopsTheBallsThenLoadsTheSecond()
	{
		StartAndReadStory("EX1-1");
		WaitForFight();
		Assert.NotEmpty(Enemies());
		// With 0.5 s left, the last thunder shows after 0.6 s. 0.6 s later every ball is gone and
		// the fight is off.
		Control().time = 0.5f;
		Runner.Wait(0.6f);
		Assert.True(Runner.Shows("Thunder(Clone)"));
		Runner.Wait(0.6f);
		Assert.Empty(Enemies());
		Assert.False(Control().getPlaying());
		WaitFor("EX1-2", 15);
	}

	[Fact]
	public void AnExSecondPartIsClearedOfItsBallsAfterTimeZeroThenSavesTheExAreaAndLoadsTheMap()
	{
		PlayToTimeZero("EX2-2");
		Assert.True(Runner.Shows("pangallkedama"));
		Assert.Empty(Enemies());
		Assert.True(CommonControl.getScore() > 0);
		ReadEndStory();
		WaitFor("MapEX2-3", 5);

		// Loading over this in-memory record shows the EX clear saved area 3 and a continue flag
		// of false.
		ReimuSaveData.setDataEx(1, 0, 3, 1, 0, 0);
		SaveAndLoad.Load();
		Assert.Equal(3, ReimuSaveData.getAreaEx());
		Assert.False(ReimuSaveData.getContinueEx());
	}

	[Fact]
	public void OnAnExStageAHitCostsALifeAndThePlayerBlinks()
	{
		StartAndReadStory("EX1-1");
		WaitForFight();
		for (int i = 0; i < 600 && CommonControl.getLife() == 3; i++) Runner.Wait(1f / 60);
		Assert.Equal(2, CommonControl.getLife());
		SpriteRenderer player = GameObject.Find("Reimu_Back").GetComponent<SpriteRenderer>();
		// The player's alpha, sampled over 20 frames, must catch both 0 and 1. The fight goes on
		// instead of reloading.
		float[] alphas = Enumerable.Range(0, 20).Select(i => { Runner.Wait(1f / 60); return player.color.a; }).ToArray();
		Assert.Contains(0f, alphas);
		Assert.Contains(1f, alphas);
		Assert.Equal("2", GameObject.Find("life").GetComponent<GUIText>().text);
		Assert.True(Control().getPlaying());
	}

	[Fact]
	public void AContinueRestartsTheExAreaWithTheFlagThatSendsEx52ToTheBadEpilogue()
	{
		// With no life left, the first hit leads to the continue screen. Z there restarts the area
		// at EX5-1 with one continue counted.
		CommonControl.setLife(0);
		StartAndReadStory("EX5-2");
		WaitForFight();
		for (int i = 0; i < 600 && !Runner.Shows("continuePicts"); i++) Runner.Wait(0.1f);
		Runner.Wait(2.5f);
		Runner.Press(KeyCode.Z);
		WaitFor("EX5-1", 8);
		Assert.Equal(1, CommonControl.getContinue());

		PlayToTimeZero("EX5-2");
		foreach (GameObject heart in Enemies()) UnityEngine.Object.Destroy(heart);
		ReadEndStory();
		WaitFor("BadEpilogueEx", 5);
	}

	[Fact]
	public void AHomingShotLeftWithNoTargetAfterTheCardFliesOn()
	{
		CommonControl.setLife(9);
		StartAndReadStory("EX1-1");
		WaitForFight();
		Runner.Press(KeyCode.X, 9.85f);
		Runner.Press(KeyCode.Z, 1f / 60);
		GameObject shot = GameObject.Find("Reimu_Ofuda(Clone)");
		// Waits up to 60 frames for isSuper to clear while the shot from the single Z frame is
		// still in flight.
		for (int i = 0; i < 60 && StageControl.isSuper; i++) Runner.Wait(1f / 60);
		Assert.True(shot != null && !StageControl.isSuper);
		foreach (GameObject enemy in Enemies()) UnityEngine.Object.Destroy(enemy);
		Vector3 left = shot.transform.position;
		Runner.Wait(0.25f);
		// With every enemy gone, the shot must be destroyed or have moved more than 1 unit up in
		// 0.25 s.
		Assert.True(shot == null || shot.transform.position.y > left.y + 1);
	}

	[Fact]
	public void AGapOpenedJustBeforeAPauseStillSendsItsBallAfterTheResume()
	{
		StartAndReadStory("EX2-1");
		WaitForFight();
		BoxCollider2D gate = GameObject.Find("Sukima_EX2_1").GetComponent<BoxCollider2D>();
		// Waits up to 600 frames for the gap's collider to turn on, then puts a kedama on it so
		// the gap opens within 10 frames.
		for (int i = 0; i < 600 && !gate.enabled; i++) Runner.Wait(1f / 60);
		Enemies().First(e => e.name.StartsWith("kedama")).transform.position = gate.transform.position;
		for (int i = 0; i < 10 && !Runner.Shows("Sukima2(Clone)"); i++) Runner.Wait(1f / 60);
		Assert.True(Runner.Shows("Sukima2(Clone)"));
		Runner.Press(KeyCode.Escape, 1);
		Runner.Press(KeyCode.Escape, 0.6f);
		Assert.True(Runner.Shows("Speca_Sukima_Shot(Clone)"));
	}

	[Fact]
	public void TheHeartSpawnerMakesNothingMoreAfterItsLastPop()
	{
		// Sixty lives keep the run going through the 53 s wait. In the next second at most 20
		// objects may be added.
		CommonControl.setLife(60);
		StartAndReadStory("EX5-1");
		WaitForFight();
		Runner.Wait(53);
		int objects = Engine.sceneObjects.Count;
		Runner.Wait(1);
		Assert.InRange(Engine.sceneObjects.Count, 0, objects + 20);
	}

	[Fact]
	public void TheLastExStageEndsWithoutAStoryInTheEpilogue()
	{
		PlayToTimeZero("EX6-2");
		// While EX6-2 is still loaded, for up to 15 s, no story may show before the epilogue.
		for (int i = 0; i < 150 && Runner.scene == "EX6-2"; i++)
		{
			Assert.False(Runner.Shows("InitScript"));
			Runner.Wait(0.1f);
		}
		Assert.Equal("EpilogueEx", Runner.scene);
	}
}
