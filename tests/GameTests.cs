/*
 * Drive the example host's scene through Program's Build and Command, checking the captured
 * console output and the scripts' fields and statics. The static constructor starts the promo-list
 * server once, before any scene is built. xUnit makes a new GameTests instance for every test, so
 * the instance constructor resets the shared statics, sends Console output to a fresh writer and
 * rebuilds the scene. Run returns everything written since then, not only the text its own
 * commands wrote, so tests that run commands in several steps match with StartsWith or EndsWith.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Program;

// The scripts as the example host joins them; the statics they share make these tests run one by one.
public class GameTests
{
	/// <summary>
	/// Receives all console text from the constructor's Build onward, including what the scripts
	/// write during their first frames.
	/// </summary>
	StringWriter output = new StringWriter();
	Behaviour[] buttons;

	/// <summary>
	/// Runs once for the class, so every test's Build finds the proxy already set.
	/// </summary>
	static GameTests()
	{
		StartPromoList();
	}

	public GameTests()
	{
		// Statics outlive a scene, as in Unity; each test starts as a new game would, after a paused level.
		mainmenu.instance = null;
		setParent.trashChild = Truck.TrashCapOpen = Truck.TrashCapClose = Truck.TrashPick = false;
		Truck.TrigTrash = 0;
		AudioListener.volume = 1;
		// A paused time scale and orientation 0 let the opening test show that the menu itself
		// restores both.
		Time.timeScale = 0;
		Screen.orientation = 0;
		// Empty steering is what the theory expects when the settings window closes without a
		// choice.
		PlayerPrefs.SetString("optSteering", "");
		// Redirected before Build so output from the scene's start is captured too.
		Console.SetOut(output);
		Build();
		buttons = new Behaviour[] { menu.playbtn, menu.morebtn, menu.ratebtn, menu.exitbtn };
	}

	/// <summary>
	/// Each command is followed by one frame inside Command.
	/// </summary>
	string Run(params string[] commands)
	{
		foreach (string command in commands)
			Command(command);
		return output.ToString();
	}

	[Fact]
	public void OpeningTheMenuHidesTheWindowsAndReadiesAdsWhileUnpaid()
	{
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(menu.exitwind.enabled || menu.ratewind.enabled || menu.settingWind.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Advertisement.isReady());
		Assert.True(menu.AdsBtn.activeSelf);
	}

	[Fact]
	public void PlayShowsAnAdAndLoadsTheLevel()
	{
		// An exact match also shows that Build wrote nothing.
		Assert.Equal("Sound at 5.7\nAd video\nLoadLevel MadLevel\n", Run("play"));
	}

	// Each window locks the four main buttons; each way out frees them with every window closed.
	[Theory]
	[InlineData("SettingWindow", "SettingWindowFalse", "")]
	[InlineData("SettingWindow", "optTilt", "Tilt")]
	[InlineData("SettingWindow", "optTouch", "Touch")]
	[InlineData("SettingWindow", "optSteer", "Steer")]
	[InlineData("exit", "later Nopressed", "")]
	[InlineData("ratewind1", "later Nopressed", "")]
	public void WindowsLockTheMainButtonsUntilClosed(string open, string ways, string steering)
	{
		Run(open);
		Assert.All(buttons, button => Assert.False(button.enabled));
		// "later Nopressed" becomes two commands: later swaps the rate window for the exit window,
		// and Nopressed closes that.
		Run(ways.Split(' '));
		Assert.All(buttons, button => Assert.True(button.enabled));
		Assert.False(menu.exitwind.enabled || menu.ratewind.enabled || menu.settingWind.enabled);
		Assert.Equal(steering, PlayerPrefs.GetString("optSteering"));
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Run("ratewind1");
		Assert.True(menu.ratewind.enabled);
		Assert.EndsWith("Ad video\nOpenURL market://details?id=" + allAds.PACKAGE_NAME + "\n", Run("rateUrl"));
	}

	[Fact]
	public void ExitAsksForARatingThenQuits()
	{
		// The rewarded video shown on exit reports Skipped, and the menu logs that result.
		Assert.StartsWith("Ad rewardedVideoZone\nLog Ad Skipped\n", Run("exit"));
		Assert.True(menu.ratewind.enabled);
		Run("later");
		Assert.True(menu.exitwind.enabled && !menu.ratewind.enabled);
		Assert.EndsWith("Quit\n", Run("yespressed"));
	}

	[Fact]
	public void MoreGamesOpensTheMakersPage()
	{
		Assert.Equal("Sound at 5.7\nAd video\nOpenURL " + allAds.MORE_APPS_URL + "\n", Run("moregames"));
	}

	[Fact]
	public void FacebookAndBackLeaveTheMenu()
	{
		Assert.Equal("Sound at 5.7\nOpenURL https://www.facebook.com/sample.games.page\nLoadLevel mainMenu\n", Run("fbLink", "back"));
	}

	[Fact]
	public void SoundMutesAndComesBack()
	{
		Assert.Equal("Sound at 0\nSound at 5.7\n", Run("triggerAudio", "SettingWindowFalse", "triggerAudio", "SettingWindowFalse"));
	}

	[Fact]
	public void WatchVideoLogsTheAdsResult()
	{
		Assert.Equal("Sound at 5.7\nAd rewardedVideoZone\nLog Ad Skipped\n", Run("watchVideo"));
	}

	[Fact]
	public void TheTrashLiftOpensPicksAndCloses()
	{
		// Nothing is written after 2.9 seconds. The cover animation starts only within the next
		// 0.2, and Equal works because the whole output is still just that line.
		Assert.Equal("", Run("open", "wait 2.9"));
		Assert.Equal("Animation CoverOpen\n", Run("wait 0.2"));
		Run("grab", "wait 5.1");
		Assert.Same(cover.parent, cover.trashObj.parent);
		Assert.False(Truck.TrashPick);
		Run("wait 1");
		Assert.True(Truck.TrashPick);
		// The trash stays under parent 4.9 seconds after close and moves to parent1 within the
		// next 0.2 seconds; the lift then counts one trash and switches itself off.
		Assert.EndsWith("CoverClose\n", Run("close", "wait 4.9"));
		Assert.Same(cover.parent, cover.trashObj.parent);
		Run("wait 0.2");
		Assert.Same(cover.parent1, cover.trashObj.parent);
		Assert.True(setParent.CloseLiver);
		Assert.Equal(1, Truck.TrigTrash);
		Assert.False(cover.enabled);
	}

	[Fact]
	public void ASwitchedOffLiftHandlesNoMoreFlags()
	{
		// Closing first ends the lift's work, so the later open, grab and close flags stay set and
		// no second animation or count follows.
		Assert.Equal("Animation CoverClose\n", Run("close", "wait 5", "open", "grab", "close", "wait 6"));
		Assert.True(Truck.TrashCapOpen && setParent.trashChild && Truck.TrashCapClose);
		Assert.Equal(1, Truck.TrigTrash);
	}

	[Fact]
	public void GarbageIsHeldWhileThePlayerStaysThenFalls()
	{
		Run("stay", "stay");
		Assert.True(garbage.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(-0.02f, garbage.transform.localPosition.z, 5);
		// The stay after leave is dropped by Command because the collider is no longer a trigger,
		// so z keeps its value.
		Run("leave", "stay");
		Assert.False(garbage.GetComponent<Rigidbody>().isKinematic || garbage.GetComponent<Collider>().isTrigger);
		Assert.Equal(-0.02f, garbage.transform.localPosition.z, 5);
	}

	[Fact]
	public void OnlyThePlayerMovesGarbage()
	{
		// An untagged collider, to show that only the Player tag moves the garbage.
		Collider other = new GameObject("other").AddComponent<BoxCollider>();
		garbage.gameObject.SendMessage("OnTriggerStay", other);
		garbage.gameObject.SendMessage("OnTriggerExit", other);
		Assert.False(garbage.GetComponent<Rigidbody>().isKinematic);
		Assert.True(garbage.GetComponent<Collider>().isTrigger);
		Assert.Equal(0, garbage.transform.localPosition.z);
	}

	[Fact]
	public void ThePanelShowsARandomPromoRecord()
	{
		// Records are split on '^' and fields on '|'. Single picks the record whose second field
		// is the shown title; its first field must equal the random number and the next two must
		// equal the link and icon.
		string[] record = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "promo-list", "titles.txt"))
			.Split('^').Select(line => line.Split('|')).Single(fields => fields[1] == promo.appTitle);
		Assert.Equal(promo.rndNumber.ToString(), record[0]);
		Assert.Equal(record[2], promo.linkURL);
		Assert.Equal(record[3], promo.iconURL);
		Assert.All(new[] { promo.btnObject, promo.btnObject1 }, button => Assert.Equal(16, button.GetComponent<Image>().sprite.rect.width));
	}

	[Fact]
	public void APromoClickOpensOnlyWebAndStoreLinks()
	{
		string opened = Run("onClickLink");
		Assert.Equal("OpenURL " + promo.linkURL + "\n", opened);
		promo.linkURL = "file:///etc/passwd";
		// Run returns the whole output, so an equal string means the second click wrote nothing.
		Assert.Equal(opened, Run("onClickLink"));
	}

	[Fact]
	public void WithThePromoHostDownTheErrorIsLoggedAndTheButtonsHidden()
	{
		IWebProxy proxy = HttpClient.DefaultProxy;
		// The rebuilt scene's promo request then fails; the old proxy is restored in finally so
		// that later tests reach the server.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
		try
		{
			Build();
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
		}
		Assert.Contains("Log Error .. ", output.ToString());
		Assert.False(promo.btnObject.activeSelf || promo.btnObject1.activeSelf);
	}
}
