// Scenes: the world maps between the areas, normal ("Map0-1" .. "Map4-5") and EX ("MapEX1-2" ..
// "MapEX5-6"). The first Z walks the chosen heroine to the next area, the second loads its first stage.
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] mapHeroines = { "reimu", "marisa", "youmu", "sakuya" };
	/// <summary>Where each area's walk starts (Map_CharMove's AreaMove1..6), and where area 6 lies.</summary>
	static readonly Vector2[] mapPoints = { new Vector2(250, 0), new Vector2(27, 60), new Vector2(-150, 70), new Vector2(-235, -60), new Vector2(-82, -170), new Vector2(90, -100), new Vector2(248, 6) };

	static partial void AddMaps()
	{
		table["Map0-1"] = () => Map<MapManager>(1, "1-1");
		table["Map1-2"] = () => Map<MapManager2>(2, "2-1");
		table["Map2-3"] = () => Map<MapManager3>(3, "3-1");
		table["Map3-4"] = () => Map<MapManager4>(4, "4-1");
		table["Map4-5"] = () => Map<MapManager5>(5, "5-1");
		table["MapEX1-2"] = () => Map<MapManager2>(2, "EX2-1");
		table["MapEX2-3"] = () => Map<MapManager3>(3, "EX3-1");
		table["MapEX3-4"] = () => Map<MapManager4>(4, "EX4-1");
		table["MapEX4-5"] = () => Map<MapManager5>(5, "EX5-1");
		table["MapEX5-6"] = () => Map<MapManager6>(6, "EX6-1");
	}

	/// <summary>A map on which the heroine walks to the area, then goes on to the stage.</summary>
	static void Map<T>(int area, string stage) where T : Component, new()
	{
		dynamic manager = Manager<T>("MapManager");
		manager.nextSceneName = stage;
		manager.fadeOutSecond = 2f;
		manager.SE_OK = Sound("SE_OK");
		manager.cloudObj = Prefab(Picture("cloud"));
		Picture("map_bg");
		bool ex = stage.StartsWith("EX");
		if (ex) MapNight(); else MapDay();
		for (int shown = System.Math.Max(area - 1, 1); shown <= area; shown++)
			Picture("obje_area" + shown, null, mapPoints[shown].x, mapPoints[shown].y);
		GameObject arrow = Obj("map_arrow", null, mapPoints[area].x, mapPoints[area].y + 30);
		BlinkAnime blink = arrow.AddComponent<BlinkAnime>();
		blink.PATTERN_A = Picture("map_arrow_a", arrow);
		blink.PATTERN_B = Picture("map_arrow_b", arrow);
		foreach (string name in mapHeroines)
		{
			GameObject walker = Picture("char_mini_" + name, null, 1000, 0);
			walker.AddComponent<Animator>();
			walker.AddComponent<Map_CharMove>();
			Picture("char_mini_" + name + "_front", null, mapPoints[area - 1].x, mapPoints[area - 1].y);
		}
		Picture("map_operation_guide_0", null, 0, -200);
		Picture("map_operation_guide_1", null, 0, -200);
		manager.SUB_TATIE = Portraits(area);
	}

	/// <summary>The portraits in the corner: the heroine's, the next boss's and, past the first map, the beaten one's.</summary>
	static GameObject Portraits(int area)
	{
		GameObject tatie = Obj("SUB_TATIE");
		foreach (string name in mapHeroines)
		{
			Picture(name + "_su", tatie, -250, -175);
			Picture(name + "_odoroki", tatie, -250, -175);
			if (area > 1) Picture(name + "_raku", tatie, -250, -175);
		}
		GameObject boss = Picture("boss_su", tatie, 500, -175);
		if (area == 1)
		{
			tatie.AddComponent<TatieManager1>().CHAR_BOSS_SU = boss;
			return tatie;
		}
		TatieManager2 manager = tatie.AddComponent<TatieManager2>();
		manager.CHAR_BOSS_SU = boss;
		manager.CHAR_BOSS_LOSE = Picture("boss_lose", tatie, 97, -175);
		manager.Arrival_X = 97;
		manager.Arrival_Y = -175;
		return tatie;
	}

	/// <summary>The normal maps: clouds drifting by and the small bosses bobbing on their areas.</summary>
	static void MapDay()
	{
		Picture("cloud_far", null, 840, 200).AddComponent<CloudWalker1>();
		CloudWalker2 low = Obj("clouds_low").AddComponent<CloudWalker2>();
		low.Cloud_0 = Picture("cloud_low_0", null, 640, 150);
		low.Cloud_1 = Picture("cloud_low_1", null, 1280, 150);
		CloudWalker3 high = Obj("clouds_high").AddComponent<CloudWalker3>();
		high.Cloud_0 = Picture("cloud_high_0", null, 650, 250);
		high.Cloud_1 = Picture("cloud_high_1", null, 1300, 250);
		Picture("map_boss", null, -280, 173).AddComponent<BossAnime>();
		Picture("map_big", null, -230, 153).AddComponent<BigAnime>();
		Picture("map_small", null, -90, 113).AddComponent<SmallAnime>();
		Picture("map_bigbat", null, -30, 150).AddComponent<BigBatAnime>();
		Picture("map_smallbat", null, 125, 100).AddComponent<SmallBatAnime>();
	}

	/// <summary>The EX maps: the moon going round, the yin-yang ball turning and the EX bosses on their areas.</summary>
	static void MapNight()
	{
		Picture("moon").AddComponent<Moonwalker>();
		Obj("yinball_turner").AddComponent<YinBallManager>().RollingObject = Picture("yinball", null, 300, 200);
		Picture("map_remilia", null, 85, 170).AddComponent<RemiliaAnime>();
		Picture("map_yuyuko", null, -270, 173).AddComponent<YuyukoAnime>();
		Picture("map_kaguya", null, -185, 10).AddComponent<KaguyaAnime>();
		Picture("map_sanae", null, -40, -60).AddComponent<SanaeAnime>();
		Picture("map_satori", null, 80, 10).AddComponent<SatoriAnime>();
		Picture("map_suika", null, 245, 66).AddComponent<SuikaAnime>();
	}
}
