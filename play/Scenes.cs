// The scene table: for each scene's name, code that builds what its scene file would hold
// (objects, tags, components, children and inspector values), with blank placeholder art and
// sound. Each group of scenes lives in a file of its own (Scenes.*.cs) and adds itself here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The scene the game starts in.</summary>
	public const string First = "Logo";

	public static readonly Dictionary<string, Action> table = new Dictionary<string, Action>();

	static Scenes()
	{
		AddMenus();
		AddSelect();
		AddMaps();
		AddStages();
		AddBossStages();
		AddEndings();
	}

	static partial void AddMenus();
	static partial void AddSelect();
	static partial void AddMaps();
	static partial void AddStages();
	static partial void AddBossStages();
	static partial void AddEndings();

	/// <summary>An empty object, under a parent if one is given, at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>An object that shows a blank placeholder picture.</summary>
	public static GameObject Picture(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return go;
	}

	/// <summary>An object that draws a mesh which its script builds (a chart, a band).</summary>
	public static GameObject Shape(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>An object that shows a text.</summary>
	public static GUIText Text(string name, GameObject parent = null, string text = "")
	{
		GUIText gui = Obj(name, parent).AddComponent<GUIText>();
		gui.text = text;
		return gui;
	}

	/// <summary>An object with an AudioSource holding a blank clip: a sound effect or a music player.</summary>
	public static GameObject Sound(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<AudioSource>().clip = new AudioClip { name = name };
		return go;
	}

	/// <summary>A scene's manager: its script on an object with the music's AudioSource.</summary>
	public static T Manager<T>(string name) where T : Component, new()
	{
		return Sound(name).AddComponent<T>();
	}

	/// <summary>Takes an object tree out of the scene: a prefab that scripts instantiate.</summary>
	public static GameObject Prefab(GameObject go)
	{
		return Engine.MakePrefab(go);
	}
}
