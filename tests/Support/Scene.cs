using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The objects a test's screens find: the first scene's root objects as the Player makes them, and
/// what a scene or prefab would hold. Prefabs are not written in this project (by design), so a
/// test makes only the parts of one that the job's code path reads.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The first scene's root objects as the Player makes them: the cameras, then SRoot (it loads the Lua
	/// data and the string tables, and dispatches the sockets each frame). One frame runs its Start.
	/// </summary>
	public static SRoot Root()
	{
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		new GameObject("Popup Camera").AddComponent<Camera>();
		var go = new GameObject("SRoot");
		go.AddComponent<T3ButtonManager>();
		var root = go.AddComponent<SRoot>();
		TestRun.Frames(1);
		return root;
	}

	/// <summary>The root, then the intro SIntroLine (its Awake stops at its missing scene button "btnNormal").</summary>
	public static SIntroLine Intro()
	{
		Root();
		return new GameObject("SIntro").AddComponent<SIntroLine>();
	}

	/// <summary>
	/// Stands in for the missing prefab "Prefab/Progress/Loading": the loading indicator AMisc.Progress
	/// shows, with its sprite and reconnect button (asleep: its Awake needs the prefab's font).
	/// </summary>
	public static T3Loading Loading()
	{
		var loading = T3Loading._this = Part<T3Loading>("Loading");
		loading._sprLoading = Part<exSprite>("sprLoading");
		loading._btnReconnect = Part<T3BaseButton>("btnReconnect");
		Set(typeof(AMisc), "_scrLoading", loading);
		return loading;
	}

	/// <summary>The main menu with its status bar, as its prefab holds them.</summary>
	public static SMainMenu MainMenu()
	{
		return Wake<SMainMenu>("SMainMenu", m =>
		{
			Fill(m._scrStatusBar = Wake<MainMenuStatusBar>("StatusBar"));
			m._goButtonBack = new GameObject("Back");
		});
	}

	/// <summary>A screen part as its scene holds it before it starts: on an inactive object, so Awake and Start wait.</summary>
	public static T Part<T>(string name = "part") where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	/// <summary>A scene object whose fields are set before it wakes, as a scene or prefab sets them.</summary>
	public static T Wake<T>(string name, Action<T> fields = null) where T : Component
	{
		T part = Part<T>(name);
		fields?.Invoke(part);
		part.gameObject.SetActive(true);
		return part;
	}

	/// <summary>A button of the screen (with its sprite and collider): the tag its handler switches on, the object it carries.</summary>
	public static T3BaseButton Button(int tag, object obj = null)
	{
		var button = (T3BaseButton)Made(new GameObject("btn" + tag), typeof(T3BaseButton));
		(button.iTag, button._obj) = (tag, obj);
		return button;
	}

	/// <summary>
	/// A prefab's parts: every unset public field of a GameObject or component type gets an object of its
	/// own under the owner (sprites with an empty atlas and a material, buttons with their sprite and collider).
	/// </summary>
	public static T Fill<T>(T owner) where T : Component
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(owner) is UnityEngine.Object value && value != null)
				continue;
			var go = new GameObject(field.Name);
			go.transform.parent = owner.transform;
			if (typeof(GameObject) == field.FieldType)
				field.SetValue(owner, go);
			else if (typeof(Component).IsAssignableFrom(field.FieldType) && !field.FieldType.IsAbstract)
				field.SetValue(owner, Made(go, field.FieldType));
		}
		return owner;
	}

	// A component as a prefab holds it: a button with its sprite and collider, a sprite with an atlas and a material.
	static Component Made(GameObject go, Type type)
	{
		if (typeof(T3BaseButton).IsAssignableFrom(type))
		{
			go.AddComponent<exSprite>();
			go.AddComponent<BoxCollider>();
		}
		Component part = go.AddComponent(type);
		if (part is exSprite sprite)
		{
			sprite.atlas = new exAtlas();
			sprite.renderer.material = new Material(Shader.Find("Unlit/Transparent"));
		}
		return part;
	}

	/// <summary>A field a screen's Start or its prefab would fill, where that start needs what is missing here.</summary>
	public static void Set(object target, string field, object value)
	{
		var type = target as Type ?? target.GetType();
		type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(target is Type ? null : target, value);
	}

	/// <summary>A touch, popup or reply callback: an exception in it is logged and the frame goes on, as in the engine.</summary>
	public static void Logged(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}
}
