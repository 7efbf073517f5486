/*
 * Tests scene 3 through clicks, reflected calls, faked speed, collisions, triggers and mouse
 * presses, with time advanced by frames of 0.02 s each. Several tests set statics such as speed,
 * count, isGameOver, Distance and maxDistance directly to reach a state without playing to it.
 * Results are read from statics, PlayerPrefs, object activity and the lines the host prints.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene 3, the race.
public class RaceTests : GameTest
{
    /// <summary>
    /// BoostMeter is HUD child 17, the one that gets the Image in the scene builder.
    /// </summary>
    static float Meter => Find("BoostMeter").GetComponent<Image>().fillAmount;

    /// <summary>
    /// Level L opens when L &lt;= opened + 1. Passed 3 opens levels 2 to 4. Passed 14 or 15 opens
    /// every level up to 15. Passed 16 gives opened 0, so no level from 2 to 15 opens.
    /// </summary>
    [Theory]
    [InlineData(3, 3)]
    [InlineData(14, 14)]
    [InlineData(15, 14)]
    [InlineData(16, 0)]
    public void LevelButtonsOpenFromTheSavedLevelPassed(int passed, int opened)
    {
        PlayerPrefs.SetInt("LevelPassed", passed);
        Run("load 3");
        for (int level = 2; level <= 15; level++)
            Assert.Equal(level <= opened + 1, Find(level.ToString()).GetComponent<Button>().interactable);
    }

    [Fact]
    public void LevelChoiceSetsTheRaceAndTheLevelShowsOnTheNextStart()
    {
        Run("load 3");
        // Level 1 sets LevelNo 0, 60 seconds, and moves Destination from its built z 1500 to 1520,
        // which matches maxDistance. It also shows the destination, bar, arrow and timer.
        Assert.Contains("ad: interstitial", Run("click 1"));
        Assert.Equal(0, ButtonScript.LevelNo);
        Assert.Equal(60, TimerCal.totalTime);
        Assert.Equal(1520, Find("Destination").transform.position.z);
        Assert.Equal(1520, DistanceBar.maxDistance);
        Assert.True(Shown("Destination") && Shown("Bar") && Shown("BikeUp") && Shown("Timer"));

        // The next start shows only the chosen level's object.
        Run("load 3");
        Assert.True(Shown("Level1"));
        Assert.False(Shown("Level2"));
    }

    [Fact]
    public void LevelsSixToTenSetOnlyTheTimeAndSevenShowsNoAd()
    {
        // A saved 6 opens button 7, since 7 <= 6 + 1. Level 7 gives LevelNo 6, a timer, no ad and
        // no destination or bar.
        PlayerPrefs.SetInt("LevelPassed", 6);
        Run("load 3");
        Assert.DoesNotContain("ad:", Run("click 7"));
        Assert.Equal(6, ButtonScript.LevelNo);
        Assert.Equal(60, TimerCal.totalTime);
        Assert.True(Shown("Timer"));
        Assert.False(Shown("Destination") || Shown("Bar"));
    }

    [Fact]
    public void ExitPanelOpensOnceOnEscapeAndNoOrYesResumes()
    {
        // The first Escape opens the exit panel and pauses time and audio. A second Escape does
        // not print the "ssss" marker while the panel is open.
        Run("load 3", "key Escape", "frames 1");
        Assert.True(Shown("ExitPanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.DoesNotContain("ssss", Run("key Escape", "frames 1"));

        foreach (string answer in new[] { "NoButton", "YesButton" })
        {
            // After either No or Yes, time and audio run again, the escape flag is cleared and
            // Escape prints the marker again.
            Run("call MyGameController." + answer);
            Assert.Equal(1, Time.timeScale);
            Assert.False(AudioListener.pause || ButtonScript.isEscapePressed);
            Assert.Contains("ssss", Run("key Escape", "frames 1"));
        }
    }

    [Fact]
    public void PauseStopsResumeRestartsAndTapSetsFullSpeed()
    {
        Run("load 3");
        // Pause shows a video ad and stops time and audio. Resume shows an interstitial and
        // restarts both. Tap after a pause also restores full speed.
        Assert.Contains("ad: video", Run("click Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Contains("ad: interstitial", Run("click Resume"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
        Run("click Pause", "click Tap");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TrafficSpawnsInLanesUntilThreeHundredAheadWhileRacing()
    {
        // Saved Car 2 shows PlayerBike2 and SliderBike2 only. No traffic exists before StartGame.
        PlayerPrefs.SetInt("Car", 2);
        Run("load 3", "frames 5");
        Assert.True(Shown("PlayerBike2") && Shown("SliderBike2"));
        Assert.False(Shown("PlayerBike0"));
        Assert.DoesNotContain(EngineHost.Objects, o => o.tag == "trafficCar");

        // After StartGame and 20 frames, cars start at z 20 with gaps of 30 to 44 up to 300 ahead.
        // Distance holds the next spawn point, between 300 and 344, and every car sits in one of
        // the four lanes.
        string shown = Run("call MyGameController.StartGame", "frames 20");
        Assert.Contains("sound TrafficRaceSound", shown);
        Assert.Contains("sound TrafficSound", shown);
        float[] z = EngineHost.Objects.Where(o => o.tag == "trafficCar").Select(o => o.transform.position.z).ToArray();
        Assert.Equal(20, z[0]);
        Assert.All(z.Zip(z.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 30, 44));
        Assert.InRange(z.Last(), 300 - 44, 300);
        Assert.InRange(MyGameController.Distance, 300, 344);
        Assert.All(EngineHost.Objects.Where(o => o.tag == "trafficCar"), o => Assert.Contains(o.transform.position.x, new[] { -4.5f, -1.5f, 1.5f, 4.5f }));

        // With the game over, moving the bike far ahead does not change Distance, so no more
        // traffic is spawned.
        distanceCal.isGameOver = true;
        Find("Bike").transform.position = new Vector3(0, 0, 1000);
        int before = MyGameController.Distance;
        Run("frames 2");
        Assert.Equal(before, MyGameController.Distance);
    }

    [Fact]
    public void DistanceTextAndArrowFollowTheBike()
    {
        // The distance text is the bike's z rounded to whole units. The arrow's x is -6z/1520, so
        // z 760 would give -3.
        Run("load 3", "click 1", "call DistanceBar.ActBike", "call MyGameController.StartGame", "speed 90", "frames 50");
        float z = Find("Bike").transform.position.z;
        Assert.Equal(z.ToString("F0"), TextOf("DistanceText"));
        Assert.Equal(-6 * z / 1520, Find("BikeUp").transform.localPosition.x, 4);

        // Once the race stops, shrinking maxDistance to 10 changes neither value, so both update
        // only while racing.
        MyGameController.isStart = false;
        DistanceBar.maxDistance = 10;
        Run("frames 50");
        Assert.Equal(z.ToString("F0"), TextOf("DistanceText"));
        Assert.Equal(-6 * z / 1520, Find("BikeUp").transform.localPosition.x, 4);
    }

    [Fact]
    public void BoostStartsOnlyFromAFullMeterAndEndsAtOneTenth()
    {
        // After 5 frames the meter is partly full, and boost does nothing: no sound and time scale
        // 1.
        Run("load 3", "frames 5");
        Assert.InRange(Meter, 0.01f, 0.99f);
        Assert.DoesNotContain("sound BoostSound", Run("call ButtonScript.onBoostDown", "frames 1"));
        Assert.Equal(1, Time.timeScale);

        // 100 more frames fill the meter. Boost then plays its sound, sets time scale 1.4 and
        // drains the meter, and 30 frames later the scale is back to 1.
        Run("frames 100");
        Assert.Equal(1, Meter);
        Assert.Contains("sound BoostSound", Run("call ButtonScript.onBoostDown", "frames 1"));
        Assert.Equal(1.4f, Time.timeScale);
        Assert.True(Meter < 1);
        Run("frames 30");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NearPassAboveSixtyScoresAndTheCarGoesTwoSecondsLater()
    {
        // At speed 60 a near pass scores nothing. At 61 it plays moveUp, shows PlusPoints, sets
        // the count to 1, adds 5 cash and disables the car's collider.
        Run("load 3", "call MyGameController.StartGame", "frames 1", "speed 60", "touch trafficCar");
        Assert.Equal(0, CollisonScript.count);
        Assert.False(Shown("PlusPoints"));

        int cash = Destroyer.Cash;
        GameObject car = EngineHost.Objects.First(o => o.tag == "trafficCar");
        Assert.Contains("animation moveUp", Run("speed 61", "touch trafficCar", "frames 1"));
        Assert.True(Shown("PlusPoints"));
        Assert.Equal(1, CollisonScript.count);
        Assert.Equal("1", TextOf("CountText"));
        Assert.Equal(cash + 5, Destroyer.Cash);
        Assert.False(car.GetComponent<BoxCollider>().enabled);

        // The car is still there at 1.8 s and gone by 2 s.
        Run("frames 90");
        Assert.Contains(car, EngineHost.Objects);
        Run("frames 10");
        Assert.DoesNotContain(car, EngineHost.Objects);
    }

    [Fact]
    public void CrashAboveEightyEndsTheRunThenGameOver()
    {
        // A hit at speed 80 keeps racing. A hit at 81 disables the controller, hides the HUD,
        // shows the crash view and zeroes the speed.
        Run("load 3", "speed 80", "hit");
        Assert.True(Shown("HUD"));

        Run("speed 81", "hit");
        Assert.False(Find("Bike").GetComponent<RMCRealisticMotorcycleController>().enabled);
        Assert.False(Shown("HUD"));
        Assert.True(Shown("CrashView"));
        Assert.Equal(0, RMCRealisticMotorcycleController.mySpeed);
        // Audio pauses between 0.9 s and 1.1 s. The video ad and game-over panel come within the
        // next second, replacing the crash view.
        Run("frames 45");
        Assert.False(AudioListener.pause);
        Run("frames 10");
        Assert.True(AudioListener.pause);
        Assert.False(Shown("GameOver"));
        Assert.Contains("ad: video", Run("frames 50"));
        Assert.True(Shown("GameOver"));
        Assert.False(Shown("CrashView"));
    }

    [Fact]
    public void DestinationCompletesTheLevel()
    {
        // Finishing level 1 saves LevelPassed 1. A replay with a saved 5 keeps 5.
        Run("load 3", "click 1", "touch Destination");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("HUD"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPassed"));

        // A replayed level keeps the higher count.
        PlayerPrefs.SetInt("LevelPassed", 5);
        Run("load 3", "click 1", "touch Destination");
        Assert.Equal(5, PlayerPrefs.GetInt("LevelPassed"));
    }

    [Theory]
    [InlineData("6", 3)]
    [InlineData("7", 5)]
    [InlineData("8", 10)]
    [InlineData("9", 15)]
    [InlineData("10", 18)]
    public void LevelsSixToTenCompleteOnTheirPassTarget(string level, int target)
    {
        // The saved count is level - 1 so the chosen level's button is open.
        PlayerPrefs.SetInt("LevelPassed", int.Parse(level) - 1);
        Run("load 3", "click " + level, "call MyGameController.StartGame", "frames 1", "speed 70");
        // At speed 70, above the scoring threshold of 60, the first pass reaches target - 1 and
        // does not complete; the second reaches the target and completes.
        CollisonScript.count = target - 2;
        Run("touch trafficCar", "frames 1");
        Assert.False(Shown("LevelComplete"));
        Run("touch trafficCar", "frames 1");
        Assert.True(Shown("LevelComplete"));
        Assert.False(Shown("HUD"));
        Assert.Equal(int.Parse(level), PlayerPrefs.GetInt("LevelPassed"));
    }

    [Theory]
    [InlineData("click Home", 0, 350, true)]
    [InlineData("click Retry", 3, 350, true)]
    [InlineData("click Next", 3, 280, true)]
    [InlineData("call CollisonScript.RetryButton", 3, 280, false)]
    public void ResetButtonsReloadAndResetTheRace(string command, int scene, int distanceTotal, bool ad)
    {
        // The statics are set to values the reset must undo before the command runs.
        Run("load 3");
        distanceCal.isGameOver = true;
        MyGameController.Distance = 500;
        MyRoadGenerator.RoadPosZ = 0;
        MyRoadGenerator.isStart = false;
        TimerCal.totalTime = 60;
        // Every command resets Distance to 20, RoadPosZ to 300, isStart to true and totalTime to
        // 5. DistanceTotal becomes 350 for Home and Retry and 280 for Next and RetryButton; only
        // the button clicks show an ad.
        string shown = Run(command, "frames 1");
        Assert.Equal(scene, EngineHost.scene);
        Assert.False(distanceCal.isGameOver);
        Assert.Equal(20, MyGameController.Distance);
        Assert.Equal(distanceTotal, MyGameController.DistanceTotal);
        Assert.Equal(300, MyRoadGenerator.RoadPosZ);
        Assert.True(MyRoadGenerator.isStart);
        Assert.Equal(5, TimerCal.totalTime);
        Assert.Equal(ad, shown.Contains("ad: interstitial"));
    }

    [Fact]
    public void NextSwapsPanelThreeForSevenAfterOneSecond()
    {
        // Panel3 is shown after Next; the swap to Panel7 happens between 0.9 s and 1.1 s.
        Run("load 3", "click Next", "frames 1");
        Find("Panel3").SetActive(true);
        Run("frames 45");
        Assert.False(Shown("Panel7"));
        Run("frames 10");
        Assert.True(Shown("Panel7"));
        Assert.False(Shown("Panel3"));
    }

    [Fact]
    public void WallClickSpawnsTheParticleFacingTheWallThatGoesAfterItsDelay()
    {
        // A press at x 50 spawns nothing. At x 1 the particle appears at the wall's near face, z
        // 9.5. |y| = 1 and w = 0 is a half turn about y, so it faces back.
        Run("load 3", "mouse Wall 50 2");
        Assert.DoesNotContain(EngineHost.Objects, o => o.name == "Particle");

        Run("mouse Wall 1 2");
        GameObject particle = Find("Particle");
        Assert.Equal("(1.00, 2.00, 9.50)", particle.transform.position.ToString());
        Quaternion turn = particle.transform.rotation;
        Assert.Equal(1, System.Math.Abs(turn.y), 4);
        Assert.Equal(0, System.Math.Abs(turn.w), 4);

        // With time frozen, 100 frames leave the particle in place. At scale 1 it is gone after 52
        // frames, about 1.04 s.
        Time.timeScale = 0;
        Run("frames 100");
        Assert.Contains(particle, EngineHost.Objects);
        Time.timeScale = 1;
        Run("frames 52");
        Assert.DoesNotContain(particle, EngineHost.Objects);
    }

    [Fact]
    public void RandomDirTurnsTheParticleAboutYOnAwake()
    {
        // The particle's rotation has no x or z part and a nonzero y, so it was turned only about
        // y.
        Run("load 3", "call WFX_Demo.spawnParticle");
        Quaternion turn = Find("Particle").transform.rotation;
        Assert.Equal(0, turn.x);
        Assert.Equal(0, turn.z);
        Assert.NotEqual(0, turn.y);
    }

    [Fact]
    public void MovingImageStepsOneUnitRightEachFrameAndLogsIt()
    {
        Run("load 3");
        // Three frames move the image to x 3 and print 2 and 3, each on its own line.
        string[] lines = Run("frames 3").Split(System.Environment.NewLine);
        Assert.Equal(3, Find("MovingImage").transform.position.x);
        Assert.Contains("2", lines);
        Assert.Contains("3", lines);
    }
}
