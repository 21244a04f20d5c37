/*
 * Shows the gift popup. SetScreen hides the HUD and picks the amount, and ClickOpen plays the
 * opening once SetOpenFalse has cleared open. GetCoins pays out, and ActiveFalse restores the HUD.
 */
using UnityEngine;
using TMPro;

public class GiftScreen : MonoBehaviour
{
	public Animator _anim;
	public TMP_Text amountTxt;
	public GameObject amountGroup;
	int amountToReceive;

	bool open = true;


	public void SetScreen () 
	{
		for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
		{
			InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(false);
		}
		if (God._god.totalCoins >= 500)
			InGameSceneManager._inGameSceneManager.newMomboBt.SetActive(false);

		InGameSceneManager._inGameSceneManager.giftBarGroup.SetActive(false);

		gameObject.SetActive(true);
		_anim.Play("ReceiveGift", 0, 0f);

		// The first two gifts, judged by totalGifts, give 500; later ones give 200, 300 or 400,
		// since the int Random.Range excludes 5.
		if (God._god.totalGifts < 2)
		{
			amountToReceive = 500;
		}
		else
		{
			amountToReceive = Random.Range(2, 5) * 100;
		}

		amountTxt.text = amountToReceive.ToString();
	}

	public void SetOpenFalse()
	{
		open = false;
	}

	public void ActiveFalse()
	{
		for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
		{
			InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(true);
			if (God._god.totalCoins >= 500)
				InGameSceneManager._inGameSceneManager.newMomboBt.SetActive(true);
		}

		gameObject.SetActive(false);
	}

	public void ClickOpen()
	{
		// open starts true, so clicks do nothing until SetOpenFalse runs, and setting it again
		// blocks repeat clicks.
		if (open)
			return;


		open = true;
		_anim.Play("OpeningGift", 0, 0f);

		SoundManager._soundManager.OpenGift();
	}

	public void GetCoins()
	{
		God._god.totalCoins += amountToReceive;
		InGameSceneManager._inGameSceneManager.SetCoinHUD();
	}
}
