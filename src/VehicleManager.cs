/*
 * Runs a garage screen where counter (0 to 5) picks which of six cars is shown, along with its
 * stats panel, lock icon and buy or next button. Start loads the coin balance and the unlock flags
 * from PlayerPrefs. Update then redraws the whole screen every frame from counter and those flags,
 * so the arrow, shortcut and purchase handlers only change state and leave the display to the next
 * frame. A purchase goes through OnBuyBtn and then OnConfirmbuyYes, which spends the coins and
 * saves the unlock. Leaving the screen shows a loading panel and loads a scene after a short
 * delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleManager : MonoBehaviour
{
    
    public GameObject loading;
    /// <summary>
    /// Index of the car on show. Rightbtn and Leftbtn keep it within 0..5, and the shortcut buttons
    /// set it directly. It indexes Cars and picks the branch Update draws.
    /// </summary>
    public int counter;
    /// <summary>
    /// Expected to hold six cars in display order, because Update indexes it with counter and the
    /// shortcut handlers touch indices 0 to 5 directly.
    /// </summary>
    public GameObject[] Cars;
    public GameObject stats1, stats2, stats3, stats4, stats5, stats6, nextbtn, buybtn, carlock, confirmbuy, nocash, unlocked;
    public int totalcoins;
    public int car2price, car3price, car4price, car5price, car6price;
    public Text cointext, car2pricetext, car3pricetext, car4pricetext, car5pricetext, car6pricetext;
    /// <summary>
    /// Car 0 has no flag and is always treated as owned.
    /// </summary>
    public bool unlockcar2, unlockcar3, unlockcar4, unlockcar5, unlockcar6;

    public GameObject soundon;
    public GameObject soundoff, sound;
    private void Start()
    {
        counter = 0;
        soundoff.SetActive(true);
        // GetInt returns 0 when the key was never saved, so a new player starts with no coins.
        totalcoins = PlayerPrefs.GetInt("totalcoins");
        // Only the presence of each key is checked here. OnConfirmbuyYes writes 1, but any stored
        // value would count as unlocked.
        if (PlayerPrefs.HasKey("audiunlocked"))
        {
            unlockcar2 = true;
        }
        if (PlayerPrefs.HasKey("Mclarenunlocked"))
        {
            unlockcar3 = true;
        }
        if (PlayerPrefs.HasKey("Ferrariunlocked"))
        {
            unlockcar4 = true;
        }
        if (PlayerPrefs.HasKey("Fordunlocked"))
        {
            unlockcar5 = true;
        }
        if (PlayerPrefs.HasKey("FZRunlocked"))
        {
            unlockcar6 = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
       
        // Written every frame, so whichever car is on show when a scene load starts is the index
        // saved under "car".
        PlayerPrefs.SetInt("car", counter);
        cointext.text = totalcoins + " $";

        car2pricetext.text = car2price + " $";
        car3pricetext.text = car3price + " $";
        car4pricetext.text = car4price + " $";
        car5pricetext.text = car5price + " $";
        car6pricetext.text = car6price + " $";

        // For a locked car the next button is swapped for the buy button and the lock icon, so the
        // player cannot continue with it until it is bought. The first car skips this check.
        if (counter == 0)
        {
            
            stats1.SetActive(true);
            stats2.SetActive(false);
            stats3.SetActive(false);
            stats4.SetActive(false);
            stats5.SetActive(false);
            stats6.SetActive(false);

            buybtn.SetActive(false);
            nextbtn.SetActive(true);
            carlock.SetActive(false);

        }
        if (counter == 1)
        {
            stats1.SetActive(false);
            stats2.SetActive(true);
            stats3.SetActive(false);
            stats4.SetActive(false);
            stats5.SetActive(false);
            stats6.SetActive(false);
            
            if (!unlockcar2)
            {
                buybtn.SetActive(true);
                nextbtn.SetActive(false);
                carlock.SetActive(true);
            }
            if (unlockcar2)
            {
                
                buybtn.SetActive(false);
                nextbtn.SetActive(true);
                carlock.SetActive(false);
            }

        }

        if (counter == 2)
        {
            stats1.SetActive(false);
            stats2.SetActive(false);
            stats3.SetActive(true);
            stats4.SetActive(false);
            stats5.SetActive(false);
            stats6.SetActive(false);
            if (!unlockcar3)
            {
                buybtn.SetActive(true);
                nextbtn.SetActive(false);
                carlock.SetActive(true);
            }
            if (unlockcar3)
            {
                buybtn.SetActive(false);
                nextbtn.SetActive(true);
                carlock.SetActive(false);
            }
        }

        if (counter == 3)
        {
            stats1.SetActive(false);
            stats2.SetActive(false);
            stats3.SetActive(false);
            stats4.SetActive(true);
            stats5.SetActive(false);
            stats6.SetActive(false);
            if (!unlockcar4)
            {
                buybtn.SetActive(true);
                nextbtn.SetActive(false);
                carlock.SetActive(true);
            }
            if (unlockcar4)
            {
                buybtn.SetActive(false);
                nextbtn.SetActive(true);
                carlock.SetActive(false);
            }
        }
        if (counter == 4)
        {
            stats1.SetActive(false);
            stats2.SetActive(false);
            stats3.SetActive(false);
            stats4.SetActive(false);
            stats5.SetActive(true);
            stats6.SetActive(false);
            if (!unlockcar5)
            {
                buybtn.SetActive(true);
                nextbtn.SetActive(false);
                carlock.SetActive(true);
            }
            if (unlockcar5)
            {
                buybtn.SetActive(false);
                nextbtn.SetActive(true);
                carlock.SetActive(false);
            }
        }
        if (counter == 5)
        {
            stats1.SetActive(false);
            stats2.SetActive(false);
            stats3.SetActive(false);
            stats4.SetActive(false);
            stats5.SetActive(false);
            stats6.SetActive(true);
            if (!unlockcar6)
            {
                buybtn.SetActive(true);
                nextbtn.SetActive(false);
                carlock.SetActive(true);
            }
            if (unlockcar6)
            {
                buybtn.SetActive(false);
                nextbtn.SetActive(true);
                carlock.SetActive(false);
            }
        }

        // Only turns the current car on. Turning the previous car off is left to the handlers that
        // change counter.
        Cars[counter].SetActive(true);
    }
    public void Rightbtn()
    {
        // Stops at 5, the last index. From 4 it hides Cars[4] and moves to 5; from 5 it does
        // nothing.
        if (counter <= 4)
        {
            Cars[counter].SetActive(false);
            counter = counter + 1;
        }
    }
    public void Leftbtn()
    {
        // Mirrors Rightbtn, stopping at 0 instead.
        if (counter >= 1)
        {
            Cars[counter].SetActive(false);
            counter = counter - 1;
        }
    }

    public void OnBackbtn()
    {
        UnityAdsHelper.ShowAd();
        loading.SetActive(true);
        // Invoke finds the method by its name string, so renaming ToHome means changing this
        // string too. The 2 seconds are scaled time, so the delay stalls while Time.timeScale is
        // 0.
        Invoke("ToHome",2f);
    }

    public void OnNextbtn()
    {
        AdmobScript.instance.showInterstitial();
        loading.SetActive(true);
        // Same delayed pattern, reaching the "GamePlay" scene through ToLevelSelection.
        Invoke("ToLevelSelection",2f);
    }

    public void ToHome()
    {
        UnityAdsHelper.ShowAd();
        SceneManager.LoadScene("MainManu");
    }

    public void ToLevelSelection()
    {
        SceneManager.LoadScene("GamePlay");
    }

    public void OnBuyBtn()
    {
        // Each clause pairs a price with its own index, so only the shown car's price is compared.
        // Example: with 500 coins at counter 2, a car3price of 400 opens the confirm panel, while
        // a car3price of 600 opens the no-cash panel. At counter 0 no clause matches, but the buy
        // button is hidden there.
        if (totalcoins >= car2price && counter == 1 || totalcoins >= car3price && counter == 2 || totalcoins >= car4price && counter == 3 || totalcoins >= car5price && counter == 4 || totalcoins >= car6price && counter == 5)
        {
                confirmbuy.SetActive(true);
        }
        else
        {
            nocash.SetActive(true);
        }
    }

    public void OnConfirmbuyYes()
    {
        // Relies on OnBuyBtn having checked the balance before confirmbuy was opened, since the
        // balance is not tested again here. Each branch spends the price, saves the new balance,
        // sets the flag Update reads, and writes the key Start looks for on the next visit.
        if (counter == 1)
        {
            totalcoins = totalcoins - car2price;
            PlayerPrefs.SetInt("totalcoins", totalcoins);
            unlockcar2 = true;
            confirmbuy.SetActive(false);
            // Zeroed so the price label reads "0 $" for the rest of this visit. The serialized
            // price comes back on the next scene load.
            car2price = 0;
            PlayerPrefs.SetInt("audiunlocked", 1);
        }
        if (counter == 2)
        {
            totalcoins = totalcoins - car3price;
            PlayerPrefs.SetInt("totalcoins", totalcoins);
            unlockcar3 = true;
            confirmbuy.SetActive(false);
            car3price = 0;
            PlayerPrefs.SetInt("Mclarenunlocked", 1);
        }
        if (counter == 3)
        {
            totalcoins = totalcoins - car4price;
            PlayerPrefs.SetInt("totalcoins", totalcoins);
            unlockcar4 = true;
            confirmbuy.SetActive(false);
            car4price = 0;
            PlayerPrefs.SetInt("Ferrariunlocked", 1);
        }
        if (counter == 4)
        {
            totalcoins = totalcoins - car5price;
            PlayerPrefs.SetInt("totalcoins", totalcoins);
            unlockcar5 = true;
            confirmbuy.SetActive(false);
            car5price = 0;
            PlayerPrefs.SetInt("Fordunlocked", 1);
        }
        if (counter == 5)
        {
            totalcoins = totalcoins - car6price;
            PlayerPrefs.SetInt("totalcoins", totalcoins);
            unlockcar6 = true;
            confirmbuy.SetActive(false);
            car6price = 0;
            PlayerPrefs.SetInt("FZRunlocked", 1);
        }
        // Shown after whichever branch ran, and dismissed by UnlockedOk.
        unlocked.SetActive(true);
    }

    public void OnConfirmbuyNo()
    {
        AdmobScript.instance.showInterstitial();
        // Declining closes the panel after calling the interstitial helper.
        confirmbuy.SetActive(false);
    }

    public void NOcashOk()
    {
        nocash.SetActive(false);
    }

    public void UnlockedOk()
    {
        unlocked.SetActive(false);
    }

    /// <summary>
    /// Each shortcut button sets counter to its car's index and hides the other five cars, because
    /// the previously shown car could be any of them. Update turns the chosen car on in the next
    /// frame.
    /// </summary>
    public void DodgeChallengerbtn()
    {
        counter = 0;
        Cars[1].SetActive(false);
        Cars[2].SetActive(false);
        Cars[3].SetActive(false);
        Cars[4].SetActive(false);
        Cars[5].SetActive(false);
    }

    public void Audibtn()
    {
        counter = 1;
        Cars[0].SetActive(false);
        Cars[2].SetActive(false);
        Cars[3].SetActive(false);
        Cars[4].SetActive(false);
        Cars[5].SetActive(false);
    }

    public void Mclarenbtn()
    {
        counter = 2;
        Cars[1].SetActive(false);
        Cars[0].SetActive(false);
        Cars[3].SetActive(false);
        Cars[4].SetActive(false);
        Cars[5].SetActive(false);
    }

    public void Ferraribtn()
    {
        counter = 3;
        Cars[1].SetActive(false);
        Cars[2].SetActive(false);
        Cars[0].SetActive(false);
        Cars[4].SetActive(false);
        Cars[5].SetActive(false);
    }

    public void FordGTbtn()
    {
        counter = 4;
        Cars[1].SetActive(false);
        Cars[2].SetActive(false);
        Cars[0].SetActive(false);
        Cars[3].SetActive(false);
        Cars[5].SetActive(false);
    }

    public void FZRbtn()
    {
        counter = 5;
        Cars[1].SetActive(false);
        Cars[2].SetActive(false);
        Cars[0].SetActive(false);
        Cars[3].SetActive(false);
        Cars[4].SetActive(false);
    }

    /// <summary>
    /// Turning sound on makes soundoff visible and hides soundon, which matches Start, where
    /// soundoff is activated on entry.
    /// </summary>
    public void SoundOner()
    {
        sound.SetActive(true);
        soundoff.SetActive(true);
        soundon.SetActive(false);
    }

    /// <summary>
    /// Reverse of SoundOner: sound and soundoff are hidden and soundon is shown.
    /// </summary>
    public void SoundOffer()
    {
        sound.SetActive(false);
        soundoff.SetActive(false);
        soundon.SetActive(true);
    }

}
