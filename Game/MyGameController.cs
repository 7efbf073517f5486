/*
 * Spawns traffic cars ahead of the player and starts the race. Awake activates the car saved under
 * "Car" in both car arrays. Once StartGame sets isStart, Update places at most one car per frame
 * until the next spawn point lies 300 units past the player.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MyGameController : MonoBehaviour
{

    public GameObject[] TrafficCars, CarPositions;

    public static int Distance = 20, DistanceTotal = 280;
    public static bool isStart;
    public GameObject Player;

    public GameObject trafficsound, trafficRacesound;

    public GameObject[] playerCars, sliderCars;


    void Start()
    {
    }

    void Awake()
    {

        Player = GameObject.Find("Player").transform.GetChild(0).gameObject;

        playerCars[PlayerPrefs.GetInt("Car", 0)].SetActive(true);

        sliderCars[PlayerPrefs.GetInt("Car", 0)].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(Time.timeScale);
        if (isStart)
        {
            if (distanceCal.isGameOver == false)
            {
                // Distance is the z of the next car. With Distance 20 and the player at z 0, 20 <
                // 300 spawns a car at z 20 and moves Distance to between 50 and 64.
                if (Distance < Player.transform.position.z + 300)
                {
                    // Integer Random.Range excludes its maximum, so TrafficCars needs at least 12
                    // entries and CarPositions at least 4.
                    GameObject NewCar = Instantiate(TrafficCars[Random.Range(0, 12)]);
                    NewCar.transform.position = new Vector3(CarPositions[Random.Range(0, 4)].transform.position.x, 0, Distance);

                    Distance = Distance + Random.Range(30, 45);

                }
            }

        }
    }

    public void StartGame()
    {
        isStart = true;
        Time.timeScale = 1;
        trafficRacesound.GetComponent<AudioSource>().Play();
        trafficsound.GetComponent<AudioSource>().Play();


    }
    public void NoButton() 
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        ButtonScript.isEscapePressed = false;
    }

    public void YesButton() 
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        ButtonScript.isEscapePressed = false;
    }
}
