// Scenes: the normal stages "n-1".."n-4", built on the stage layout that every stage shares (the
// boss and EX stages add their boss, cut-ins and spell cards to it). The play field runs from
// x = -6 to 6 and from the floor at y = -3.5 to the ceiling at 4.5; sizes are in those units.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The layer of the floor and the bricks: the ground that the hopping enemies look for.</summary>
	public const int GroundLayer = 8;
	public const float FieldLeft = -6, FieldRight = 6, FieldFloor = -3.5f, FieldTop = 4.5f;
	public static readonly string[] Heroines = { "Reimu", "Marisa", "Youmu", "Sakuya" };

	static partial void AddStages()
	{
		for (int n = 1; n <= 5; n++)
			for (int k = 1; k <= 4; k++)
			{
				int world = n, area = k;
				table[n + "-" + k] = () => NormalStage(world, area);
			}
	}

	/// <summary>What a stage holds beyond its layout: enemies (by name, as "kedama_200b_P"),
	/// bricks and ladders. Each enemy script is placed in at least one stage.</summary>
	static void NormalStage(int n, int k)
	{
		Stage s = StageLayout(60 + 10 * n);
		switch (n * 10 + k)
		{
			case 11: s.Enemy("kedama_100b", -4, 2); break;
			case 12:
				s.Enemy("kedama_200g", -3, 1); s.Enemy("kedama_100y_P", 3, 2, true);
				s.Brick("break_renga_2masu_P", -2, 0.5f); s.Brick("break_renga_1masu_B", 2, 0.5f); s.Brick("break_renga_4masu_T", 0, 2);
				break;
			case 13: s.Enemy("kedama_150y", -3, 1); s.Enemy("kedama_150p_S", 3, 1, true); s.Platform(1, -0.5f, 4); break;
			case 14: s.Enemy("usagi_200", -3, -3); s.Enemy("kedama_100o_B", 3, 1, true); break;
			case 21: s.Enemy("kaeru_200", 3, -3, true); s.Enemy("kedama_200p_P", -3, 1); break;
			case 22: s.Enemy("obake_200", -3, 2); s.Enemy("obake_100_P", 3, 3, true); s.Brick("renga_2masu", 0, 0); break;
			case 23: s.Enemy("kedama_250y", -3, 1); s.Enemy("kedama_100b_B", 3, 2, true); s.Bat(); break;
			case 24: s.Enemy("neko_200", -3, -3); s.Enemy("usagi_150_P", 4, -3, true); s.Platform(1, -0.5f, 4); break;
			case 31: s.Enemy("karasu_200", -3, 2); s.Enemy("karasu_150_B", 3, 3, true); break;
			case 32: s.Enemy("Heart", -2, 3); s.Enemy("Heart", 2, 3, true); s.Enemy("kedama_200o", -3, 1); break;
			case 33: s.Enemy("kedama_150g", -3, 1); s.Pop(-3, "kedama_100b", "Heart", "kedama_150g", "usagi_100", "kedama_200y", "Heart"); break;
			case 34: s.Enemy("kedama_250s", -3, 1); s.Daija(); s.Platform(1, -0.5f, 4); break;
			case 41: s.Enemy("kedama_200b", -3, 1); s.Enemy("kedama_150y_P", 3, 2, true); s.Chen(); break;
			case 42: s.Enemy("Nitori", -3, 2.5f); s.Enemy("Kisume_P", 3, 3); s.Enemy("kedama_150o", 0, 1); break;
			case 43:
				s.Enemy("karasu_150", -3, 2); s.Enemy("obake_150_B", 3, 3, true);
				s.Brick("break_renga_2masu_T", -3, 0); s.Brick("renga_2masu", 3, 0);
				break;
			case 44: s.Enemy("neko_150_P", -3, -3); s.Enemy("kaeru_150", 3, -3, true); s.Bat(); break;
			case 51: s.Enemy("kedama_250b", -3, 1); s.Enemy("kedama_250g_P", 3, 1, true); s.Chen(); break;
			case 52: s.Enemy("usagi_200", -4, -3); s.Enemy("neko_150_B", 4, -3, true); s.Enemy("kaeru_100", -2, -3, true); s.Platform(1, -0.5f, 4); break;
			case 53: s.Enemy("Nitori", 0, 3); s.Pop(-4, "kedama_100p", "karasu_100", "obake_100", "kedama_150b", "neko_100", "kedama_200g"); s.Pop(4, "kedama_50y", "kedama_100o", "usagi_100", "Heart", "kedama_150y", "kaeru_150"); break;
			case 54: s.Enemy("kedama_250p", -3, 1); s.Enemy("kedama_200s_P", 3, 1, true); s.Enemy("Heart", 0, 3); s.Daija(); s.Platform(1, -0.5f, 4); break;
		}
	}

	/// <summary>Builds the layout every stage shares and returns it, so that a stage adds its own
	/// enemies, bricks and ladders (and a boss stage its boss, cut-ins and spell cards; its
	/// StageControl still needs bossSpellCard and the boss fields it reads). A boss stage gives
	/// its number of cards: one card picture with its count (cutInPicts) for each.</summary>
	public static Stage StageLayout(float time, int cards = 3)
	{
		var s = new Stage();
		int chosen = Common.getCurrentCharacter();

		GameObject camera = Obj("MainCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		for (int i = 0; i < 3; i++) camera.AddComponent<AudioSource>().clip = new AudioClip { name = "MainCamera" };
		StageControl control = s.control = camera.AddComponent<StageControl>();
		camera.AddComponent<SakuyaKnifeCheker>();
		s.Wire(control);
		control.time = time;
		control.bossSpellCard = new GameObject[0];
		control.thunderObj = Prefab(Picture("Thunder"));
		control.thunderObj.tag = "Thunder";
		// Enemies pop at the touch of names starting "maspa"; this one breaks bricks and goes.
		GameObject thunderHit = s.Shot<ThunderHit>("maspa_thunder", 1, 1);
		thunderHit.AddComponent<Block>();
		control.thunderHitObj = Prefab(thunderHit);
		for (int i = 0; i < 4; i++) control.playerClearObj[i] = Prefab(Picture(Heroines[i] + "_Clear"));
		control.ikuThunder = s.Effect("Iku_CutIn");
		control.reimuSpeca = s.Effect("Reimu_CutIn");
		control.marisaSpeca = s.Effect("Marisa_CutIn");
		control.youmuSpeca = s.Effect("Youmu_CutIn");
		control.sakuyaSpeca = s.Effect("Sakuya_CutIn");

		GameObject texts = Obj("Texts");
		control.timeGuiText = Text("time", texts);
		control.lifeGuiText = Text("life", texts);
		control.bombGuiText = Text("bomb", texts);
		control.scoreGuiText = Text("score", texts);
		control.stageGuiText = Text("stage", texts);
		GameObject start = Picture("gameStartPicts");
		control.areaStartGuiText = Text("areaStart", start);
		control.waitTimeGuiText = Text("countDown", start);
		control.areaClearGuiText = Text("areaClear", Picture("gameClearPicts"));
		foreach (string name in new[] { "PausePicts", "gameoverPicts", "timeUpPicts", "MIDDLE", "HIGH", "SUPER" }) Picture(name);
		Picture("star", Picture("continuePicts"), -2, -1);
		control.cutInAfterObj = new GameObject[cards];
		control.waitCutInTimeGuiText = new GUIText[cards];
		for (int i = 0; i < cards; i++) control.waitCutInTimeGuiText[i] = Text("cutInCount" + (i + 1), Picture("cutInPicts" + (i + 1)));
		GUIText combo = Text("combo");
		combo.color = new Color(1, 1, 1, 0);
		combo.gameObject.AddComponent<Combo>();
		s.pausable = Obj("PausableObject");
		s.pausable.AddComponent<Pausable>();
		Obj("AllPauser");

		Obj("GameSpaceRight", null, FieldRight, 0);
		Obj("GameSpaceLeft", null, FieldLeft, 0);
		Obj("GameSpaceUnder", null, 0, FieldFloor);
		Obj("GameSpaceTop", null, 0, FieldTop);
		Wall("right_bar", FieldRight + 0.5f, 0.5f, 1, 10, 1);
		Wall("left_bar", FieldLeft - 0.5f, 0.5f, 1, 10, 1);
		Wall("under_bar", 0, FieldFloor - 0.5f, 14, 1, 0).layer = GroundLayer;
		Wall("upper_bar", 0, FieldTop + 0.5f, 14, 1, 0);

		for (int i = 0; i < 4; i++)
			if (i != chosen) Picture(Heroines[i], null, -4 + 2 * i, 0);
		s.player = Player(s, chosen);
		return s;
	}

	/// <summary>A solid wall with no body: the trigger that balls bounce off, and what stops
	/// the player, items and the hopping and flying enemies.</summary>
	static GameObject Wall(string name, float x, float y, float width, float height, float bounciness)
	{
		GameObject wall = Obj(name, null, x, y);
		BoxCollider2D box = wall.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.solid = true;
		box.bounciness = bounciness;
		return wall;
	}

	/// <summary>The chosen heroine "<Name>_Back" on the floor, with her shots and spell card.</summary>
	static GameObject Player(Stage s, int chosen)
	{
		string name = Heroines[chosen];
		GameObject player = Picture(name + "_Back", null, 0, FieldFloor + 0.55f);
		player.tag = "Player";
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		BoxCollider2D box = player.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.8f, 1.1f);
		box.solid = true;
		player.AddComponent<Blinker>();
		foreach (var (child, x, y) in new[] { ("Right", 0.4f, 0f), ("Left", -0.4f, 0f), ("Under", 0f, -0.5f), ("Top", 0f, 0.5f), ("rengaHitRight", 0.3f, 0f), ("rengaHitLeft", -0.3f, 0f) })
			Obj(child, player, x, y);
		GameObject hit = Picture(name.ToLower() + "_hit", player);
		hit.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		hit.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
		s.Wire(hit.AddComponent<EnemyHit>());
		Picture("Sukima_mini", player).SetActive(false);
		Character character = player.AddComponent<Character>();
		character.character = chosen;
		if (chosen == 0) character.bullet = PlayerShot(s.Shot<Bullet>("Reimu_Ofuda", 0.3f, 0.5f));
		if (chosen == 1)
		{
			character.bullet = MarisaLaser(s);
			character.spellCard = Maspa(s);
		}
		if (chosen == 2)
		{
			Obj("Kengeki", player, 0, 0.7f);
			character.bullet = PlayerShot(s.Shot<Slash>("Youmu_Shot", 1, 0.4f));
			character.spellCard = PlayerShot(s.Shot<Slash>("Youmu_Shot_Spell", 3, 0.6f));
			character.youmuKengeki = Prefab(s.Shot<Youmu_Kengeki>("Youmu_Kengeki", 1.2f, 0.6f));
		}
		if (chosen == 3)
		{
			GameObject knife = s.Shot<Bullet>("Sakuya_Knife", 0, 0);
			knife.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.1f, -0.3f), new Vector2(0.1f, -0.3f), new Vector2(0, 0.3f) };
			character.bullet = PlayerShot(knife);
		}
		return player;
	}

	/// <summary>The heroine's shot as a prefab, tagged "shot": she counts them on the screen.</summary>
	static GameObject PlayerShot(GameObject shot)
	{
		shot.tag = "shot";
		return Prefab(shot);
	}

	/// <summary>Marisa's laser: the power's segment (Low, Mid or High) slides up and starts a
	/// chain of beam pieces ("Laser" and "Def_Laser" start each other) up to the ceiling.</summary>
	static GameObject MarisaLaser(Stage s)
	{
		GameObject root = Obj("Marisa_Laser");
		root.tag = "shot";
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		GameObject laser = Prefab(s.Piece<Marisa_Laser>("Laser", null, 0, 0, 0.4f, 0.5f));
		GameObject defLaser = Prefab(s.Piece<Marisa_Laser>("Def_Laser", null, 0, 0, 0.4f, 0.5f));
		laser.GetComponent<Marisa_Laser>().Laser = defLaser;
		defLaser.GetComponent<Marisa_Laser>().Laser = laser;
		string[] levels = { "Low", "Mid", "High" };
		for (int i = 0; i < 3; i++)
			s.Piece<Marisa_Laser>("Laser_" + levels[i], root, 0, 0.3f, 0.2f * (i + 1), 0.5f).GetComponent<Marisa_Laser>().Laser = laser;
		return Prefab(root);
	}

	/// <summary>Marisa's spell card: five beam parts "maspa1".."maspa5" above her.</summary>
	static GameObject Maspa(Stage s)
	{
		GameObject root = Obj("Maspa");
		root.tag = "Maspa";
		root.AddComponent<Rigidbody2D>().isKinematic = true;
		root.AddComponent<Maspa>();
		for (int i = 0; i < 5; i++) s.Piece<Maspa_Child>("maspa" + (i + 1), root, 0, 1 + 1.6f * i, 2, 1.6f);
		return Prefab(root);
	}

	/// <summary>The objects of one stage being built, and the prefabs its scripts point at.</summary>
	public sealed class Stage
	{
		public StageControl control;
		/// <summary>"PausableObject": the parent of every enemy, so that both pauses reach them.</summary>
		public GameObject pausable;
		public GameObject player;
		readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		int pops;

		/// <summary>An enemy placed in the stage, by its name: the script comes from the name's
		/// start (kedama, usagi, kaeru, neko, karasu, obake, Heart, Nitori, Kisume), the size
		/// from the number after it, items from the suffixes _P, _B, _I, _S.</summary>
		public GameObject Enemy(string name, float x, float y, bool left = false)
		{
			GameObject enemy = Build(name, left, false);
			enemy.transform.parent = pausable.transform;
			CircleCollider2D circle = enemy.GetComponent<CircleCollider2D>();
			float half = circle != null ? circle.radius : enemy.GetComponent<BoxCollider2D>().size.y / 2;
			enemy.transform.position = new Vector3(x, Math.Max(y, FieldFloor + half), 0);
			return enemy;
		}

		/// <summary>An enemy; one that a split makes is a prefab, known by its name before its
		/// fields point round to it.</summary>
		public GameObject Build(string name, bool left, bool created)
		{
			string family = name.Split('_')[0];
			Match number = Regex.Match(name, @"^[a-z]+_(\d+)");
			int size = number.Success ? int.Parse(number.Groups[1].Value) : 100;
			float half = size / 300f + 0.1f;
			GameObject enemy = Picture(name);
			if (created) prefabs[name] = enemy;
			enemy.tag = "Enemy";
			Rigidbody2D body = enemy.AddComponent<Rigidbody2D>();
			switch (family)
			{
				case "kedama":
					enemy.AddComponent<CircleCollider2D>().radius = size / 200f;
					Split<kedama>(enemy, family, left, created);
					Wire(enemy.AddComponent<KedamaColorChanger>());
					break;
				case "usagi":
				case "kaeru":
				case "neko":
					Solid(enemy, half, 0);
					// The ground probes end just under the feet: a body that meets the floor has stopped.
					foreach (var (probe, px, py) in new[] { ("usagi_middle1", -0.5f, 0f), ("usagi_middle2", 0.5f, 0f), ("usagi_under1", -0.5f, -1.001f), ("usagi_under2", 0.5f, -1.001f) })
						Obj(probe, enemy, px * half, py * half);
					if (family == "neko") Split<neko>(enemy, family, left, created);
					else Split<usagi>(enemy, family, left, created);
					break;
				case "karasu":
				case "obake":
					Solid(enemy, half, 1);
					body.gravityScale = 0;
					if (family == "karasu") Split<karasu>(enemy, family, left, created);
					else Split<Obake>(enemy, family, left, created);
					break;
				case "Heart":
					enemy.AddComponent<CircleCollider2D>().radius = 0.3f;
					Heart heart = enemy.AddComponent<Heart>();
					heart.isLeft = left;
					Wire(heart);
					break;
				default:
					// Nitori and Kisume hang still and aim a shot at the player every 5 s.
					enemy.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
					body.gravityScale = 0;
					Wire(enemy.AddComponent<Nitori_Kisume>());
					break;
			}
			return enemy;
		}

		static void Solid(GameObject enemy, float half, float bounciness)
		{
			BoxCollider2D box = enemy.AddComponent<BoxCollider2D>();
			box.size = new Vector2(2 * half, 2 * half);
			box.solid = true;
			box.bounciness = bounciness;
		}

		/// <summary>A splitting enemy's script: its side, whether a split made it, and the
		/// prefabs of its family one size smaller.</summary>
		void Split<T>(GameObject enemy, string family, bool left, bool created) where T : Component, new()
		{
			T script = enemy.AddComponent<T>();
			typeof(T).GetField("isLeft").SetValue(script, left);
			typeof(T).GetField("isCreated").SetValue(script, created);
			Wire(script, family);
		}

		/// <summary>A prefab by name, made the first time a script asks for it: items (power,
		/// bomb, thunder, sukima), effects (pang_50.., renga_1.., cloud, Sukima_Anime), the
		/// split children "<family>_<size>_<L|R>" and the enemies' own shots and bursts.</summary>
		public GameObject Get(string name)
		{
			if (prefabs.TryGetValue(name, out GameObject found)) return found;
			GameObject made;
			if (name == "power" || name == "bomb" || name == "thunder" || name == "sukima")
			{
				made = Picture(name);
				made.AddComponent<Rigidbody2D>();
				BoxCollider2D box = made.AddComponent<BoxCollider2D>();
				box.size = new Vector2(0.4f, 0.4f);
				box.solid = true;
			}
			else if (name.StartsWith("pang_") || name.StartsWith("renga_") || name == "cloud" || name == "Sukima_Anime")
				return prefabs[name] = Effect(name);
			else if (Regex.IsMatch(name, @"^(kedama|usagi|kaeru|neko|karasu|obake)_\d+_[LR]$"))
				return Prefab(Build(name, name.EndsWith("_L"), true));
			else if (name == "Heart_haretsu")
			{
				made = Picture(name);
				made.AddComponent<CircleCollider2D>().radius = 0.6f;
				Wire(made.AddComponent<Heart_haretsu>());
			}
			else if (name == "Kisume_Shot") made = Shot<Jikinerai>(name, 0.3f, 0.3f);
			else return null;
			return prefabs[name] = Prefab(made);
		}

		/// <summary>A picture that goes away 0.1 s after it appears (a pop, debris, a cut-in).</summary>
		public GameObject Effect(string name)
		{
			GameObject effect = Picture(name);
			effect.AddComponent<Block>();
			return Prefab(effect);
		}

		/// <summary>A shot: a picture with a box trigger (none when the width is 0), a kinematic
		/// body to meet the walls and bricks, and its script with the prefabs it drops.</summary>
		public GameObject Shot<T>(string name, float width, float height) where T : Component, new()
		{
			GameObject shot = Piece<T>(name, null, 0, 0, width, height);
			shot.AddComponent<Rigidbody2D>().isKinematic = true;
			return shot;
		}

		/// <summary>A part of a shot or beam: a picture with a box trigger and its script.</summary>
		public GameObject Piece<T>(string name, GameObject parent, float x, float y, float width, float height) where T : Component, new()
		{
			GameObject piece = Picture(name, parent, x, y);
			if (width > 0) piece.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
			Wire(piece.AddComponent<T>());
			return piece;
		}

		/// <summary>Fills a script's inspector fields that are still empty: prefabs by the
		/// field's name (a family's split children by its own family), blank sprites and
		/// sounds, and the ground layer.</summary>
		public void Wire(Component script, string family = null)
		{
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = f.GetValue(script);
				if (f.FieldType == typeof(GameObject) && value == null) f.SetValue(script, Get(PrefabName(f.Name, family)));
				else if (f.FieldType == typeof(Sprite) && value == null) f.SetValue(script, new Sprite { name = f.Name });
				else if (f.FieldType == typeof(AudioClip) && value == null) f.SetValue(script, new AudioClip { name = f.Name });
				else if (value is Sprite[] sprites) for (int i = 0; i < sprites.Length; i++) sprites[i] = new Sprite { name = f.Name + i };
				else if (value is AudioClip[] clips) for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip { name = f.Name + i };
				else if (f.FieldType == typeof(LayerMask)) f.SetValue(script, (LayerMask)(1 << GroundLayer));
			}
		}

		static string PrefabName(string field, string family)
		{
			switch (field)
			{
				case "Power": return "power";
				case "Bomb": return "bomb";
				case "Thunder": case "Iku": return "thunder";
				case "Sukima": return "sukima";
				case "pang": case "pangObj": return "pang_100";
				case "heartObj": return "Heart_haretsu";
				case "shot": return "Kisume_Shot";
				case "sukimaAnime": return "Sukima_Anime";
				case "cloudObj": return "cloud";
			}
			// A split child "usagi_100_L" of a kaeru is "kaeru_100_L".
			return family != null && Regex.IsMatch(field, @"^[a-z]+_\d+_[LR]$") ? family + field.Substring(field.IndexOf('_')) : field;
		}

		/// <summary>A brick: "renga.." stops shots, "break_renga_<1|2|4>masu" breaks and drops
		/// the items its name ends in (_P, _B, _T). The player stands on it and cannot walk in.</summary>
		public GameObject Brick(string name, float x, float y)
		{
			float width = name.Contains("4masu") ? 2 : name.Contains("2masu") ? 1 : 0.5f, height = 0.5f;
			GameObject brick = Picture(name, null, x, y);
			brick.tag = "Renga";
			brick.layer = GroundLayer;
			BoxCollider2D box = brick.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.solid = true;
			Obj("rengaRight", brick, width / 2, 0);
			Obj("rengaLeft", brick, -width / 2, 0);
			Obj("rengaTop", brick, 0, height / 2);
			Obj("rengaUnder", brick, 0, -height / 2);
			return brick;
		}

		/// <summary>A row of bricks from x to x + width at height y, with a ladder up to it on its left.</summary>
		public void Platform(float x, float y, int width)
		{
			for (int i = 0; i < width; i++) Brick("renga_2masu", x + 0.5f + i, y);
			GameObject ladder = Picture("ladder", null, x - 0.4f, (FieldFloor + y + 1.5f) / 2);
			ladder.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, y + 1.5f - FieldFloor);
		}

		/// <summary>A bat touching the left wall: the walls and floor bounce it about; shots
		/// cannot pass it and it cannot be shot down.</summary>
		public void Bat()
		{
			GameObject bat = Picture("bat", pausable, FieldLeft + 0.2f, 0);
			bat.AddComponent<Rigidbody2D>();
			bat.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.4f);
			bat.AddComponent<bat>();
		}

		/// <summary>Chen, flying on the diagonal and bouncing off the walls; she eats shots and
		/// cannot be shot down.</summary>
		public void Chen()
		{
			GameObject chen = Picture("Chen", pausable, 3, 2);
			chen.AddComponent<Rigidbody2D>().gravityScale = 0;
			Solid(chen, 0.4f, 1);
			Wire(chen.AddComponent<Chen>());
		}

		/// <summary>The great snake, dashing across from a corner of DaijaPlace every few seconds.</summary>
		public void Daija()
		{
			GameObject place = Obj("DaijaPlace");
			Obj("LeftUpper", place, FieldLeft - 1.5f, 1);
			Obj("RightUpper", place, FieldRight + 1.5f, 1);
			Obj("LeftUnder", place, FieldLeft - 1.5f, FieldFloor + 0.6f);
			Obj("RightUnder", place, FieldRight + 1.5f, FieldFloor + 0.6f);
			GameObject daija = Picture("daija", pausable, 0, -10);
			daija.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-1.5f, -0.4f), new Vector2(1.5f, -0.4f), new Vector2(1.5f, 0.4f), new Vector2(-1.5f, 0.4f) };
			daija.AddComponent<daija>();
		}

		/// <summary>A spawn point "popplace<N>" near the ceiling: PopEnemy drops the named enemies
		/// (two a tier, three tiers) every 8 s while time is left.</summary>
		public void Pop(float x, params string[] enemies)
		{
			GameObject place = Obj("popplace" + ++pops, null, x, 3);
			PopEnemy pop = place.AddComponent<PopEnemy>();
			Wire(pop);
			pop.defaultWaitTime = 3;
			pop.INTERVAL_TIME = 8;
			for (int i = 0; i < 6; i++) pop.enemyObj[i] = Prefab(Build(enemies[i], i % 2 == 0, false));
		}
	}
}
