/*
 * Checks the main menu: defaults written on first launch, saved progress read back, sound
 * toggling, the shop's car browsing and buying, the admin buttons, Exit, and when the rewarded
 * video is loaded. As the expected files show, settings lines are sound, gold, record and car
 * index, and the Cars file holds three bought flags for cars two to four.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchWritesDefaultsPlaysMusicAndShowsTheBanner()
    {
        Launch();
        Assert.Equal("1\n100\n0\n0\n", Read("settings"));
        Assert.Equal("0\n0\n0\n", Read("Cars"));
        var music = Game.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop && !music.mute);
        // The test expects the game to set the music volume to 0.22.
        Assert.Equal(0.22f, music.volume);
        Assert.Equal("ad SDK started\nad shown: banner at the top\n", Printed);
        Assert.StartsWith("texts: 100 | RECORD: 0\npictures: Car01 SoundOn\n", Screen);
    }

    [Fact]
    public void SavedProgressIsShownAndSoundOffMutesTheMusic()
    {
        Launch("0\n500\n42\n2\n", "1\n1\n0\n");
        // Car index 2 picks Car03, and a sound flag of 0 shows SoundOff.
        Assert.StartsWith("texts: 500 | RECORD: 42\npictures: Car03 SoundOff\n", Screen);
        Assert.True(Game.GetComponent<AudioSource>().mute);
        Assert.Equal(new[] { 1, 1, 1, 0 }, Game.CarBuy);
    }

    [Fact]
    public void ShortFilesChooseCarOneAndLeaveCarFourUnbought()
    {
        // A missing car line gives car index 0, and a missing fourth cars line leaves car four
        // unbought.
        Launch("1\n50\n7\n", "1\n1\n");
        Assert.Equal(0, Game.CarId);
        Assert.Equal(new[] { 1, 1, 1, 0 }, Game.CarBuy);
        Launch("1\n50\n");
        Assert.StartsWith("texts: 50 | RECORD: 0\npictures: Car01 SoundOn\n", Screen);
    }

    [Fact]
    public void SoundOffOnFlipsPictureMuteAndClicksAndSaves()
    {
        Launch();
        // Turning sound off makes no click, and ShopOn is then silent too.
        Assert.DoesNotContain("sound:", Do("SoundOffOn", "ShopOn"));
        Assert.Contains("pictures: Car01 SoundOff\n", Screen);
        Assert.Contains("music: back_sound, muted", Screen);
        Assert.StartsWith("0\n", Read("settings"));
        Assert.Contains("sound: SoundClick", Do("SoundOffOn"));
        Assert.Contains("pictures: Car01 SoundOn\n", Screen);
        Assert.StartsWith("1\n", Read("settings"));
    }

    [Fact]
    public void ShopOpensOnTheChosenCarAndWrapsAround()
    {
        Launch("1\n100\n0\n2\n", "1\n1\n0\n");
        Do("ShopOn");
        // Car03 costs 900 and is owned, so no BuyCar button shows; the unowned Car04 costs 1500
        // and shows Lock.
        Assert.Contains("SHOP | 900\npictures: Car03 SoundOn\n", Screen);
        Assert.DoesNotContain("BuyCar", Screen);
        Do("CarSelectRight");
        Assert.Contains("SHOP | 1500\npictures: Car04 SoundOn Lock\n", Screen);
        Assert.Contains("BuyCar", Screen);
        Do("CarSelectRight");
        Assert.Contains("SHOP | 0\npictures: Car01 SoundOn\n", Screen);
        Do("CarSelectLeft");
        Assert.Contains("SHOP | 1500\npictures: Car04 SoundOn Lock\n", Screen);
    }

    [Fact]
    public void BuyCarTakesThePriceOnlyWithEnoughGold()
    {
        Launch();
        Assert.DoesNotContain("SoundCoin", Do("ShopOn", "CarSelectRight", "BuyCar"));
        Assert.Equal(100, Game.Gold);
        Assert.Equal(0, Game.CarBuy[1]);
        Assert.Contains("sound: SoundCoin", Do("AdminGold", "BuyCar"));
        // AdminGold adds 1000, and 1100 less the price leaves 900, so Car02 costs 200.
        Assert.Equal("1\n900\n0\n0\n", Read("settings"));
        Assert.Equal("1\n0\n0\n", Read("Cars"));
        Assert.DoesNotContain("Lock", Screen);
        Assert.DoesNotContain("BuyCar", Screen);
    }

    [Fact]
    public void ShopOffChoosesTheCarShownOnlyWhenBought()
    {
        Launch(null, "1\n0\n0\n");
        Do("ShopOn", "CarSelectRight", "ShopOff");
        // The bought Car02 becomes car index 1; on the second pass, the unbought Car03 is not
        // taken and the choice stays 1.
        Assert.Equal("1\n100\n0\n1\n", Read("settings"));
        Assert.Contains("pictures: Car02 SoundOn\n", Screen);
        Do("ShopOn", "CarSelectRight", "ShopOff");
        Assert.Equal(1, Game.CarId);
        Assert.Contains("pictures: Car02 SoundOn\n", Screen);
    }

    [Fact]
    public void AdminButtonsResetTheRecordAndCarsAndAddGold()
    {
        Launch("1\n10\n42\n2\n", "1\n1\n1\n");
        Do("AdminRecord", "AdminCars", "AdminGold");
        Assert.Equal("1\n1010\n0\n0\n", Read("settings"));
        Assert.Equal("0\n0\n0\n", Read("Cars"));
        Assert.StartsWith("texts: 1010 | RECORD: 0\npictures: Car01 SoundOn\n", Screen);
    }

    [Fact]
    public void ExitEndsTheProgramFromTheMenuAndThePauseMenu()
    {
        Launch();
        // Exit sets Quitting, so Run stops and the next line is never echoed.
        Assert.DoesNotContain("> ShopOn", Do("Exit", "ShopOn"));
        Launch();
        Assert.DoesNotContain("> PauseOff", Do("LoadLevel", "PauseOn", "Exit", "PauseOff"));
    }

    [Fact]
    public void RewardedVideoIsNotLoadedUntilRequested()
    {
        Launch();
        Assert.False(AdMob.Instance.IsRewardedVideoLoaded());
        AdMob.Instance.RequestRewardedVideo();
        Assert.True(AdMob.Instance.IsRewardedVideoLoaded());
    }
}
