// Stand-ins for outside assets the game uses and no registry serves: the bike controller
// (RMCRealisticMotorcycleController), the ad network's plug-in (AdController) and the effects pack's
// demo controller (WFX_Demo). Called members only.
using UnityEngine;

public class RMCRealisticMotorcycleController : MonoBehaviour
{
    // The bike's speed in km/h.
    public static float mySpeed;
    public static bool IsRace, IsRaceUp, IsRaceDown;

    // While enabled, the bike moves forward along z at mySpeed.
    void Update()
    {
        transform.position += new Vector3(0, 0, mySpeed / 3.6f * Time.deltaTime);
    }
}

public class AdController : MonoBehaviour
{
    // Whether a rewarded ad is there to watch.
    public bool rewardedAdReady = true;

    public void showInterstitial() => Debug.Log("ad: interstitial");

    public void showVideoAd() => Debug.Log("ad: video");

    public bool showRewardAd()
    {
        Debug.Log(rewardedAdReady ? "ad: rewarded, watched" : "ad: rewarded, none");
        return rewardedAdReady;
    }
}

public class WFX_Demo : MonoBehaviour
{
    public GameObject particle;

    public GameObject spawnParticle() => Instantiate(particle);
}
