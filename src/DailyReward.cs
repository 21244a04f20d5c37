/*
 * Shows the daily reward calendar. SetScreen paints claimed days yellow and, when NewDailyReward
 * for lastDaily exceeds 65000, marks the next day green and offers the claim button. GetReward
 * advances the streak, pays and saves, then shows the payout through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DailyReward : MonoBehaviour
{
    public GameObject claimBt;
    public GameObject timer;
    public Text timerText;
    public Image[] dayBack;
    public Text[] dayText;
    public Color _green;
    public Color _purple;
    public Color _yellow;

    public GameObject rewardGroup;
    public TMP_Text coinText;
    public GameObject buttonGift;
    public GameObject backTomorrow;

    void OnEnable()
    {
        SetScreen();
    }

    void OnDisable()
    {
        if(God._god.NewDailyReward(God._god.lastDaily) > 65000)
            buttonGift.SetActive(true);
        else
            buttonGift.SetActive(false);
    }

    void SetScreen()
    {
        for (int i = 0; i < God._god.rewardDays; i++)
            dayBack[i].color = _yellow;

        for(int i = 0; i < dayText.Length; i++)
        {
            dayText[i].text =  LocalizationManager.Localize("[DAY]") + " " + (i + 1).ToString();
            if(i == 4)
                dayText[i].text += " +";
        }
        
        if (God._god.NewDailyReward(God._god.lastDaily) > 65000)
        {
            claimBt.SetActive(true);
            timer.SetActive(false);
            // GetReward caps rewardDays at 4, so this reaches at most dayBack[4], the fifth day.
            dayBack[God._god.rewardDays].color = _green;

        }
        else
        {
            if(!God._god.gotTime)
                timer.SetActive(true);

            claimBt.SetActive(false);

        }
    }

    public void GetReward()
    {
        God._god.rewardDays++;
        God._god.lastDaily = God._god.currentDateTime;
        // Coins are taken before the cap, so claims go 100, 200, 300, 400, then 500 each from the
        // fifth on, as rewardDays rises from 4 to 5 before being set back.
        int coins = (God._god.rewardDays) * 100;

        if(God._god.rewardDays >= 4)
            God._god.rewardDays = 4;

        SetScreen();


        coinText.text = coins.ToString();
        buttonGift.SetActive(false);
        backTomorrow.SetActive(true);

        God._god.totalCoins += coins;
        // Running the coroutine on InGameSceneManager lets it finish even if this window is
        // disabled, which would stop coroutines hosted here.
        InGameSceneManager._inGameSceneManager.StartCoroutine(GetCoins(coins));
        God._god.Save();
    }

    IEnumerator GetCoins(int amount)
    {
        rewardGroup.SetActive(true);
        yield return new WaitForSeconds(1);
        InGameSceneManager._inGameSceneManager.SetCoinHUD();
        yield return new WaitForSeconds(1);
        rewardGroup.SetActive(false);

    }

}
