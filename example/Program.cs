// The example host: does the engine's part that Unity would and no more. It builds the objects that the
// scripts' fields point at, runs frames, and takes one command a line from standard input (see README).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the built scripts in statics so that Command, State and the tests reach the same objects
/// after Build.
/// </summary>
public static class Program
{
	public static mainmenu menu;
	public static readTxtURL promo;
	public static setParent cover;
	public static DropGarbage garbage;
	public static Collider player;
	static Process promoList;

	/// <summary>
	/// The promo-list server must be running before Build, because the scene's first frames make
	/// the promo request. The loop stops at end of input or once Engine.quit is set.
	/// </summary>
	static void Main()
	{
		StartPromoList();
		Build();
		Console.WriteLine(State());
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Console.WriteLine(Command(line.Trim()));
	}

	// The promo-list host's stand-in (stubs/promo-list), reached through the standard http_proxy setting.
	public static void StartPromoList()
	{
		ProcessStartInfo start = new ProcessStartInfo("python3", Path.Combine(AppContext.BaseDirectory, "promo-list", "server.py"));
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		promoList = Process.Start(start);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + promoList.StandardOutput.ReadLine());
	}

	/// <summary>
	/// Each call makes a new GameObject holding one component of type T; callers reach its
	/// gameObject to add further scripts to the same object.
	/// </summary>
	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	// The scene, as the editor would have laid it out, then its first frames.
	public static void Build()
	{
		Engine.Load();
		menu = Add<AudioSource>("menu").gameObject.AddComponent<mainmenu>();
		menu.exitwind = Add<Canvas>("exitwind");
		menu.ratewind = Add<Canvas>("ratewind");
		menu.settingWind = Add<Canvas>("settingWind");
		menu.playbtn = Add<Button>("play");
		menu.morebtn = Add<Button>("more");
		menu.ratebtn = Add<Button>("rate");
		menu.exitbtn = Add<Button>("exit");
		menu.volumeBtn = Add<Button>("volume");
		menu.AdsBtn = new GameObject("AdsBtn");
		menu.sound_touch = new AudioClip();

		promo = Add<readTxtURL>("promo");
		promo.btnObject = Add<Image>("promo1").gameObject;
		promo.btnObject1 = Add<Image>("promo2").gameObject;

		cover = Add<Animator>("cover").gameObject.AddComponent<setParent>();
		cover.trashObj = new GameObject("trash").transform;
		cover.parent = new GameObject("parent").transform;
		cover.parent1 = new GameObject("parent1").transform;

		garbage = Add<Rigidbody>("garbage").gameObject.AddComponent<DropGarbage>();
		garbage.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		player = Add<BoxCollider>("player");
		player.gameObject.tag = "Player";
		// Runs a tenth of a second of frames so the scripts have started before the first State or
		// command.
		Engine.Run(0.1f);
	}

	/// <summary>
	/// A recognised command sets a flag, sends a message or runs time, then one more frame runs and
	/// the new State is returned. An unknown line returns the error without running a frame. For
	/// example, "wait 2.5" runs 2.5 seconds, then one frame. "wait x" fails to parse, no method has
	/// that name, so it is unknown.
	/// </summary>
	public static string Command(string line)
	{
		float seconds;
		if (line == "open")
			Truck.TrashCapOpen = true;
		else if (line == "grab")
			setParent.trashChild = true;
		else if (line == "close")
			Truck.TrashCapClose = true;
		else if (line == "stay" || line == "leave")
		{
			// Once the garbage collider is no longer a trigger, stay and leave are dropped, as
			// Unity sends no trigger messages to it.
			if (garbage.GetComponent<Collider>().isTrigger)
				garbage.gameObject.SendMessage(line == "stay" ? "OnTriggerStay" : "OnTriggerExit", player);
		}
		else if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), out seconds))
			Engine.Run(seconds);
		else if (!Click(menu, line) && !Click(promo, line))
			return "unknown command: " + line;
		Engine.Frame();
		return State();
	}

	static bool Click(MonoBehaviour script, string method)
	{
		// DeclaredOnly limits commands to public methods written in the script's own class, not
		// inherited ones. The menu is tried before the promo panel.
		if (script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null)
			return false;
		script.gameObject.SendMessage(method);
		return true;
	}

	/// <summary>
	/// Lists the enabled window and button components and the active ad and promo objects, then
	/// volume, saved steering, the trash's parent name or none, garbage z to two decimals, its
	/// kinematic and trigger flags, and the promo title and link.
	/// </summary>
	public static string State()
	{
		List<string> on = new List<string>();
		foreach (Behaviour part in new Behaviour[] { menu.exitwind, menu.ratewind, menu.settingWind, menu.playbtn, menu.morebtn, menu.ratebtn, menu.exitbtn, menu.volumeBtn })
			if (part.enabled)
				on.Add(part.gameObject.name);
		foreach (GameObject part in new[] { menu.AdsBtn, promo.btnObject, promo.btnObject1 })
			if (part.activeSelf)
				on.Add(part.name);
		Transform trashParent = cover.trashObj.parent;
		return "on: " + string.Join(" ", on) + " | volume " + AudioListener.volume + " | steering " + PlayerPrefs.GetString("optSteering")
			+ " | trash under " + (trashParent == null ? "none" : trashParent.gameObject.name)
			+ " | garbage z " + garbage.transform.localPosition.z.ToString("0.00") + " kinematic " + garbage.GetComponent<Rigidbody>().isKinematic
			+ " trigger " + garbage.GetComponent<Collider>().isTrigger + " | promo " + promo.appTitle + " " + promo.linkURL;
	}
}
