// Scenes: the boss stages "1-5".."5-5" and the EX stages "EX1-1".."EX6-2", on the stage layout of
// the normal stages. Each adds what StageControl's boss and EX branches find: the boss "Boss", the
// cut-ins, one spell card prefab per card (boss-mode enemies that wait for the fight, and the
// boss's attacks), the stories, and on the EX stages the spawners with the enemies they pop.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Seconds of an EX stage (a boss stage "n-5" has those of its area's stages for each card).</summary>
	const float ExTime = 60;

	static partial void AddBossStages()
	{
		for (int n = 1; n <= 5; n++)
		{
			int area = n;
			table[n + "-5"] = () => BossStage(area);
		}
		for (int n = 1; n <= 6; n++)
			for (int k = 1; k <= 2; k++)
			{
				int area = n, part = k;
				table["EX" + n + "-" + k] = () => ExStage(area, part);
			}
	}

	/// <summary>"n-5": three cards (five on 5-5) against the area's boss, between two stories.</summary>
	static void BossStage(int n)
	{
		Stage s = BossLayout(60 + 10 * n, n == 5 ? 5 : 3, out GameObject boss);
		StageControl control = s.control;
		control.prefScenarioEndObj = Story("ScenarioEnd");
		switch (n)
		{
			case 1:
				// The boss hides during the cards; her two helpers bounce about in her place and
				// are the ones tagged "Boss" (StageControl makes each such object kinematic here).
				boss.tag = "Untagged";
				control.bossOjamaObj_L = Ojama(s, "bossOjama_L", -2);
				control.bossOjamaObj_R = Ojama(s, "bossOjama_R", 2);
				control.cloudObj = s.Get("cloud");
				control.bossSpellCard = Cards(
					Card(s, "SpellCard1", ("kedama_150s", -3, 1), ("kedama_150s", 3, 1)),
					Card(s, "SpellCard2", ("kedama_200s", -3, 1.5f), ("kedama_100b_P", 0, 2), ("kedama_200s", 3, 1.5f)),
					Card(s, "SpellCard3", ("kedama_250s", -3, 1.5f), ("kedama_250s", 3, 1.5f)));
				break;
			case 2:
			case 4:
				Yuyuko yuyuko = boss.AddComponent<Yuyuko>();
				s.Wire(yuyuko);
				yuyuko.butterfly = Butterfly();
				control.bossSpellCard = n == 2 ? Cards(
					Card(s, "SpellCard1", ("obake_150", -3, 2), ("obake_150", 3, 2)),
					Card(s, "SpellCard2", ("obake_200", -3, 2), ("kedama_150p", 0, 1), ("obake_150_P", 3, 2)),
					Card(s, "SpellCard3", ("obake_200", -4, 2), ("obake_200", 4, 2), ("kedama_200p_B", 0, 0.5f)))
					: Cards(
					Card(s, "SpellCard1", ("neko_150", -4, -3), ("karasu_150", 3, 2)),
					Geysers(s, Card(s, "SpellCard2", ("karasu_200", -3, 2), ("neko_200_P", 4, -3), ("kedama_200o", 0, 1))),
					Card(s, "SpellCard3", ("karasu_200", -4, 2), ("neko_200", 4, -3), ("kedama_250o_B", 0, 1)));
				break;
			case 3:
			case 5:
				Kaguya kaguya = boss.AddComponent<Kaguya>();
				s.Wire(kaguya);
				Warnings(s, kaguya, s.pausable);
				if (n == 3)
				{
					control.bossSpellCard = Cards(
						Card(s, "SpellCard1", ("usagi_150", -4, -3), ("usagi_150", 4, -3)),
						Card(s, "SpellCard2", ("usagi_200", -4, -3), ("kedama_150y_P", 0, 1), ("usagi_150", 4, -3)),
						Card(s, "SpellCard3", ("usagi_200", -4, -3), ("usagi_200", 4, -3), ("kedama_200y", 0, 1)));
					break;
				}
				control.orinObj = OrinPrefab(s);
				control.bossSpellCard = Cards(
					SuikaCard(s, Card(s, "SpellCard1", ("kedama_200s", -3, 1.5f), ("kedama_200s", 3, 1.5f))),
					Card(s, "SpellCard2", ("usagi_200", -4, -3), ("kedama_200b_P", 0, 1), ("usagi_200", 4, -3)),
					Card(s, "SpellCard3", ("karasu_200", -4, 2), ("obake_200_B", 4, 2)),
					Card(s, "SpellCard4", ("neko_200", -4, -3), ("kedama_250g", 3, 1)),
					Card(s, "SpellCard5", ("kedama_300s", -3, 1.5f), ("kedama_250p_P", 3, 1.5f)));
				break;
		}
	}

	/// <summary>"EXn-1" (survived until time 0) and "EXn-2" (cleared after time 0): one card
	/// (the EX3 stages and EX5-2 cut in a second time at 40 s) and the area's spawners.</summary>
	static void ExStage(int n, int part)
	{
		bool second = part == 2;
		Stage s = BossLayout(ExTime, n == 3 || (n == 5 && second) ? 2 : 1, out GameObject boss);
		StageControl control = s.control;
		if (second)
		{
			// At time 0 this field-wide blast (kedama pop at the touch of "maspa") pops the balls.
			GameObject pangAll = Obj("pangallkedama");
			Obj("maspa_pangall", pangAll, 0, 0.5f).AddComponent<BoxCollider2D>().size = new Vector2(FieldRight - FieldLeft, FieldTop - FieldFloor);
			if (n <= 4) control.prefScenarioEndObj = Story("ScenarioEnd");
		}
		GameObject card;
		switch (n)
		{
			case 1:
				card = Card(s, "SpellCard", ("kedama_200" + (second ? "g" : "b"), -3, 1.5f), ("kedama_200" + (second ? "p" : "y"), 3, 1.5f));
				s.Pop(-4, "kedama_100b", "kedama_100g", "kedama_150y", "kedama_50p", "kedama_100o", "kedama_150b_P");
				s.Pop(4, "kedama_50y", "kedama_100p", "kedama_100b", "kedama_150g", "kedama_150o", "kedama_100y_B");
				break;
			case 2:
				card = Card(s, "SpellCard", ("kedama_200o", -3, 1.5f), ("kedama_200g", 3, 1.5f));
				ExSpawner<PopEnemyEX2>(s, -4, 0, "kedama_100b", "kedama_100g", "kedama_150y", "kedama_150p");
				PopEnemyEX2 flan = ExSpawner<PopEnemyEX2>(s, 4, 0, "kedama_100o", "kedama_100y", "kedama_150b", "kedama_150g");
				flan.popFlan = true;
				flan.flanObj = FlanPrefab(s);
				SukimaGates(s);
				break;
			case 3:
				card = second ? MokouCard(s, Card(s, "SpellCard", ("kedama_150g", -4, 1), ("kedama_150g", 4, 1))) : Card(s, "SpellCard", ("kedama_200g", -3, 1.5f), ("kedama_200y", 3, 1.5f));
				KeineOn(s, second ? Picture("Keine", s.pausable, -4, 3) : boss);
				ExSpawner<PopEnemyEX31>(s, 0, 5, "kedama_50b", "kedama_50g", "kedama_100y", "karasu_100", "kedama_150o", "obake_100");
				break;
			case 4:
				card = Card(s, "SpellCard", ("kedama_200b", -3, 1.5f), ("kedama_200o", 3, 1.5f));
				Kaguya kaguya = Picture("Kaguya", card, 3, 3.5f).AddComponent<Kaguya>();
				s.Wire(kaguya);
				Warnings(s, kaguya, card);
				ExSpawner<PopEnemyEX4>(s, 0, 7, "usagi_100", "neko_100", "kedama_150y", "kaeru_100", "karasu_150", "obake_150");
				break;
			case 5:
				card = Card(s, "SpellCard", ("kedama_200p", -3, 1.5f), ("kedama_200p", 3, 1.5f));
				if (second) KoishiOn(s, card);
				PopEnemyEX5 hearts = ExSpawner<PopEnemyEX5>(s, 0, 7, "kedama_100p", "kedama_100y", "kedama_150p", "kedama_150g");
				hearts.heartLObj = Prefab(s.Build("Heart", true, false));
				hearts.heartRObj = Prefab(s.Build("Heart", false, false));
				if (second)
				{
					control.prefScenarioEnd1Obj = Story("ScenarioEnd1");
					control.prefScenarioEnd2Obj = Story("ScenarioEnd2");
				}
				break;
			default:
				if (second)
				{
					card = MissingPower(s);
					break;
				}
				// The spiral comes in with the card; the other formation waits at its points.
				card = Card(s, "SpellCard", ("kedama_200s", -3, 1.5f), ("kedama_200s", 3, 1.5f));
				Formation<PopEnemyEX612>(s, "Kedama_rasen1", "kedama_150s", "kedama_100b", "kedama_100g", "kedama_100o", "kedama_100y").waitTime = 5;
				Formation<PopEnemyEX61>(s, "Kedama_rasen2", "kedama_150b", "kedama_150g", "kedama_150o", "kedama_150p", "kedama_150y");
				break;
		}
		control.bossSpellCard = Cards(card);
	}

	/// <summary>The stage layout with the boss "Boss" above the field (under PausableObject, so
	/// that the pauses reach her), the cut-ins CutIn1..N and the start story.</summary>
	static Stage BossLayout(float time, int cards, out GameObject boss)
	{
		Stage s = StageLayout(time, cards);
		boss = Picture("Boss", s.pausable, 0, 2.5f);
		boss.tag = "Boss";
		boss.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
		boss.AddComponent<bossFadeOut>();
		boss.AddComponent<bossMove>();
		// A cut-in flashes across and goes: StageControl only ever shows it.
		for (int i = 1; i <= cards; i++) Picture("CutIn" + i).AddComponent<Block>();
		s.control.prefScenarioStartObj = Story("ScenarioStart");
		return s;
	}

	/// <summary>A story: its child "InitScript" shows blank placeholder lines, Z the next.</summary>
	static GameObject Story(string name)
	{
		GameObject story = Obj(name);
		Picture("storyWindow", story, 0, -2.5f);
		Text("InitScript", story).gameObject.AddComponent<SceneInit>().lines = new[] { "…", "…" };
		return Prefab(story);
	}

	static GameObject[] Cards(params GameObject[] cards)
	{
		return Array.ConvertAll(cards, Prefab);
	}

	/// <summary>A spell card: a root at the centre holding boss-mode enemies (name, x, y), still
	/// until the fight starts, then off downwards and outwards.</summary>
	static GameObject Card(Stage s, string name, params (string enemy, float x, float y)[] enemies)
	{
		GameObject card = Obj(name);
		foreach (var (enemy, x, y) in enemies)
		{
			GameObject e = s.Build(enemy, x < 0, false);
			e.transform.parent = card.transform;
			e.transform.position = new Vector3(x, y, 0);
			foreach (MonoBehaviour script in e.GetComponents<MonoBehaviour>())
				Set(script, ("isBossStage", true), ("defRight", x >= 0), ("X_SPEED_START", x < 0 ? -1.2f : 1.2f), ("Y_SPEED_START", -1f));
		}
		return card;
	}

	/// <summary>Sets the public fields that the script has.</summary>
	static void Set(object script, params (string field, object value)[] values)
	{
		foreach (var (field, value) in values) script.GetType().GetField(field)?.SetValue(script, value);
	}

	/// <summary>A solid box that bounces: Chen, a helper and the like.</summary>
	static GameObject Bouncer(string name, float size, float gravity)
	{
		GameObject go = Picture(name);
		go.AddComponent<Rigidbody2D>().gravityScale = gravity;
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		box.solid = true;
		box.bounciness = gravity == 0 ? 1 : 0;
		return go;
	}

	/// <summary>A helper of 1-5's boss (tagged "Boss"): Chen's diagonal flight, launched from
	/// the boss; she eats shots and cannot be shot down.</summary>
	static GameObject Ojama(Stage s, string name, float vx)
	{
		GameObject helper = Bouncer(name, 0.8f, 0);
		helper.tag = "Boss";
		Chen chen = helper.AddComponent<Chen>();
		s.Wire(chen);
		chen.isBossStage = true;
		chen.defRight = vx > 0;
		chen.X_SPEED_START = vx;
		chen.Y_SPEED_START = -2;
		return Prefab(helper);
	}

	/// <summary>Yuyuko's butterfly, fluttering down from her to the floor.</summary>
	static GameObject Butterfly()
	{
		GameObject b = Picture("butterfly");
		b.AddComponent<Rigidbody2D>().gravityScale = 0.2f;
		b.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
		b.AddComponent<butterfly>();
		return Prefab(b);
	}

	/// <summary>Geysers on a card: bricks that stop shots and go when the card is cleared.</summary>
	static GameObject Geysers(Stage s, GameObject card)
	{
		s.Brick("Kanketsusen", -1.5f, -2).transform.parent = card.transform;
		s.Brick("Kanketsusen", 1.5f, -2).transform.parent = card.transform;
		return card;
	}

	/// <summary>Kaguya's warnings over the left, centre and right lanes; each blinks, then grows
	/// bamboo from its BambooPlace on the floor.</summary>
	static void Warnings(Stage s, Kaguya kaguya, GameObject parent)
	{
		GameObject bamboo = BambooPrefab(s);
		GameObject[] warnings = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			warnings[i] = Picture("warning_" + "LCR"[i], parent, -4 + 4 * i, -1);
			Obj("BambooPlace", warnings[i], 0, FieldFloor + 1);
			warnings[i].AddComponent<warning>().bambooObj = bamboo;
		}
		kaguya.warningObj_L = warnings[0];
		kaguya.warningObj_C = warnings[1];
		kaguya.warningObj_R = warnings[2];
	}

	/// <summary>The bamboo: a root holding its first piece; each piece slides up and makes the
	/// next above it, and the last removes the root 3 s later. The pieces are bricks ("Renga").</summary>
	static GameObject BambooPrefab(Stage s)
	{
		GameObject next = null;
		for (int i = 10; i > 1; i--) next = Prefab(BambooPiece(s, i, next));
		GameObject root = Obj("Bamboo");
		BambooPiece(s, 1, next).transform.parent = root.transform;
		return Prefab(root);
	}

	static GameObject BambooPiece(Stage s, int number, GameObject next)
	{
		GameObject piece = s.Brick("Bamboo" + number, 0, 0);
		piece.AddComponent<Bamboo>().childBamboo = next;
		return piece;
	}

	/// <summary>Orin, hopping along the floor through each card of 5-5.</summary>
	static GameObject OrinPrefab(Stage s)
	{
		// She waits where she appears until the fight starts.
		GameObject orin = Bouncer("orin", 0.8f, 1);
		orin.GetComponent<Rigidbody2D>().isKinematic = true;
		foreach (var (probe, x, y) in new[] { ("orin_middle1", -0.2f, 0f), ("orin_middle2", 0.2f, 0f), ("orin_under1", -0.2f, -0.401f), ("orin_under2", 0.2f, -0.401f) })
			Obj(probe, orin, x, y);
		Orin script = orin.AddComponent<Orin>();
		s.Wire(script);
		script.isBossStage = true;
		script.isLeft = true;
		return Prefab(orin);
	}

	/// <summary>5-5's first card: Suika pops a ball at a random one of popplace1..5 from time to
	/// time, with a cloud, and takes the boss there.</summary>
	static GameObject SuikaCard(Stage s, GameObject card)
	{
		for (int k = 1; k <= 5; k++) Obj("popplace" + k, s.pausable, -6 + 2 * k, 3);
		Suika suika = card.AddComponent<Suika>();
		s.Wire(suika);
		suika.INTERVAL_TIME = new float[] { 3, 6, 6, 6, 6 };
		// The ball for popObjs[i] (popplace5, 1, 4, 3, 2) is enemyObjs[i + 5], where it appears.
		int[] places = { 5, 1, 4, 3, 2 };
		string[] balls = { "kedama_100s", "kedama_100b", "kedama_150g", "kedama_100o", "kedama_150y" };
		for (int i = 0; i < 5; i++)
		{
			GameObject ball = s.Build(balls[i], places[i] < 3, false);
			ball.transform.position = new Vector3(-6 + 2 * places[i], 3, 0);
			suika.enemyObjs[i + 5] = Prefab(ball);
		}
		return card;
	}

	/// <summary>An EX spawner near the top, under PausableObject: it pops the enemies from its
	/// place with a cloud, first after 2 s, then every few seconds.</summary>
	static T ExSpawner<T>(Stage s, float x, int waves, params string[] enemies) where T : Component, new()
	{
		dynamic spawner = Obj(typeof(T).Name, s.pausable, x, 3).AddComponent<T>();
		s.Wire(spawner);
		spawner.defaultWaitTime = 2f;
		// The waits after each wave (a spawner with a list of them), spread over the stage.
		if (waves > 0)
		{
			float[] waits = new float[waves];
			for (int i = 0; i < waves; i++) waits[i] = (ExTime - 10) / waves;
			spawner.INTERVAL_TIME = waits;
		}
		for (int i = 0; i < enemies.Length; i++) spawner.enemyObj[i] = Prefab(s.Build(enemies[i], i % 2 == 0, false));
		return spawner;
	}

	/// <summary>EX2's five gaps (Sukima_EX2) across the field: each opens now and then and sends
	/// a ball that touches it out of another (Sukima2), with an aimed shot.</summary>
	static void SukimaGates(Stage s)
	{
		GameObject gap = Picture("Sukima2");
		Sukima2 sukima = gap.AddComponent<Sukima2>();
		string[] balls = { "kedama_50b", "kedama_50g", "kedama_100y", "kedama_100o", "kedama_150p", "kedama_150b", "kedama_200g", "kedama_200y" };
		for (int i = 0; i < balls.Length; i++) sukima.enemyObj[i] = Prefab(s.Build(balls[i], i % 2 == 0, false));
		sukima.shotObj = Prefab(s.Shot<Jikinerai>("Speca_Sukima_Shot", 0.3f, 0.3f));
		GameObject prefab = Prefab(gap);
		for (int i = 0; i < 5; i++)
		{
			GameObject gate = Picture("Sukima_EX2_" + (i + 1), s.pausable, -4.8f + 2.4f * i, 0.8f);
			gate.AddComponent<Animator>();
			gate.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
			Sukima_EX2 script = gate.AddComponent<Sukima_EX2>();
			script.sukimaObj = prefab;
			script.selfNumber = i;
			script.defaultWaitTime = 3 + 2 * i;
			script.INTERVAL_TIME = 12;
		}
	}

	/// <summary>Flan, popped by EX2's spawner: after 2 s she swings Leavatein (two blades that
	/// turn from the player's direction), after 4 s she fades away.</summary>
	static GameObject FlanPrefab(Stage s)
	{
		GameObject blade = Obj("Leavatein");
		blade.tag = "Leavatein";
		for (int i = 1; i <= 2; i++) Picture("Leavatein" + i, blade, 0, -1.5f).AddComponent<BoxCollider2D>().size = new Vector2(0.3f, 3);
		Leavatein leavatein = blade.AddComponent<Leavatein>();
		leavatein.startTargetObj = s.player;
		leavatein.leavatein_zanzou = Prefab(Picture("Leavatein_zanzou"));
		GameObject flan = Picture("Flan");
		flan.AddComponent<Flan>().Reavatein = Prefab(blade);
		return Prefab(flan);
	}

	/// <summary>Keine with her anger marks; each time Mokou is hit she gets angry, and 2 s later
	/// sends out two balls.</summary>
	static void KeineOn(Stage s, GameObject keine)
	{
		Picture("ikari1", keine, -0.4f, 0.6f);
		Picture("ikari2", keine, 0.4f, 0.6f);
		Keine script = keine.AddComponent<Keine>();
		s.Wire(script);
		script.enemy1 = Prefab(s.Build("kedama_100b", true, false));
		script.enemy2 = Prefab(s.Build("kedama_100g", false, false));
	}

	/// <summary>EX3-2's card: Mokou flying her curve and shooting down both ways every 5 s.</summary>
	static GameObject MokouCard(Stage s, GameObject card)
	{
		GameObject mokou = Picture("Mokou", card, 0, 1.2f);
		mokou.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		MyBezier path = mokou.AddComponent<MyBezier>();
		path.points = new[] { new Vector2(0, 1.2f), new Vector2(-8, 3), new Vector2(8, 3), new Vector2(0, 1.2f) };
		path.moveTime = 8;
		Mokou script = mokou.AddComponent<Mokou>();
		script.mokouShot_R = MokouShot(s, true);
		script.mokouShot_L = MokouShot(s, false);
		script.mokouHit = s.Effect("Mokou_Hit");
		// Once time is under 40 s a hit sets off a blast around her.
		script.mokouHit2 = s.Effect("Bakuhatu");
		script.mokouHit2.AddComponent<CircleCollider2D>().radius = 1;
		return card;
	}

	static GameObject MokouShot(Stage s, bool right)
	{
		GameObject shot = s.Shot<MokouShot>("Mokou_Shot_" + (right ? "R" : "L"), 0.3f, 0.3f);
		shot.GetComponent<MokouShot>().isRight = right;
		return Prefab(shot);
	}

	/// <summary>EX5-2's Koishi: she wanders on her curve strewing flowers, and from 40 s left
	/// she comes after the player.</summary>
	static void KoishiOn(Stage s, GameObject card)
	{
		GameObject koishi = Picture("Koishi", card, 0, 3);
		MyBezier path = koishi.AddComponent<MyBezier>();
		path.points = new[] { new Vector2(0, 3), new Vector2(-9, 4), new Vector2(-5, -4), new Vector2(5, -4), new Vector2(9, 4), new Vector2(0, 3) };
		path.moveTime = 15;
		Koishi script = koishi.AddComponent<Koishi>();
		for (int i = 0; i < 3; i++) script.flowers[i] = s.Effect("rose" + (i + 1));
	}

	/// <summary>EX6-2's card "MissingPower": it rises to the top while the boss grows and flies
	/// off, and Suika_EX62 drops threes of balls and big suika balls from popplace_l/_r/_c.</summary>
	static GameObject MissingPower(Stage s)
	{
		GameObject card = Picture("MissingPower");
		Obj("popplace_l", card, -4, -1);
		Obj("popplace_r", card, 4, -1);
		Obj("popplace_c", card, 0, -1);
		Suika_EX62 suika = card.AddComponent<Suika_EX62>();
		suika.kedamaObjs = new GameObject[18];
		suika.INTERVAL_TIME = new float[24];
		for (int i = 0; i < 24; i++) suika.INTERVAL_TIME[i] = i == 0 ? 1 : 2.5f;
		string[] sizes = { "50", "100", "150", "100", "150", "200" }, colours = { "b", "g", "y" };
		for (int i = 0; i < 18; i++) suika.kedamaObjs[i] = Prefab(s.Build("kedama_" + sizes[i / 3] + colours[i % 3], i % 3 == 0, false));
		suika.suikaObjs[0] = Prefab(s.Build("kedama_250s", false, false));
		suika.suikaObjs[1] = Prefab(s.Build("kedama_300s", false, false));
		return card;
	}

	/// <summary>An EX6-1 formation (PopEnemyEX61 or PopEnemyEX612) under PausableObject: its
	/// points bos1..bos5 fly in on curves (MyBezier), the balls wait faded on them, then set off
	/// together and the boss vanishes in a cloud.</summary>
	static dynamic Formation<T>(Stage s, string name, params string[] balls) where T : Component, new()
	{
		GameObject root = Obj(name, s.pausable);
		for (int i = 0; i < 5; i++)
		{
			float x = -4 + 2 * i, y = 3.5f - 0.5f * Math.Abs(i - 2);
			MyBezier path = Obj("bos" + (i + 1), root, 0, 4).AddComponent<MyBezier>();
			path.points = new[] { new Vector2(0, 4), new Vector2(i % 2 == 0 ? 6 : -6, 0), new Vector2(-x, -1), new Vector2(x, y) };
			path.moveTime = 3;
			path.isMove = true;
		}
		dynamic formation = root.AddComponent<T>();
		s.Wire(formation);
		for (int i = 0; i < 5; i++) formation.enemyObj[i] = Prefab(s.Build(balls[i], i % 2 == 0, false));
		return formation;
	}
}
