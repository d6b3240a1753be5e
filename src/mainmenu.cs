using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class mainmenu : MonoBehaviour {

	public Canvas exitwind; //Exit window declared as exitwind
	public Canvas ratewind; //Rate window declared as ratewind
	public Canvas settingWind; //Settings window declared as settingWind

	// Define all buttons used here
	public Button playbtn;
	public Button morebtn;
	public Button ratebtn;
	public Button exitbtn;
	public Button volumeBtn;

	private int totalscore;

	public AudioClip sound_touch;
	AudioSource audio;
	AudioClip defaultClip;

	public bool adsOff;
	public static mainmenu instance;// script referance variable..

	public GameObject AdsBtn;

	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft; // Set orientation akways in landscape

		exitwind = exitwind.GetComponent<Canvas>();
		ratewind = ratewind.GetComponent<Canvas>();
		settingWind = settingWind.GetComponent<Canvas>();

		audio = GetComponent<AudioSource>();
		audio.volume = 1;
		defaultClip = audio.clip;

		// Reset the time scale so the menu and WaitForSeconds run at normal speed even if a prior
		// scene changed it.
		Time.timeScale = 1;

		volumeBtn = volumeBtn.GetComponent<Button>();

		totalscore = PlayerPrefs.GetInt("Totalscore");
		
		//Buttons assignment from Inspector
		playbtn = playbtn.GetComponent<Button>();
		morebtn = morebtn.GetComponent<Button>();
		ratebtn = ratebtn.GetComponent<Button>();
		exitbtn = exitbtn.GetComponent<Button>();

		exitwind.enabled = false;
		ratewind.enabled = false;
		settingWind.enabled = false;

		// Only the first menu becomes instance; any later copy returns here and skips ad loading
		// and the ads button check.
		if (instance == null) 
		{
			
			instance = this;  //script referance setup..
									
		}
		else
		{
			return;
		}

		if (!adsOff) 
		{
			allAds.LoadAdsInterstitial();
		}
		// A stored 1 means ads were removed; a missing key reads as 0, so ads stay on.
		adsOff = PlayerPrefs.GetInt (allAds.GarbageTruck_REMOVE_ADS) == 1;

		if (adsOff) 
		{
			AdsBtn.SetActive (false);
		}
	}

	public void triggerAudio()
	{
		// AudioListener.volume is global, so this mutes or restores every source, click sounds
		// included; any value above 0 counts as on.
		if (AudioListener.volume > 0) 
		{
			AudioListener.volume = 0f; //mute all sounds
		}
		else 
		{
			AudioListener.volume = 1f; // the audio will play around the whole scene
		}
	}

	//function for continue game
	public   void play()
	{

		Play_ButtonClickSound ();

		if (!adsOff) {
			allAds.appLovinAd ();
		}
		// Loads by name, so MadLevel must be listed in the build settings.
		Application.LoadLevel("MadLevel"); //Load the first level to play
	}


	//Close the settings window and return to the mainmenu
	public void SettingWindowFalse()
	{
		Play_ButtonClickSound ();

		settingWind.enabled = false;
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}

	// Rate the game - Opens the Rate window where the player will rate the game
	public void ratewind1()
	{

		Play_ButtonClickSound ();
		// Opening a window disables the four main buttons; every path that closes it must enable
		// them again or the menu stays locked.
		ratewind.enabled = true;
		exitwind.enabled = true;
		playbtn.enabled = false;
		exitbtn.enabled = false;
		ratebtn.enabled = false;
		morebtn.enabled = false;
	}
	
	// Rate App and Redirect to Play Store
	public void rateUrl()
	{
		Play_ButtonClickSound ();
		if (!adsOff) {
			allAds.unityAds ();
		}
		Application.OpenURL ("market://details?id=" + allAds.PACKAGE_NAME);// Open an external url provided by script
	}

	private void Play_ButtonClickSound()
	{
		// A scale above 1 makes the click louder than the source volume of 1 set in Start.
		audio.PlayOneShot(sound_touch, 5.7f);  // button sound plays
	}
	
	IEnumerator waitSeconds()
	{
		yield return new WaitForSeconds(0.1f);
		audio.clip = defaultClip;
		audio.loop = true;
		audio.Play();
	}

	//Opens URL that redirects to Google Play to view more games
	public void moregames()
	{
		
		Play_ButtonClickSound ();
		if (!adsOff) {
			allAds.adMobIntWithUnity (); // if ads are enabled then interstitials will pop up which are supported by AdMob and UnityAds
		}
		Application.OpenURL (allAds.MORE_APPS_URL);// Open an external url provided by script
	}
	
	//Opens the rate window before the player leaves the app
	public void exit()
	{
		if (!adsOff) {
			ShowAd ();
		}

		Play_ButtonClickSound ();
		ratewind.enabled = true;
		playbtn.enabled = false;
		exitbtn.enabled = false;
		ratebtn.enabled = false;
		morebtn.enabled = false;


	}

	//If Yes is selected then close the game
	public void yespressed()
	{
		Play_ButtonClickSound ();
		Application.Quit();
	}

	//Open the Garbage Truck FB Page
	public void fbLink()
	{
		Play_ButtonClickSound ();
		Application.OpenURL("https://www.facebook.com/sample.games.page");
	}
	
	//If the user doesn't want to exit the game and they chooses No in the exit window then the
	//exit window will close
	public void Nopressed()
	{

		Play_ButtonClickSound ();
		exitwind.enabled = false;
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}

	public void back()// Reloads the main menu scene
	{
		Application.LoadLevel("mainMenu");
	}
	
	//Continue the game without rating the game
	public void later()
	{
		Play_ButtonClickSound ();
		ratewind.enabled = false;
		// Skipping the rating falls through to the exit confirmation.
		exitwind.enabled = true;
	}
	private void Update()
	{
		totalscore = PlayerPrefs.GetInt("Totalscore");
	}
	
	//Open settings window so the user can choose which settings do they want to play witg
	public void SettingWindow()
	{
		Play_ButtonClickSound ();
		settingWind.enabled = true;
		playbtn.enabled = false;
		exitbtn.enabled = false;
		ratebtn.enabled = false;
		morebtn.enabled = false;
	}
	
	//Choose Tilt option
	public void optTilt()
	{
		Play_ButtonClickSound ();
		settingWind.enabled = false;
		// The steering choice is stored as one of Tilt, Touch or Steer under optSteering.
		PlayerPrefs.SetString ("optSteering", "Tilt");
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}
	
	//Choose Touch option
	public void optTouch()
	{
		Play_ButtonClickSound ();
		settingWind.enabled = false;
		PlayerPrefs.SetString ("optSteering", "Touch");
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}
	
	//Choose Steer option
	public void optSteer()
	{
		Play_ButtonClickSound ();
		settingWind.enabled = false;
		PlayerPrefs.SetString ("optSteering", "Steer");
		playbtn.enabled = true;
		exitbtn.enabled = true;
		ratebtn.enabled = true;
		morebtn.enabled = true;
	}
	
	
	public void watchVideo()
	{
		Play_ButtonClickSound ();
		ShowAd ();
	}

	//Ads
	//showing Unity Ad
	public void ShowAd(string zone = "rewardedVideoZone")
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhanler;
		// If the zone is not ready nothing shows and the callback never runs.
		if(Advertisement.isReady(zone))
			Advertisement.Show(zone,options);
	}

	private void AdCallbackhanler(ShowResult result){
		// Results are only logged; a finished view grants nothing here.
		switch(result)
		{
		case ShowResult.Finished:
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			break;
			}
	}
}
