/*
 * Unlocks level-select buttons based on saved progress. Start reads the integer stored under
 * "LevelPassed" in PlayerPrefs once. It then turns on interactable for the button of every level
 * up to one past that count, so passing level N opens levels 2 through N+1. Buttons are only
 * switched on here, never off, so any button not unlocked keeps the state the scene gave it. A
 * later change to the saved value has no effect until Start runs again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The saved count is its only state. Update is empty, so all the work happens in the single Start
/// call.
/// </summary>
public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// These are scene-assigned buttons for levels two to fifteen; there is no field for level one.
    /// Every button that a matching case reaches must be assigned before Start runs, because each
    /// case sets its property directly.
    /// </summary>
    public Button Two,Three,four,five, six,seven,eight,nine,ten,eleven,twelve,thirteen,fourteen, fifteen;


    /// <summary>
    /// This holds the count of passed levels as read from PlayerPrefs, and only Start reads it.
    /// </summary>
    private int LevelPassed;
 

    void Start()
    {
       
        // GetInt returns 0 when the key is missing, as on a first run. Then no case matches and
        // only the scene's own button settings apply.
        LevelPassed = PlayerPrefs.GetInt("LevelPassed");
       

        // Each case repeats every earlier unlock, so one matching case is enough. Values below 1
        // or above 15 match no case and leave every button as set in the scene.
        switch (LevelPassed)
        {
            // One level passed opens level two only.
            case 1:
                Two.interactable= true;
                break;

            // Each higher case adds one button. For example, a saved 2 opens Two and Three and
            // leaves four onward untouched.
            case 2:
                Two.interactable = true;
                Three.interactable = true;
                break;
            case 3:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable= true;

                break;
            case 4:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                break;
            case 5:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable=true;
                break;
            case 6:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                break;
                // A saved 7 opens Two through eight, eight being one past the seven levels passed.
                case 7:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                break;
            case 8:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable= true;
                break;
            case 9:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                break;
            case 10:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                eleven.interactable= true;
                break;
            case 11:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                eleven.interactable = true;
                twelve.interactable = true;
                break;
            case 12:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                eleven.interactable = true;
                twelve.interactable = true;
                thirteen.interactable= true;
                break;
                // A saved 13 opens everything up to fourteen; fifteen still waits for 14 or 15.
                case 13 :
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                eleven.interactable = true;
                twelve.interactable = true;
                thirteen.interactable = true;
                fourteen.interactable = true;
                break;
            // Case 14 falls through to case 15, so both values run the same block and open every
            // button from Two to fifteen.
            case 14:
            case 15:
                Two.interactable = true;
                Three.interactable = true;
                four.interactable = true;
                five.interactable = true;
                six.interactable = true;
                seven.interactable = true;
                eight.interactable = true;
                nine.interactable = true;
                ten.interactable = true;
                eleven.interactable = true;
                twelve.interactable = true;
                thirteen.interactable = true;
                fourteen.interactable = true;
                // 14, and the 15 that the last level saves, are the only values that open fifteen.
                fifteen.interactable = true;

                break;

        }
    }

    // Update is called once per frame
    void Update()
    {
  
    }
}
