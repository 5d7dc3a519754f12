/*
 * The tests drive the garage and race scenes through Host's typed commands, then read which
 * objects are shown, their positions, Text labels and the balances kept in PlayerPrefs. Every test
 * first empties the prefs file and resets timeScale, because both live outside any one scene and
 * would leak between tests. Opening a scene replaces SceneManager.objects, so the helpers always
 * search the latest scene. Waits run 60 frames per second plus one closing frame, so waits of 1.9
 * and 0.1 seconds fall on either side of a two-second delay.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so xunit runs these one at a time: the engine's state is static.
public class GameTests
{
    public GameTests()
    {
        // With no file, GetInt returns 0 for every key, so coins and unlocks start from nothing.
        File.Delete(PlayerPrefs.file);
        // The traffic test leaves timeScale at 0, which would zero deltaTime and freeze movement
        // and Invokes in later tests.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Searches inactive objects too and returns null for an unknown name, so Shown then throws.
    /// </summary>
    static GameObject Find(string name) => SceneManager.objects.Find(o => o.name == name);

    static bool Shown(string name) => Find(name).activeSelf;

    /// <summary>
    /// FindObjectOfType skips inactive objects and returns null when the scene lacks the script,
    /// which the race test relies on before the load.
    /// </summary>
    static VehicleManager Garage() => MonoBehaviour.FindObjectOfType<VehicleManager>();

    static GameManager Game() => MonoBehaviour.FindObjectOfType<GameManager>();

    [Fact]
    public void BrowseStopsAtBothEndsAndLockedCarsOfferBuy()
    {
        Host.Open("Garage");
        Assert.True(Shown("nextbtn"));
        Host.Run("click Rightbtn");
        Assert.False(Shown("Dodge Challenger"));
        Assert.True(Shown("Audi") && Shown("carlock") && Shown("buybtn"));
        Assert.False(Shown("nextbtn"));
        // Six clicks from counter 1 go past the last car, and the counter must stay at 5.
        for (int i = 0; i < 6; i++)
            Host.Run("click Rightbtn");
        Assert.Equal(5, Garage().counter);
        Assert.True(Shown("FZR"));
        for (int i = 0; i < 6; i++)
            Host.Run("click Leftbtn");
        Assert.Equal(0, Garage().counter);
        Assert.True(Shown("Dodge Challenger") && Shown("nextbtn"));
        Assert.False(Shown("FZR") || Shown("carlock"));
    }

    [Fact]
    public void PickButtonSetsItsCarAndHidesTheOthers()
    {
        Host.Open("Garage");
        Host.Run("click Rightbtn");
        Host.Run("click Ferraribtn");
        Assert.Equal(3, Garage().counter);
        Assert.True(Shown("Ferrari") && Shown("stats4"));
        Assert.False(Shown("Dodge Challenger") || Shown("Audi") || Shown("stats2"));
    }

    [Fact]
    public void BuyNeedsCoinsTakesThePriceAndIsStored()
    {
        Host.Open("Garage");
        Host.Run("click Rightbtn");
        Host.Run("click OnBuyBtn");
        Assert.True(Shown("nocash"));
        Assert.False(Shown("confirmbuy"));
        Host.Run("click NOcashOk");
        Assert.False(Shown("nocash"));

        // 150 covers car2price 100, leaving 50 after the purchase.
        PlayerPrefs.SetInt("totalcoins", 150);
        Host.Open("Garage");
        Host.Run("click Rightbtn");
        Host.Run("click OnBuyBtn");
        Assert.True(Shown("confirmbuy"));
        Host.Run("click OnConfirmbuyNo");
        Assert.False(Shown("confirmbuy"));
        Assert.False(Garage().unlockcar2);
        Assert.Equal(150, Garage().totalcoins);

        Host.Run("click OnBuyBtn");
        Host.Run("click OnConfirmbuyYes");
        Assert.True(Shown("unlocked"));
        Assert.False(Shown("confirmbuy"));

        // Reopening rebuilds the garage from the prefs file, so the unlock and the "50 $" label
        // prove the purchase was stored.
        Host.Open("Garage");
        Host.Run("click Rightbtn");
        Assert.True(Shown("nextbtn"));
        Assert.False(Shown("carlock"));
        Assert.Equal("50 $", Find("cointext").GetComponent<Text>().text);
    }

    [Fact]
    public void SoundSwitchesBothWays()
    {
        Host.Open("Garage");
        Host.Run("click SoundOffer");
        Assert.True(Shown("soundon"));
        Assert.False(Shown("sound") || Shown("soundoff"));
        Host.Run("click SoundOner");
        Assert.True(Shown("sound") && Shown("soundoff"));
        Assert.False(Shown("soundon"));
    }

    [Fact]
    public void BackShowsLoadingThenLoadsTheMenuAfterTwoSeconds()
    {
        Host.Open("Garage");
        string loaded = null;
        // Adding to the delegate keeps Host.Build, so the scene is still built while its name is
        // recorded.
        SceneManager.sceneLoaded += name => loaded = name;
        Host.Run("click OnBackbtn");
        Assert.True(Shown("loading"));
        // The click's frame plus 114 + 1 frames is 116 / 60 ≈ 1.93 s; wait 0.1 adds 7 frames,
        // reaching 123 / 60 = 2.05 s.
        Host.Run("wait 1.9");
        Assert.Null(loaded);
        Host.Run("wait 0.1");
        Assert.Equal("MainManu", loaded);
    }

    [Fact]
    public void NextLoadsTheRaceWithThePickedCarAndTheBalance()
    {
        PlayerPrefs.SetInt("totalcoins", 70);
        Host.Open("Garage");
        Host.Run("click Mclarenbtn");
        Host.Run("click OnNextbtn");
        Host.Run("wait 1.9");
        Assert.Null(Game());
        Host.Run("wait 0.1");
        Assert.Equal(70, Game().totalcoins);
        Assert.True(Shown("McLaren"));
        Assert.False(Shown("Dodge Challenger"));
    }

    [Fact]
    public void CarDrivesForwardAndSteers()
    {
        Host.Open("GamePlay");
        var car = Find("Dodge Challenger");
        var driver = car.GetComponent<playerController>();
        var start = car.transform.position;
        Host.Run("wait 1");
        // Wait 1 runs 61 frames after start was read, so at speed 30 the car moves 30 × 61 / 60 =
        // 30.5.
        Assert.Equal(start.z + driver.speed * 61 / 60, car.transform.position.z, 3);
        Host.Run("click Leftturn");
        // One click is followed by one frame, so the car shifts lefter / 60 to the left.
        Assert.Equal(-driver.lefter / 60, car.transform.position.x, 3);
        Host.Run("click Rightturn");
        Assert.Equal((driver.righter - driver.lefter) / 60, car.transform.position.x, 3);
    }

    [Fact]
    public void TrackTriggersMoveThePiecesAndComeBackAfterTwoSeconds()
    {
        Host.Open("GamePlay");
        var tracks = Game().Tracks;
        Host.Run("trigger to14");
        // Track2 sits at z 1800 from Build, so track1 must land at 1800 − 3525 = −1725.
        Assert.Equal(tracks[1].transform.position.z - 3525, tracks[0].transform.position.z);
        Assert.False(Shown("trigger to14"));
        Host.Run("trigger to13");
        Assert.Equal(tracks[0].transform.position.z - 3525, tracks[1].transform.position.z);
        Assert.False(Shown("trigger to13"));
        Host.Run("wait 1.9");
        Assert.False(Shown("trigger to13"));
        Host.Run("wait 0.1");
        Assert.True(Shown("trigger to14") && Shown("trigger to13"));
    }

    [Fact]
    public void BonusAddsTwentyCoinsForTheGarage()
    {
        PlayerPrefs.SetInt("totalcoins", 100);
        Host.Open("GamePlay");
        Host.Run("trigger Bonus");
        // The balance of 100 from prefs plus 20 for the coin.
        Assert.Equal(120, Game().totalcoins);
        Assert.True(Shown("bonus") && Shown("coinsound"));
        Assert.False(Shown("coin1"));
        Host.Run("wait 2");
        Assert.False(Shown("bonus") || Shown("coinsound"));
        Host.Open("Garage");
        Assert.Equal(120, Garage().totalcoins);
    }

    [Fact]
    public void TrafficEndsTheRunAndFreezesTime()
    {
        Host.Open("GamePlay");
        var car = Find("Dodge Challenger");
        Host.Run("trigger Bonus");
        // The bonus comes first so its panel is shown; with timeScale 0 every later frame has
        // deltaTime 0, so neither the car nor pending Invokes move on.
        Host.Run("hit Traffic");
        Assert.True(Shown("failedpanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        var stopped = car.transform.position;
        Host.Run("wait 3");
        Assert.Equal(stopped, car.transform.position);
        Assert.True(Shown("bonus"));
    }
}
