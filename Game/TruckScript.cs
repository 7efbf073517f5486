/*
 * Runs the garage screen, where the player browses six cars, views their stats, buys cars with
 * in-game cash and buys upgrades. nextBtnScript and preBtnScript set carIndex, and setLockImage
 * redraws the lock, price and stats for that car. buyCarScript opens a confirmation dialog, and
 * okBtnScript then calls buyCar, which spends "Cash" and sets "truckPur" plus carIndex. Purchaser
 * writes the same "truckPur" keys after store purchases, so either path unlocks a car. Car 0
 * counts as owned when it is shown, upgraded and played.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckScript : MonoBehaviour
{
	public GameObject[] cars;
	public GameObject Bikes;
	public GameObject buybtn;
	public GameObject lockimg;
	public GameObject PriceBike;
	public GameObject bikeIconPrice;
	public GameObject noCashDialog;
	public GameObject buyCarDialog;
	public GameObject loadingDialog;
	public GameObject gardgeGui;

	/// <summary>
	/// Cleared by buyCarScript and set again by okBtnScript when the buy dialog closes.
	/// </summary>
	public static bool allowInput = true;

	/// <summary>
	/// These per-car tables are indexed by carIndex 0–5. price is parsed with int.Parse at
	/// purchase, so car 2 costs 20000. speed, accel and brake are shown as base stats in
	/// setLockImage and are charged as upgrade costs in setTruckDetail.
	/// </summary>
	private string[] price = new string[] { "0", "10000", "20000", "30000", "40000","60000" };
	private int[] speed = new int[] { 120,130,140,150,160,170};
	private int[] accel = new int[] {100,200,300,400,500,600};
	private int[] brake = new int[] {100,150,200,250,300,350};

	public Text accelrationValue;
	public Text speedValue;
	public Text brakeValue;
	public Text cashText;
	public Text priceText;
	public Text nameText;
	public Slider speeedSlider;
	public Slider accelSlider;
	public Slider brakeSlider;

	private string[] name = new string[] { "JOHN", "DAVID", "BRUCE", "JACK", "HAPPY","INZI" };
	/// <summary>
	/// Slider positions for each car's base stats, indexed the same way as the tables above.
	/// </summary>
	private int[] speedSValue = new int[] { 2, 5, 7,8, 9,8 };
	private int[] accelSValue = new int[] { 2, 4, 3, 6, 7,5 };
	private int[] brakeSValue = new int[] { 3, 2, 5, 4, 8,6 };

	private int carIndex = 0;


	public Image lockImage;
	public Image playImage;
	public Image buyImage;

	public Sprite pOn;
	public Sprite pOff;

	public Sprite bOn;
	public Sprite bOff;

	public GameObject coinback;
	public GameObject plusicon;
	public GameObject preimg;

	private int nitro = 0;

	public Purchaser store;

	/// <summary>
	/// Runs through Invoke one second after Start in scene 0, and hides the object found by that
	/// name.
	/// </summary>
	void disableSwipeControl() {
		
		GameObject.Find("SwipeControl Example3DObjects").gameObject.SetActive(false);
	}



	void Start ()
	{

		// Invoke looks the method up by its string name, so this text must match the method's
		// name.
		if (Application.loadedLevel == 0) {
			Invoke("disableSwipeControl", 1.0f);
		}
	

		carIndex = 0;

		cashText.text = "" + PlayerPrefs.GetInt ("Cash", 0);

		setLockImage (carIndex);

		// Sound defaults to 1, meaning on. AudioListener.volume scales all audio in the scene.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
	}

	void Update ()
	{


		// Escape closes the topmost dialog first, checking the no-cash dialog before the buy
		// dialog. With neither open, it returns to scene 0.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (noCashDialog.activeSelf) {
				noCashDialog.SetActive (false);
			} else if (buyCarDialog.activeSelf) {
				buyCarDialog.SetActive (false);
			} else {

                   Application.LoadLevel(0);

			}
		}

		// preBtnScript can store a negative index, and this resets it to car 0, which never shows
		// a buy button or lock.
		if (carIndex == -1 || carIndex == -2 || carIndex < 0)
			carIndex = 0;

		if (carIndex == 0) {
			buybtn.gameObject.SetActive (false);
			lockimg.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Owned cars, and car 0, get the play sprite and have their buy UI hidden, while locked cars
	/// show the lock, the buy button and the price. For index 3 the stats read 150, 400 and 250,
	/// and the sliders read 8, 6 and 4.
	/// </summary>
	void setLockImage (int index)
	{
		string purchased = PlayerPrefs.GetString ("truckPur" + index, "no");
		if (purchased.Equals ("yes") || index == 0) {
			lockImage.gameObject.SetActive (false);
			buybtn.SetActive (false);

			playImage.sprite = pOn;
			buyImage.sprite = bOff;


			PriceBike.gameObject.SetActive (false);
			bikeIconPrice.gameObject.SetActive (false);
		} else {
			lockImage.gameObject.SetActive (true);
			buybtn.SetActive (true);

			playImage.sprite = pOff;
			buyImage.sprite = bOn;

			PriceBike.gameObject.SetActive (true);
			bikeIconPrice.gameObject.SetActive (true);


			if (index >= 0) {
				priceText.text = "" + price [index];
			}
		}
		if (index >= 0) {
			speedValue.text = "" + speed [index];
			accelrationValue.text = "" + accel [index];
			brakeValue.text = "" + brake [index];

			speeedSlider.value = speedSValue [index];
			accelSlider.value = accelSValue [index];
			brakeSlider.value = brakeSValue [index];
		}

	}

	/// <summary>
	/// Buys one upgrade step for an owned car, or car 0, and stores each level as a string under
	/// "Car" plus carIndex plus option. Each branch checks its cap and then the cost before it
	/// saves the level and the reduced cash.
	/// </summary>
	void setTruckDetail (string option)
	{
		string purchased = PlayerPrefs.GetString ("truckPur" + carIndex, "no");
		if (purchased.Equals ("yes") || carIndex == 0) {
			int cash = PlayerPrefs.GetInt ("Cash", 0);

			// Speed levels go from 0 to 1 to 2 and stop at "2". Each step costs speed[carIndex],
			// so 140 for car 2, and the label shows 200 + level × 50, so level 1 shows 250.
			if (option.Equals ("Speed")) {
				if (!PlayerPrefs.GetString ("Car" + carIndex + option, "0").Equals ("2")) {
					if (cash >= speed [carIndex]) {
						int speedVal = int.Parse (PlayerPrefs.GetString ("Car" + carIndex + option, "0"));
						speedVal++;
						PlayerPrefs.SetString ("Car" + carIndex + option, "" + speedVal);
						cash -= speed [carIndex];
						PlayerPrefs.SetInt ("Cash", cash);
						speedValue.text = "" + (200 + speedVal * 50);

						speeedSlider.value = speedVal;
						cashText.text = "" + cash;
					} else {
						noCashDialog.SetActive (true);
					}
				}
			} else if (option.Equals ("Accel")) {

				// Accel is bought once and jumps straight to 100. The default "50" only serves
				// this comparison.
				if (!PlayerPrefs.GetString ("Car" + carIndex + option, "50").Equals ("100")) {
					if (cash >=(accel[carIndex])) {
						PlayerPrefs.SetString ("Car" + carIndex + option, ""+100);
						cash -= accel [carIndex];
						PlayerPrefs.SetInt ("Cash", cash);
						accelrationValue.text = "" + 100;
						accelSlider.value = 100;

						cashText.text = "" + cash;
					} else {
						noCashDialog.SetActive (true);
					}
				}
			} else if (option.Equals ("nitro")) {
				// Nitro takes up to six levels, each charged at brake[carIndex]. The label shows
				// two seconds per level, so level 3 shows "6s".
				if (!PlayerPrefs.GetString ("Car" + carIndex + option, "0").Equals ("6")) {
					if (cash >= brake [carIndex]) {
						
						nitro = int.Parse (PlayerPrefs.GetString ("Car" + carIndex + option, "0"));
						nitro++;
						PlayerPrefs.SetString ("Car" + carIndex + option, "" + nitro);

						cash -= brake [carIndex];
						PlayerPrefs.SetInt ("Cash", cash);
						brakeValue.text = ((nitro*2) + "s");
						brakeSlider.value = nitro;

						cashText.text = "" + cash;
					} else {
						noCashDialog.SetActive (true);
					}
				}
			}			
		}
	}

	/// <summary>
	/// Plays this object's AudioSource and sets GlobalVariable.showAd; most button handlers call
	/// it.
	/// </summary>
	void playAudio ()
	{
		AudioSource audio = GetComponent<AudioSource> ();
		audio.Play ();

		GlobalVariable.showAd = true;
	}

	public void nextBtnScript (int index)
	{
		
		// carIndex is kept even when index is past the last car; only the redraw is skipped then.
		carIndex = index;
		if (index < cars.Length)
			setLockImage (index);
	}

	public void preBtnScript (int index)
	{
		
		// A negative index is stored here and reset to 0 by Update on the next frame.
		carIndex = index;
		if (index >= 0)
			setLockImage (index);
	}



	/// <summary>
	/// An owned car loads scene 2 and saves the choice under "Car". A locked car instead activates
	/// the second child of Canvas1.
	/// </summary>
	public void playBtnScript ()
	{
		string purchased = PlayerPrefs.GetString ("truckPur" + carIndex, "no");


		GetComponent<AudioSource> ().Play ();

		if (purchased.Equals ("yes") || carIndex == 0) {
			Application.LoadLevel (2);

			PlayerPrefs.SetInt ("Car", carIndex);

		} else {
			GameObject.Find ("Canvas1").transform.GetChild (1).gameObject.SetActive (true);
		}
		playAudio ();


		GlobalVariable.showAd = true;
	}



	/// <summary>
	/// Deducts price[carIndex] from Cash and marks the car owned. Bikes is hidden during the check
	/// and shown again only if the purchase succeeds.
	/// </summary>
	void buyCar ()
	{
		string purchased = PlayerPrefs.GetString ("truckPur" + carIndex, "no");
		if (purchased.Equals ("no") || carIndex != 0) {

			int cash = PlayerPrefs.GetInt ("Cash", 0);
			Bikes.SetActive (false);
			if (cash >= int.Parse (price [carIndex])) {
				PlayerPrefs.SetString ("truckPur" + carIndex, "yes");
				cash -= int.Parse (price [carIndex]);
				PlayerPrefs.SetInt ("Cash", cash);
				cashText.text = "" + cash;
				Bikes.SetActive (true);
				lockImage.gameObject.SetActive (false);
				priceText.gameObject.gameObject.SetActive (false);

				playImage.sprite = pOn;
			} else {
				Bikes.SetActive (false);
				noCashDialog.SetActive (true);
				playImage.sprite = pOff;
			}
		}
		playAudio ();

	}

	public void okBtnScript ()
	{

	
		buyCar ();
		allowInput = true;
		buyCarDialog.SetActive (false);
		playAudio ();
	}



	/// <summary>
	/// Restores Bikes, which buyCar and buyCarScript hide.
	/// </summary>
	public void cancelBtnScript ()
	{
		noCashDialog.SetActive (false);
		playAudio ();
		Bikes.SetActive (true);
	}

	public void buyCarFromStoreBtnScript ()
	{
		noCashDialog.SetActive (false);
		playAudio ();
	}

	/// <summary>
	/// For any car but 0, clears allowInput, and opens the confirmation dialog only when the car is
	/// still unbought.
	/// </summary>
	public void buyCarScript ()
	{

		if (carIndex != 0) {
			string purchased = PlayerPrefs.GetString ("truckPur" + carIndex, "no");
			allowInput = false;
			if (purchased.Equals ("no")&& carIndex!=0 ) {
				buyCarDialog.SetActive (true);
				Bikes.SetActive (false);
			} 

		}
	}

	public void menuBtnScript ()
	{

        Application.LoadLevel(0);
    

		playAudio ();


		GlobalVariable.showAd = true;

	}

	public void speedBtnClick ()
	{
		setTruckDetail ("Speed");
		playAudio ();
	}

	public void accelBtnClick ()
	{
		setTruckDetail ("Accel");
		playAudio ();
	}

	/// <summary>
	/// The brake button buys the "nitro" upgrade, which is priced from the brake table.
	/// </summary>
	public void brakeBtnClick ()
	{
		setTruckDetail ("nitro");
		playAudio ();
	}



}
