/*
 * Plays ordinary stages frame by frame with a chosen heroine. Play starts the stage and waits out
 * its opening, and Hunt steers the player under the nearest enemy and shoots. The tests check
 * scores, lives, reloads, the continue screen, pausing and Sakuya's time stop by comparing
 * snapshots of objects taken before and after a wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	/// <summary>
	/// Player() indexes this by the current character's number, so the order must match the values
	/// of the Common character constants.
	/// </summary>
	static readonly string[] Players = { "Reimu_Back", "Marisa_Back", "Youmu_Back", "Sakuya_Back" };

	/// <summary>Starts a stage with a heroine and waits out the fade and the 3-2-1 countdown.</summary>
	static void Play(string stage, int heroine = Common.REIMU)
	{
		Common.setCurrentCharacter(heroine);
		StartAt(stage);
		Runner.Wait(4);
	}

	static GameObject Player() { return GameObject.Find(Players[Common.getCurrentCharacter()]); }
	static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
	static string TextOf(string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	/// <summary>Plays frame by frame as a player would: walks under the nearest enemy and
	/// shoots, until done (checked after each frame) or the seconds run out.</summary>
	static void Hunt(Func<bool> done, float seconds)
	{
		for (int frame = 0; frame < seconds * 60 && !done(); frame++)
		{
			GameObject player = Player();
			// The target is the enemy closest in x. With no player or no enemy, dx is 0 and no key
			// is held.
			GameObject target = player == null ? null : Enemies().OrderBy(e => Math.Abs(e.transform.position.x - player.transform.position.x)).FirstOrDefault();
			float dx = target == null ? 0 : target.transform.position.x - player.transform.position.x;
			Input.SetKey(KeyCode.RightArrow, dx > 0.2f);
			Input.SetKey(KeyCode.LeftArrow, dx < -0.2f);
			// Z is held only on even frames, so it goes down and up again and counts as a new
			// press every two frames.
			Input.SetKey(KeyCode.Z, target != null && Math.Abs(dx) < 0.6f && frame % 2 == 0);
			Runner.Wait(1f / 60);
		}
		Input.ReleaseAll();
	}

	[Fact]
	public void AShotSplitsABallIntoTwoOfTheNextSizeAndAddsItsScoreThenTheComboPays()
	{
		Play("1-1");
		Hunt(() => CommonControl.getScore() > 0, 10);
		// The first hit scores 10000 and leaves exactly one left-hand half. About 2.1 s later the
		// combo pays 1000 more, for 11000.
		Assert.Equal(10000, CommonControl.getScore());
		Assert.True(Runner.Shows("kedama_50b_L_C") && Runner.Shows("kedama_50b_R_C"));
		Assert.Single(Enemies(), e => e.name == "kedama_50b_L_C");
		Runner.Wait(0.5f);
		Assert.Contains("text combo: 1 Combo", Runner.Show());

		Runner.Wait(1.6f);
		Assert.Equal(11000, CommonControl.getScore());
	}

	[Fact]
	public void ABallThatTwoPiecesOfTheLaserTouchInOneFrameSplitsOnce()
	{
		// Marisa's laser can touch one ball with several pieces at once, yet one split gives 10000
		// and a single left half.
		Play("1-1", Common.MARISA);
		for (int i = 0; i < 40 && CommonControl.getScore() == 0; i++) Runner.Press(KeyCode.Z);
		Assert.Equal(10000, CommonControl.getScore());
		Assert.Single(Enemies(), e => e.name == "kedama_50b_L_C");
	}

	[Fact]
	public void AClearAddsTheTimeBonusAndLoadsTheNextStage()
	{
		Play("1-1");
		int before = 0, combo = 0;
		// Each frame before the clear picture shows, the score and combo are recorded, so they
		// hold the last values before the bonus.
		Hunt(() =>
		{
			if (Runner.Shows("gameClearPicts")) return true;
			before = CommonControl.getScore();
			combo = int.Parse(TextOf("combo").Split(' ')[0]);
			return false;
		}, 30);
		Assert.True(Runner.Shows("gameClearPicts"));
		float left = GameObject.Find("MainCamera").GetComponent<StageControl>().getTime();
		// The bonus is whole seconds left times 1000, plus combo*(combo+1)/2*1000. For example,
		// 12.7 s left and a combo of 3 add 12000 + 6000 = 18000.
		Assert.Equal(before + (int)Math.Floor(left) * 1000 + combo * (combo + 1) / 2 * 1000, CommonControl.getScore());
		Assert.True(Runner.Shows("Reimu_Clear(Clone)"));
		WaitFor("1-2", 8);
	}

	[Fact]
	public void AHitCostsALifeAndReloadsTheStage()
	{
		Play("1-1");
		StageControl control = GameObject.Find("MainCamera").GetComponent<StageControl>();
		for (int i = 0; i < 100 && control != null; i++) Runner.Wait(0.1f);
		Assert.Equal("1-1", Runner.scene);
		Assert.Equal(2, CommonControl.getLife());
		Runner.Wait(0.1f);
		Assert.Equal("2", TextOf("life"));
		Assert.True(Runner.Shows("gameStartPicts"));
	}

	/// <summary>With no life left, standing still in 1-2 until hit brings the continue screen.</summary>
	static void LoseTheLastLife()
	{
		CommonControl.setLife(0);
		CommonControl.setScore(50000);
		Play("1-2");
		for (int i = 0; i < 200 && !Runner.Shows("continuePicts"); i++) Runner.Wait(0.1f);
		Runner.Wait(2.5f);
		Assert.True(Runner.Shows("star"));
	}

	[Fact]
	public void ContinueRestartsTheAreaAtItsFirstStageWithScoreZero()
	{
		LoseTheLastLife();
		Runner.Press(KeyCode.Z);
		// Continuing from 1-2 goes back to 1-1, with the 50000 score dropped to 0 and lives back
		// to 3.
		WaitFor("1-1", 8);
		Assert.Equal(0, CommonControl.getScore());
		Assert.Equal(3, CommonControl.getLife());
	}

	[Fact]
	public void GameOverGoesToTheTitle()
	{
		LoseTheLastLife();
		Runner.Press(KeyCode.RightArrow);
		Runner.Press(KeyCode.Z);
		Assert.True(Runner.Shows("gameoverPicts"));
		WaitFor("Title", 10);
	}

	static List<(Rigidbody2D body, Vector2 velocity, bool kinematic)> Bodies()
	{
		// The tuples copy each body's velocity and kinematic flag at the moment of the call, so a
		// snapshot stays as it was while the game changes.
		return Engine.sceneObjects.Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody2D>() != null)
			.Select(o => o.GetComponent<Rigidbody2D>()).Select(b => (b, b.velocity, b.isKinematic)).ToList();
	}

	[Fact]
	public void PauseThenResumeGivesEveryBodyItsVelocityBack()
	{
		Play("2-2");
		Runner.Wait(0.5f);
		var moving = Bodies();
		Assert.Contains(moving, b => b.velocity != Vector2.zero);
		// Escape held for one frame pauses. Every body must then be kinematic and at rest, with
		// the score label dimmed to alpha 0.1.
		Input.SetKey(KeyCode.Escape, true);
		Runner.Wait(1f / 60);
		Input.SetKey(KeyCode.Escape, false);
		Assert.True(Runner.Shows("PausePicts"));
		Assert.Equal(0.1f, GameObject.Find("score").GetComponent<GUIText>().color.a, 3);
		Assert.All(Bodies(), b => Assert.True(b.kinematic && b.velocity == Vector2.zero));
		var still = Bodies().Select(b => b.body.transform.position).ToList();
		Runner.Wait(1);
		Assert.Equal(still, Bodies().Select(b => b.body.transform.position).ToList());

		Input.SetKey(KeyCode.Escape, true);
		Runner.Wait(1f / 60);
		Assert.False(Runner.Shows("PausePicts"));
		// Compared in list order, so each body must come back in the same place with the velocity
		// and kinematic flag it had before the pause.
		Assert.Equal(moving.Select(b => (b.velocity, b.kinematic)), Bodies().Select(b => (b.velocity, b.kinematic)));
	}

	[Fact]
	public void SakuyasTimeStopFreezesTheEnemiesAndHerKnivesButNotHer()
	{
		Play("2-2", Common.SAKUYA);
		// Z throws the knife and X stops time. During the 1 s walk right, the enemies and knife
		// stay put while Sakuya moves over 1 unit.
		Runner.Press(KeyCode.Z, 0.1f);
		GameObject knife = GameObject.Find("Sakuya_Knife_Center");
		Runner.Press(KeyCode.X, 0.1f);
		Vector3[] enemies = Enemies().Select(e => e.transform.position).ToArray();
		Vector3 flying = knife.transform.position, her = Player().transform.position;
		Runner.Hold(KeyCode.RightArrow, 1);
		Assert.Equal(enemies, Enemies().Select(e => e.transform.position).ToArray());
		Assert.Equal(flying, knife.transform.position);
		Assert.True(Player().transform.position.x > her.x + 1);

		// 2.5 s later time runs again: the enemies have moved, and the knife is gone or higher
		// than where it stopped.
		Runner.Wait(2.5f);
		Assert.NotEqual(enemies, Enemies().Select(e => e.transform.position).ToArray());
		Assert.True(knife == null || knife.transform.position.y > flying.y);
	}
}
