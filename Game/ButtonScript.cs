/*
 * Serves as one click handler for many UI buttons, choosing its action from the name of the
 * GameObject it sits on: menus, pause and resume, retry and next, sound, sharing, level selection
 * and rewarded cash. Static fields hold state shared by every instance and kept across scene
 * reloads, such as the boost flag, the chosen level index and the pending next-level step. Start
 * wires the listener, applies saved first-run and sound settings and, in scene 3, looks up the HUD
 * objects that the level buttons, FixedUpdate and onBoostDown then use. Retry, Home and Next
 * request a scene load and then reset static counters on other game classes so the new scene
 * starts from known values.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour
{
    /// <summary>
    /// The Button on this same GameObject; Start subscribes TaskOnClick to it.
    /// </summary>
    Button yourButton;

    /// <summary>
    /// In scene 3, Start replaces this Inspector value with a lookup by child index.
    /// </summary>
    public GameObject BoostImage;
    public GameObject bikes;
	public GameObject EixtPanel;

	public GameObject Dest;
    /// <summary>
    /// Static, so every ButtonScript in scene 3 reads the same flag, and each of those instances
    /// runs the FixedUpdate fill and drain step on its own.
    /// </summary>
    static bool IsBoost;
    /// <summary>
    /// Zero-based level index, set by the buttons named "1" to "15" to their number minus one.
    /// </summary>
    public static int LevelNo;
    GameObject BikeBar;
    GameObject BikeUp;
    GameObject timer;
    /// <summary>
    /// Serves as the fallback for the "mykey" preference, so when no value has been saved yet,
    /// Start reads 1 and shows the Canvas1 panel.
    /// </summary>
    public static int isGameFirst=1;
    public AdController ads;
    public Text bodyText;
    public Text cashText;
    public AudioSource Boost;

    int i;

    /// <summary>
    /// While true, further Escape presses skip the pause steps in Update.
    /// </summary>
    public static bool isEscapePressed = false;
    /// <summary>
    /// Static so that the request survives the scene reload started by the Next button.
    /// </summary>
    static bool isNext;

    void Start()
    {

        yourButton = transform.GetComponent<Button>();

        Button btn = yourButton.GetComponent<Button>();

        btn.onClick.AddListener(TaskOnClick);


        // Both branches check scene 0 only, so the panel is toggled only there; okButton stores 0,
        // and the second branch then applies on later runs.
        if (PlayerPrefs.GetInt("mykey", isGameFirst) == 1 && Application.loadedLevel == 0)
        {
            GameObject.Find("Canvas1").transform.GetChild(8).transform.gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("mykey", isGameFirst) == 0 && Application.loadedLevel == 0)
        {
            GameObject.Find("Canvas1").transform.GetChild(8).transform.gameObject.SetActive(false);
            bikes.SetActive(true);
        }

        // Sound defaults to on when no preference has been saved; the SoundOn and SoundOff buttons
        // write this key.
        if(PlayerPrefs.GetInt("Sound",1)==1)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;
        // These lookups depend on fixed child positions under Canvas, LevelColliders and Distance
        // Bar; reordering those hierarchies changes which objects the level buttons and boost bar
        // act on.
        if (Application.loadedLevel == 3)
        {

            BoostImage = GameObject.Find("Canvas").transform.GetChild(0).GetChild(17).gameObject;
            Dest = GameObject.Find("LevelColliders").transform.GetChild(0).gameObject;
            BikeBar = GameObject.Find("Distance Bar").transform.GetChild(0).gameObject;
            BikeUp = GameObject.Find("Distance Bar").transform.GetChild(1).gameObject;
            timer = GameObject.Find("Canvas").transform.GetChild(0).GetChild(10).gameObject;
            if (isNext)
            {
                isNext = false;
                Invoke("onNext", 1);
            }

        }
    }

    /// <summary>
    /// Persists 0 under "mykey" and saves at once, so Start hides the Canvas1 panel and shows the
    /// bikes from then on.
    /// </summary>
    public void okButton()
    {
        isGameFirst = 0;
        PlayerPrefs.SetInt("mykey", isGameFirst);
        PlayerPrefs.Save();
    }
    void Update()
    {
        // Scene 0 is excluded, so Escape does nothing on the main menu.
        if (Input.GetKeyUp(KeyCode.Escape) && Application.loadedLevel > 0 && !isEscapePressed)
        {
            EixtPanel.SetActive(true);
            // With the time scale at 0, FixedUpdate stops running, so the boost bar freezes along
            // with the game.
            Time.timeScale = 0;
            AudioListener.pause = true;
            isEscapePressed = true;
            Debug.Log("ssss");
        }
    }
    void FixedUpdate()
    {
        // With a 0.02 s fixed step, refilling from 0 takes about 1667 steps, roughly 33 seconds at
        // time scale 1; Image.fillAmount clamps at 1, so further additions are lost.
        if (!IsBoost && Application.loadedLevel == 3)
        {
            BoostImage.GetComponent<Image>().fillAmount += 0.0006f;

        }
        else if (IsBoost && BoostImage.GetComponent<Image>().fillAmount <= 1 && Application.loadedLevel == 3)
        {
            // The drain stops at 0.1, so a full bar takes 0.9 / 0.0025 = 360 steps; at time scale
            // 1.4 that is about 5 seconds of real time with a 0.02 s step.
            BoostImage.GetComponent<Image>().fillAmount -= 0.0025f;
            // This is set again on every boosting step, so any other script that changes the time
            // scale during a boost is overridden.
            Time.timeScale = 1.4f;
            // The boost ends with 0.1 left in the bar, so the next refill needs 1500 steps instead
            // of 1667.
            if (BoostImage.GetComponent<Image>().fillAmount <= 0.1f)
            {
                IsBoost = false;
                Time.timeScale = 1;
            }
        }

    }

    /// <summary>
    /// A boost can start only when the bar is full; FixedUpdate then drains it and raises the time
    /// scale.
    /// </summary>
    public void onBoostDown()
    {
        if (BoostImage.GetComponent<Image>().fillAmount >= 1)
        {
            Boost.Play();
            IsBoost = true;
        }


    }

    #region For Adding Effects
    public void onBoostUp()
    {

    }
    #endregion

    /// <summary>
    /// Waits for the end of the frame, then, on Android only, builds a plain-text ACTION_SEND
    /// intent through JNI; on any other platform the coroutine does nothing.
    /// </summary>
    IEnumerator sharedata()
    {
        yield return new WaitForEndOfFrame();

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "OneWay Moto Rider The Amzing Game");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Please download this amazing game\n" + "http://play.google.com/store/apps/details?id=" + Application.identifier);

            // Android needs a running activity to start the share chooser, and UnityPlayer exposes
            // it as a static field.
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }
    /// <summary>
    /// Hides Canvas child 3 and shows child 7; these indices refer to the current scene's Canvas.
    /// </summary>
    public void onNext()
    {
        GameObject.Find("Canvas").transform.GetChild(3).gameObject.SetActive(false);
        GameObject.Find("Canvas").transform.GetChild(7).gameObject.SetActive(true);
    }
    /// <summary>
    /// Compares the GameObject name against each case in turn; a name that matches nothing, or the
    /// empty "Exit" and "Boost" cases, does nothing.
    /// </summary>
    void TaskOnClick()
    {
        if (this.gameObject.name == "Play")
        {
            Application.LoadLevel(1);
            Time.timeScale = 1;
        }
        else if (this.gameObject.name == "Home")
        {
            // The statics below are reset after the load request but before the new scene's
            // objects start, so the menu scene sees clean values.
            Application.LoadLevel(0);

            distanceCal.isGameOver = false;
            AudioListener.pause = false;
            MyRoadGenerator.RoadPosZ = 300;
            MyRoadGenerator.count = 1;
            MyRoadGenerator.isStart = true;
            MyRoadGenerator.i = 0;
            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
            TimerCal.totalTime =5f;
            Time.timeScale = 1f;
            // Home and Retry reset the total distance to 350, while Next uses 280.
            MyGameController.DistanceTotal = 350;
            MyGameController.Distance = 20;
            RMCRealisticMotorcycleController.IsRace = false;
            IsBoost = false;
            AudioListener.pause = false;
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "Pause")
        {
            // Pausing freezes time and audio; only the Resume case, the Tap case or a
            // scene-changing button restores the time scale.
            Time.timeScale = 0;
            AudioListener.pause = true;
            ads.showVideoAd();
        }
        else if (this.gameObject.name == "Resume")
        {
            AudioListener.pause = false;
            Time.timeScale = 1;
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "Retry")
        {
            // Reloads whichever scene is active and resets the same shared statics as Home.
            Application.LoadLevel(Application.loadedLevel);
            distanceCal.isGameOver = false;
            MyRoadGenerator.RoadPosZ = 300;
            MyRoadGenerator.count = 1;
            MyRoadGenerator.isStart = true;
            MyRoadGenerator.i = 0;
            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(true);
            TimerCal.totalTime =5f;
            Time.timeScale = 1f;
            MyGameController.DistanceTotal = 350;
            MyGameController.Distance = 20;
            RMCRealisticMotorcycleController.IsRace = false;
            IsBoost = false;
            AudioListener.pause = false;
           ads.showInterstitial();
        }
        else if (this.gameObject.name == "Yes")
        {
            // Application.Quit has no effect in the editor.
            Application.Quit();
        }
        else if (this.gameObject.name == "Exit")
        {
        }
        else if (this.gameObject.name == "Rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moto.rider");
        }
        else if (this.gameObject.name == "More")
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        }
        else if (this.gameObject.name == "Share")
        {
            StartCoroutine(sharedata());
        }
        else if (this.gameObject.name == "Tap")
        {
            // Restores normal time without touching the audio pause flag.
            Time.timeScale = 1;
        }
        else if(this.gameObject.name=="SoundOn")
        {
            // The name shows the current state, so clicking SoundOn mutes and stores 0, and
            // SoundOff does the reverse.
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Sound", 0);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "SoundOff")
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Sound", 1);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "Boost")
        {

        }

        else if (this.gameObject.name == "Next")
        {
            Application.LoadLevel(Application.loadedLevel);
            distanceCal.isGameOver = false;
            MyRoadGenerator.RoadPosZ = 300;
            MyRoadGenerator.count = 1;
            MyRoadGenerator.isStart = true;
            MyRoadGenerator.i = 0;
            TimerCal.totalTime =5f;
            Time.timeScale = 1f;
            MyGameController.DistanceTotal = 280;
            MyGameController.Distance = 20;
            RMCRealisticMotorcycleController.IsRace = false;
            IsBoost = false;
            // The reload destroys this button and any Invoke it holds, so the reloaded scene's
            // Start invokes onNext. Invoke counts scaled time, which is why the time scale is set
            // to 1 above. One second after the reload it swaps Canvas child 3 for child 7.
            isNext = true;
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "Privacy")
        {
			string url="http://examplestudio.example/2018/08/example-studio.html";
			Application.OpenURL(url);
        }
        else if (this.gameObject.name == "1")
        {
            // Each distance level moves Dest forward from its current z position, so a second
            // press adds the offset again. In every such level the bar length is the offset plus
            // 1500, for example 20 + 1500 = 1520 here and 1000 + 1500 = 2500 for level "2".
            Dest.gameObject.SetActive(true);
            LevelNo = 0;
			Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 20);
			TimerCal.totalTime = 60;
            DistanceBar.maxDistance = 1520;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "2")
        {

            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 1000);
            LevelNo = 1;
            TimerCal.totalTime = 100;
            DistanceBar.maxDistance = 2500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "3")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 2000);
            LevelNo = 2;
            TimerCal.totalTime = 150;
            DistanceBar.maxDistance = 3500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "4")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 3000);
            LevelNo = 3;
            TimerCal.totalTime = 200;
            DistanceBar.maxDistance = 4500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "5")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 4000);
            LevelNo = 4;
            TimerCal.totalTime = 250;
            DistanceBar.maxDistance = 5500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "6")
        {
            // Levels "6" to "10" only set a time limit and show the timer; they do not move Dest
            // or show the distance bar, and "7" shows no interstitial.
            LevelNo = 5;
            TimerCal.totalTime = 40;
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "7")
        {
            LevelNo = 6;
            TimerCal.totalTime = 60;
            timer.SetActive(true);
        }
        else if (this.gameObject.name == "8")
        {
            LevelNo = 7;
            TimerCal.totalTime = 80;
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "9")
        {
            LevelNo = 8;
            TimerCal.totalTime = 100;
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "10")
        {
            LevelNo = 9;
            TimerCal.totalTime = 120;
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "11")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 5000);
            LevelNo = 10;
            TimerCal.totalTime = 300;
            DistanceBar.maxDistance = 6500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "12")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 6000);
            LevelNo = 11;
            TimerCal.totalTime = 350;
            DistanceBar.maxDistance = 7500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "13")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 7000);
            LevelNo = 12;
            TimerCal.totalTime = 400;
            DistanceBar.maxDistance = 8500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "14")
        {
            Dest.gameObject.SetActive(true);
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 8000);
            LevelNo = 13;
            TimerCal.totalTime = 450;
            DistanceBar.maxDistance = 9500;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "15")
        {
            Dest.gameObject.SetActive(true);
            // The offset grows by 500 here instead of 1000, yet the bar length still follows
            // offset + 1500 = 10000.
            Dest.transform.position = new Vector3(Dest.transform.position.x, Dest.transform.position.y, Dest.transform.position.z + 8500);
            LevelNo = 14;
            TimerCal.totalTime = 490;
            DistanceBar.maxDistance = 10000;
            BikeUp.SetActive(true);
            BikeBar.SetActive(true);
            timer.SetActive(true);
            ads.showInterstitial();
        }
        else if (this.gameObject.name == "ViewAdd")
        {
            // Cash grows by 500 only when showRewardAd returns true; the label then shows the new
            // stored total.
            if (ads.showRewardAd() == true)
            {
                PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) + 500);
                cashText.text = "" + PlayerPrefs.GetInt("Cash", 0);
            }
            else
            {
                // On false, no cash is added and only this message is shown.
                bodyText.text = "No Ad Found.";
            }
        }
    }
}
