/*
 * Drives the game scene through the start's own button and wait lines, checking the car chosen,
 * where road pieces and waves are moved, steering, jumping, coin pickup, the three crash outcomes,
 * pause and restart. The tests check screen text, printed sound and ad lines, the saved settings
 * file, and the scripts' static Instance fields. Several tests move the car by setting Car.z or
 * its transform directly, to reach a distance quickly or to drop it below the road.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DriveTests : GameTest
{
    // The start road has coins in lane 0 at 15, 20 and 25 and an obstacle in lane 0 at 60.
    const string IntoTheObstacle = "wait 7";

    /// <summary>
    /// Single throws unless exactly one LocationManager is live, so this works only in the game
    /// scene.
    /// </summary>
    static LocationManager Road => Player.Live<LocationManager>().Single();

    static float Z(GameObject obj) => obj.transform.position.z;

    // Where the pieces start, in order; unplaced pieces wait at -500.
    static float[] Starts(params GameObject[] pieces) => pieces.Select(Z).OrderBy(z => z).ToArray();

    [Fact]
    public void LoadLevelSpawnsTheChosenCarWithItsHudCameraAndWheels()
    {
        // Settings choose car index 2, and the cars file marks car three as bought, so Car03
        // (speed 12) runs; 12 times 1.1 seconds is about 13, the distance expected.
        Launch("1\n100\n0\n2\n", "1\n1\n0\n");
        Do("LoadLevel", "wait 1.1");
        Assert.Equal("Car03", Car.gameObject.name);
        Assert.StartsWith("texts: DISTANCE: 13 | 0\npictures: Car03\n", Screen);
        Assert.Equal(Car.speed, CamMove.Instance.speed);
        // The test expects the wheels' x angle to be 80 times the distance driven.
        Assert.Equal(Car.z * 80, Player.Live<WheelRotation>().First().transform.rotation.eulerAngles.x);
    }

    [Fact]
    public void RoadMovesAheadInThreeStagesAndEachCycleSpeedsUp()
    {
        Launch();
        // Moving to lane -1 keeps the car clear of the lane-0 obstacle at 60 while it runs about
        // 45 units.
        Do("LoadLevel", "MoveLeft", "wait 4.5");
        // Starts sorts the positions, so the test doesn't care which of the two pieces was placed
        // at 100, the start road's end.
        Assert.Equal(new[] { -500f, 100f }, Starts(Road.Part01, Road.Part02));
        Assert.Equal(new[] { -500f, -500f, -500f }, Starts(Road.Part03, Road.Part04, Road.Part05));
        Do("wait 1");
        Assert.Equal(new[] { -500f, -500f, 150f }, Starts(Road.Part03, Road.Part04, Road.Part05));
        Assert.Equal(new[] { -500f, -500f }, Starts(Road.Part06, Road.Part07));
        // Car01 still has its prefab speed of 10; after the third stage, the expected speed rises
        // to 10.75.
        Assert.Equal(10f, Car.speed);
        Do("wait 5");
        Assert.Equal(new[] { -500f, 200f }, Starts(Road.Part06, Road.Part07));
        Assert.Equal(10.75f, Car.speed);
        Assert.Equal(10.75f, CamMove.Instance.speed);
    }

    [Fact]
    public void WavesLeapfrog500Ahead()
    {
        Launch();
        Do("LoadLevel");
        // Jumping the car to 250 passes Wave1 at 0, which the test expects to move to 750, 500
        // beyond Wave2.
        Car.z = 250;
        Do("wait 0.1");
        Assert.Equal((750f, 500f), (Z(Road.Wave1), Z(Road.Wave2)));
        Car.z = 750;
        Do("wait 0.1");
        Assert.Equal((750f, 1250f), (Z(Road.Wave1), Z(Road.Wave2)));
        Car.z = 1250;
        Do("wait 0.1");
        Assert.Equal((1750f, 1250f), (Z(Road.Wave1), Z(Road.Wave2)));
    }

    [Fact]
    public void SteeringKeepsToThreeLanes()
    {
        Launch();
        Do("LoadLevel", "MoveLeft");
        Assert.Equal(-1f, Car.transform.position.x);
        Do("MoveLeft", "MoveRight");
        Assert.Equal(0f, Car.transform.position.x);
        Do("MoveRight");
        Assert.Equal(1f, Car.transform.position.x);
        Do("MoveRight", "MoveLeft");
        Assert.Equal(0f, Car.transform.position.x);
    }

    [Fact]
    public void JumpClearsAnObstacleAndIsRefusedWhileMovingUpOrDown()
    {
        Launch();
        // After 5.4 seconds at speed 10, the car is near 54, just short of the obstacle at 60 in
        // its lane.
        Assert.Contains("sound: SoundJump", Do("LoadLevel", "wait 5.4", "Jump"));
        var body = Car.GetComponent<Rigidbody>();
        Do("wait 0.1", "Jump");
        // The second Jump is refused while rising: the velocity stays below the 4.5 it would have
        // if reset, but is still above 0.1.
        Assert.InRange(body.velocity.y, 0.1f, 4.5f);
        Do("wait 0.5", "Jump");
        Assert.True(body.velocity.y < -0.1f);
        Do("wait 1.5");
        // Past 70 with both lives, the car has cleared the obstacle.
        Assert.True(Car.z > 70 && Car.CarHealth == 2);
    }

    [Fact]
    public void CoinIsCountedDroppedAndPutBackOnlyMoreThan3Past()
    {
        Launch();
        // At speed 10, 1.6 seconds passes the coin at 15, so one coin is counted.
        Assert.Contains("sound: SoundCoin", Do("LoadLevel", "wait 1.6"));
        Assert.StartsWith("texts: DISTANCE: 16 | 1\n", Screen);
        var coin = Player.Objects.Single(o => o.name == "Coin" && o.transform.position.z == 15);
        Do("wait 0.1");
        // The picked coin is moved to -10, below the screen's -5 cutoff.
        Assert.Equal(-10f, coin.transform.position.y);
        Do("wait 0.2");
        // By about 19 the car is more than 3 past the coin at 15, so the test expects it back at
        // 0.5.
        Assert.Equal(0.5f, coin.transform.position.y);
    }

    [Fact]
    public void CrashPastTheRecordSavesItAndTheGold()
    {
        Launch();
        Assert.Contains("sound: SoundVictory", Do("LoadLevel", IntoTheObstacle));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Car.CarHealth);
        Assert.Contains("NEW RECORD", Screen);
        // Lines are sound, gold, record and car: gold 103 is 100 plus the three start-road coins,
        // and record 59 is short of the obstacle at 60.
        Assert.Equal("1\n103\n59\n0\n", Read("settings"));
    }

    [Fact]
    public void CrashUnderTheRecordShowsTheLoseScreenWithNoContinueUnder90()
    {
        Launch("1\n100\n1000\n0\n");
        Do("LoadLevel");
        AdMob.Instance.RequestRewardedVideo();
        Assert.Contains("sound: SoundGlass", Do(IntoTheObstacle));
        Assert.Contains("YOU CRASHED", Screen);
        // The record of 1000 keeps this crash under it, and under 90 no continue is offered even
        // though a video was loaded.
        Assert.DoesNotContain("WatchToPlayFunc", Screen);
        Assert.Equal("1\n103\n1000\n0\n", Read("settings"));
    }

    // Past 400 with both lives a video is requested; no road lies there yet, so the car falls.
    void CrashPast400()
    {
        Launch("1\n100\n5000\n0\n");
        Do("LoadLevel");
        Car.z = 401;
        Do("wait 1");
    }

    void CrashUnderTheRoad()
    {
        // The resting check needs the box's bottom above the road top, so a car set at height 0
        // (bottom at -0.5) falls through.
        Car.transform.position = new Vector3(0, 0, Car.z);
        Do("wait 0.5");
    }

    [Fact]
    public void RewardedVideoContinuesTheRunUnkillableFor2Seconds()
    {
        CrashPast400();
        Assert.Contains("WatchToPlayFunc", Screen);
        Assert.Contains("ad shown: rewarded video", Do("WatchToPlayFunc"));
        // A rewarded video is not auto-cached, so showing it uses it up.
        Assert.False(AdMob.Instance.IsRewardedVideoLoaded());
        // Back before the start road's obstacle at 60, which is ignored.
        Car.z = 58;
        Do("wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("YOU CRASHED", Screen);
        // Height 0.5 means the car rests on the start road again.
        Assert.Equal(0.5f, Car.transform.position.y);
        // Past 90 with a video loaded, only the lost last life hides the continue.
        Do("wait 1.7");
        // A video is loaded here, so only the lost last life explains the missing continue button.
        AdMob.Instance.RequestRewardedVideo();
        CrashUnderTheRoad();
        Assert.Contains("YOU CRASHED", Screen);
        Assert.DoesNotContain("WatchToPlayFunc", Screen);
    }

    [Fact]
    public void NoContinueIsOfferedPast90WithoutALoadedVideo()
    {
        Launch("1\n100\n5000\n0\n");
        Do("LoadLevel");
        // Under the road at 95, the car crashes before the request past 90 is made.
        Car.z = 95;
        CrashUnderTheRoad();
        Assert.Contains("YOU CRASHED", Screen);
        Assert.DoesNotContain("WatchToPlayFunc", Screen);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Launch();
        Do("LoadLevel", "wait 1", "PauseOn", "wait 1");
        float z = Car.z;
        Assert.Contains("PAUSE", Screen);
        Do("wait 1");
        // A time scale of 0 makes every frame's deltaTime 0, so the car does not move.
        Assert.Equal(z, Car.z);
        Do("PauseOff", "wait 1");
        Assert.True(Car.z > z + 9);
        Assert.DoesNotContain("PAUSE", Screen);
    }

    [Fact]
    public void RestartAfterTheLastLifeStartsANewRunWithNoInterstitial()
    {
        CrashPast400();
        // Waiting 2.1 seconds outlasts the 2-second unkillable window, so the next crash takes the
        // last life.
        Do("WatchToPlayFunc", "wait 2.1");
        CrashUnderTheRoad();
        Assert.Equal(0, Car.CarHealth);
        Assert.DoesNotContain("ad shown: interstitial", Do("Restart"));
        Assert.True(Car.z < 1 && Car.CarHealth == 2 && Time.timeScale == 1f);
        Assert.StartsWith("texts: DISTANCE: 0 | 0\n", Screen);
    }

    [Fact]
    public void MainMenuShowsTheInterstitialAndTheNewGoldAndRecord()
    {
        Launch();
        Assert.Contains("ad shown: interstitial", Do("LoadLevel", IntoTheObstacle, "MainMenu"));
        // Returning to the menu shows the gold and record saved at the crash.
        Assert.StartsWith("texts: 103 | RECORD: 59\n", Screen);
        Assert.Single(Player.Live<GameManager>());
        Assert.Single(Player.Live<AdMob>());
        // The menu is loaded a second time, yet the ad SDK is expected to start only once.
        Assert.Single(Printed.Split('\n'), "ad SDK started");
    }
}
