/*
 * Ends a motorcycle run and keeps its score for the player object. A hard collision above speed 80
 * stops the bike, then timed Invoke calls pause audio and show the game-over panel with a video
 * ad. Trigger contacts either score traffic cars passed above speed 60 or, at a Destination, show
 * the level-complete panel and save progress. Update also completes levels 5 to 9 once the static
 * count of passed cars reaches that level's target. Each way of stopping sets the shared static
 * flags on distanceCal, MyGameController and the motorcycle controller, disables that controller,
 * freezes the Rigidbody and cancels pending Invokes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CollisonScript : MonoBehaviour {

	public GameObject PlusPoints;

	/// <summary>
	/// Static so CountText can display it; it outlives a scene reload, which is why Start sets it
	/// back to 0.
	/// </summary>
	public static int count;
	public AdController ads;

		void Start(){
		count=0;
	}

	void OnCollisionEnter(Collision co)
	{

		// The isGameOver check makes this run once per crash; a hit at speed 80 or less does
		// nothing.
		if (RMCRealisticMotorcycleController.mySpeed > 80 && !distanceCal.isGameOver) {
			
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			RMCRealisticMotorcycleController.IsRace=false;
			// Only Z position is frozen here, unlike the full position and rotation freeze used
			// when a level is completed.
			GetComponent<Rigidbody>().constraints= RigidbodyConstraints.FreezePositionZ;
			GetComponent<Animation > ().enabled = true;

			// Clears any Invoke still pending on this script before the two delayed calls below
			// are scheduled.
			CancelInvoke ();

			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);
			GameObject.Find ("Canvas").transform.GetChild (4).gameObject.SetActive (true);
			RMCRealisticMotorcycleController.mySpeed = 0f;
			// After a crash, audio pauses at 1 s, then at 2 s GameOverPanel swaps Canvas child 4
			// for child 1 and shows the ad.
			Invoke("PauseAudio",1f);
			Invoke ("GameOverPanel", 2f);

		} 

	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "trafficCar") {

			// A car passed at exactly 60 or slower awards nothing.
			if(RMCRealisticMotorcycleController.mySpeed>60){
				
				PlusPoints.SetActive (true);
				count ++;
				Destroyer.Cash=Destroyer.Cash+5;
				// Turning off the car's BoxCollider stops that collider from scoring the same car
				// again; one pass adds 1 to count and 5 to Destroyer.Cash.
				col.gameObject.GetComponent<BoxCollider>().isTrigger=false;
				col.gameObject.GetComponent<BoxCollider>().enabled=false;
				PlusPoints.GetComponent<Animation>().Play("moveUp");


			}
		
		}

		if (col.gameObject.tag == "Destination") {

			// The panel and the saved progress come first; unlike a crash, no delayed
			// GameOverPanel is scheduled on this path.
			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			// Position and rotation are both frozen so the bike holds still.
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			Invoke("PauseAudio",1f);
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;
		}





	}


	void Update(){

		// Count-target levels: level 5 ends at 3 cars, 6 at 5, 7 at 10, 8 at 15 and 9 at 18. The
		// test is for equality, and these blocks neither check isGameOver nor schedule PauseAudio.
		if (ButtonScript.LevelNo == 5 && count==3) {

			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;
		
		}

		if (ButtonScript.LevelNo == 6 && count==5) {

			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;

		}

		if (ButtonScript.LevelNo == 7 && count==10) {

			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;

		
		}

		if (ButtonScript.LevelNo == 8 && count==15) {

			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;


		}

		if (ButtonScript.LevelNo == 9 && count==18) {

			LevelCompPanel ();

			CheckLevelComp ();

			distanceCal.isGameOver = true;
			MyGameController.isStart = false;
			RMCRealisticMotorcycleController.IsRaceUp = true;
			RMCRealisticMotorcycleController.IsRaceDown = false;
			GetComponent<RMCRealisticMotorcycleController > ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			GetComponent<Animation > ().enabled = true;
			CancelInvoke ();
			GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (false);

			RMCRealisticMotorcycleController.mySpeed = 0f;


		}



	}




	/// <summary>
	/// Pauses all game audio through the global AudioListener.pause flag; Invoke schedules it 1 s
	/// after a crash or a Destination.
	/// </summary>
	public void PauseAudio(){

		AudioListener.pause = true;

	}
		

	/// <summary>
	/// Invoked 2 s after a crash: hides Canvas child 4, shows child 1, then calls the AdController
	/// for a video ad, so ads must be assigned in the Inspector.
	/// </summary>
	public void GameOverPanel ()
	{
		
		
		GameObject.Find ("Canvas").transform.GetChild (4).gameObject.SetActive (false);
		GameObject.Find ("Canvas").transform.GetChild (1).gameObject.SetActive (true);
		
		
			ads.showVideoAd();
		

	
	}



	/// <summary>
	/// Used by the Destination trigger and the count-target blocks in Update; swaps Canvas child 4
	/// for child 11.
	/// </summary>
	public void LevelCompPanel ()
	{
		GameObject.Find ("Canvas").transform.GetChild (4).gameObject.SetActive (false);
		GameObject.Find ("Canvas").transform.GetChild (11).gameObject.SetActive (true);

	}

	/// <summary>
	/// Saves LevelNo + 1 as LevelPassed for levels 0 to 14; any other level number, or a replayed
	/// level below the saved count, saves nothing.
	/// </summary>
	private void CheckLevelComp ()
	{
		// GetInt returns 0 when LevelPassed was never saved, so a first clear of level 0 stores 1.
		// With 3 saved, finishing level 2 returns here while finishing level 3 stores 4.
		if (PlayerPrefs.GetInt ("LevelPassed") > ButtonScript.LevelNo)
			return;

		if (ButtonScript.LevelNo == 0) {
			PlayerPrefs.SetInt ("LevelPassed", 1);

		}  else if (ButtonScript.LevelNo == 1) {
			PlayerPrefs.SetInt ("LevelPassed", 2);

		}  else if (ButtonScript.LevelNo == 2) {
			PlayerPrefs.SetInt ("LevelPassed", 3);

		} else if (ButtonScript.LevelNo == 3) {
			PlayerPrefs.SetInt ("LevelPassed", 4);

		} else if (ButtonScript.LevelNo == 4) {
			PlayerPrefs.SetInt ("LevelPassed", 5);

		}else if (ButtonScript.LevelNo == 5) {
			PlayerPrefs.SetInt ("LevelPassed", 6);

		}else if (ButtonScript.LevelNo == 6) {
			PlayerPrefs.SetInt ("LevelPassed", 7);

		}else if (ButtonScript.LevelNo == 7) {
			PlayerPrefs.SetInt ("LevelPassed", 8);

		}else if (ButtonScript.LevelNo == 8) {
			PlayerPrefs.SetInt ("LevelPassed", 9);

		}else if (ButtonScript.LevelNo == 9) {
			PlayerPrefs.SetInt ("LevelPassed", 10);

		}else if (ButtonScript.LevelNo == 10) {
			PlayerPrefs.SetInt ("LevelPassed", 11);

		}else if (ButtonScript.LevelNo == 11) {
			PlayerPrefs.SetInt ("LevelPassed", 12);

		}else if (ButtonScript.LevelNo == 12) {
			PlayerPrefs.SetInt ("LevelPassed", 13);

		}else if (ButtonScript.LevelNo == 13) {
			PlayerPrefs.SetInt ("LevelPassed", 14);

		}else if (ButtonScript.LevelNo == 14) {
			PlayerPrefs.SetInt ("LevelPassed", 15);

		}
	}

	/// <summary>
	/// Reloads the current scene by build index and resets the static run state by hand, since
	/// static fields keep their values across the reload; the values set below are what the next
	/// run begins with.
	/// </summary>
	public void RetryButton ()
	{
		



		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex );

		// Cleared so distanceCal resumes updating and a crash can end the next run.
		distanceCal.isGameOver = false;

		MyRoadGenerator.RoadPosZ = 300f;

		MyRoadGenerator.count = 1;

		MyRoadGenerator.isStart = true;
		MyRoadGenerator.i = 0;

		GameObject.Find ("Canvas").transform.GetChild (0).gameObject.SetActive (true);


		TimerCal.totalTime = 5f;
		MyGameController.DistanceTotal = 280;
		MyGameController.Distance = 20;
}


}
