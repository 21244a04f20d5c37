/*
 * Runs one play session of the scene. Start builds the menu and player models, and StartGame or
 * RestartGame begins the run by starting three coroutines that share this object's fields. Spawner
 * places pooled animals, pigs, bombs and secret boxes until lives reaches zero, while SetHit
 * raises score and combo, Combo drains the combo timer, CoinNumber animates the coin label and
 * SetSavedFriends steps the weather. MomboDeath and Continue decide whether a paid revive is
 * offered; when Spawner ends it hands over to CalculateGiftXP, which turns the score into gift
 * progress and fills the end screen, and Logo saves the persistent counters held on God._god
 * before loading scene 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;
using ChartboostSDK;
using Random = UnityEngine.Random;


public class InGameSceneManager : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake, so other components can reach this instance once Awake has run;
	/// it points to the last instance whose Awake ran.
	/// </summary>
	public static InGameSceneManager _inGameSceneManager;

	[Header ("Variables")]
	public int score;
	/// <summary>
	/// Difficulty value that Spawner raises by 0.035 per spawn, up to 7; it widens spawn heights,
	/// adds to every hit's points, lengthens the combo window and prices the revive.
	/// </summary>
	public float gameLevel;
	/// <summary>
	/// Hits needed to advance the weather; SetSavedFriends recomputes it from initialSavesPerLevel,
	/// savesPerLevelIncrement and gameLevel.
	/// </summary>
	public int savesPerLevel;
	public int initialSavesPerLevel;
	public int savesPerLevelIncrement;
	public int baseXp;
	public int xpPerLevel;
	/// <summary>
	/// Index 0 to 2 into each Background's _colors; MomboDeath also counts it as progress when
	/// deciding whether to offer a revive.
	/// </summary>
	public int currentWeather;
	
	public bool doubleScore;
	public bool doubleCoins;
	public bool endGame;
	/// <summary>
	/// Starts at 2, so MomboDeath can offer at most one revive; Spawner's main loop runs while this
	/// is above zero.
	/// </summary>
	private int lives = 2;
	[HideInInspector]
	public float savedFriends;
	/// <summary>
	/// Full length of the current combo window, set in SetHit; Combo divides the remaining time by
	/// it to get the bar fill.
	/// </summary>
	private float comboTimerSize;
	private float comboTimer;
	private int currentCombo;
	private int currentCreature;


	[Header ("Objects Reference")]
	public GameObject newMomboBt;
	public GameObject comboGroup;
	public Transform comboBar;
	public TMP_Text comboNumber;
	public Gold[] goldText;
	public Animator _comboNumberAnim;
	public Animator _scoreAnimator;
	public Animator _fadeAnim;
	public Animator _canhaoAnim;
	public GameObject initialGroup;
	public GameObject character;
	public GameObject scoreGameObj;
	public GameObject clowdGroup;
	public TMP_Text scoreText;
	public TMP_Text coinText;
	public GameObject bestScoreGroup;
	public TMP_Text bestScoreTxt;

	public Transform[] spawnPoints;
	/// <summary>
	/// End-screen objects collected after a run; CalculateGiftXP stops adding the rate and
	/// coins-to-character bars once this holds eight entries.
	/// </summary>
	public List<GameObject> _enabledList = new List<GameObject>();

	public GameObject _momboInicial;
	public SpriteRenderer sky;
	public List<int> possibleAnimals;
	public GameObject [] pointsText;
	private int currentPointText;

	public GameObject doubleCoinsObj;
	public GameObject doubleScoreObj;

	public GameObject dayGroup;
	public Image dayBar;
	public Sprite[] barSprites;
	public Image frontBar;
	public GameObject trofeuGroup;
	public GameObject retryBt; 
	public GameObject mainIcons;
	public GameObject logo;
	public Text giftBottonBarText;
	public Text giftTopBarText;
	public GameObject giftBarGroup;
	public Image giftBar;
	public GameObject receivedGiftFx;
	public GameObject fogos;
	public GameObject freeGiftBar;
	public GameObject objetivoCompl;
	public GameObject coinGroup;
	public GameObject coinsToCharBar;

	//Coninuar
	public GameObject continueGroup;
	[HideInInspector]
	public bool continuar;
	public TMP_Text continuarTimer;
	public Text custoReviverTxt;
	/// <summary>
	/// Price computed in Continue and charged by SetContinuar, so SetContinuar must run after
	/// Continue has set it.
	/// </summary>
	private int coinAmountRevive;

	public Text tutoText;
	bool tutoClick;
	public GameObject tutoGroup; 
	public GameObject charController;
	public GameObject tutoAllGroup;
	public GameObject handTuto;

	public GameObject replayBt;
	public GameObject playBt;
	public GameObject leaderboardBt;
	public GameObject earnCoinsBar;
	public GameObject rewardGroup;

	public GameObject giftTimer;

	public GameObject pauseScreen;

	public GameObject rateUsbar;

	[Header("Backgrounds")]
	public Background[] _backgrounds;
	public int currentBackgound;

	[Header ("Spawn Objects")]

	public GameObject[] pigs;
	private int currentPig;
	public GameObject[] bombs;
	private int currentBomb;
	public GameObject[] secretBoxes;
	private int currentBox;
	public GameObject[] coinFx;
	private int currentCoin;
	public GameObject[] comboModels;
	private int _cmbModel;

	public GameObject[] _mundosInicias;

	public List<GameObject> _animalsList = new List<GameObject>();
	public List<int> _possibleAnimals = new List<int>();
	[HideInInspector]
	public int p;
	[HideInInspector]
	public float cT;

	public GameObject dailyrewardBt;


	[HideInInspector]
	public IEnumerator we;

	void Awake()
	{
		_inGameSceneManager = this;
	}

	public void ShowLeaderboard()
	{
		God._god.ShowLeaderBoard();
	}

	[System.Serializable]
	public class BaseCreatures
	{
		public string name;
		public GameObject[] morning;
		public GameObject[] evening;
		public GameObject[] night;
	}

	[System.Serializable]
	public class Background
	{
		public string name;
		public GameObject backgroundPrefab;
		public _Colors[] _colors = new _Colors[3];
		
		[System.Serializable]
		public struct _Colors
		{
			public Color backgroundColor;
			public Color fogColor;
			public Color lightColor;
		}
	}

	/// <summary>
	/// Sets up the menu from saved data. The selected mombo model is instantiated twice, once under
	/// the menu display point and once under the character's model, and the initial world and sky
	/// color come from that mombo's wolrdType. It also starts building the animal pool and, when
	/// the retry flag is set, skips the menu by running RestartGame.
	/// </summary>
	void Start()
	{
		coinText.text = God._god.totalCoins.ToString();

		bestScoreTxt.text = God._god.bestScore.ToString();
	
		int r = God._god.selectedMombo;
		GameObject _inGameMombo = Instantiate(God._god._mombos[r].model); //Criando momvo iniciaial
		_inGameMombo.transform.SetParent (_momboInicial.transform, false);
		// SetParent with false keeps the prefab's local offset, so the world position is then set
		// to the anchor's to put the model exactly on it.
		_inGameMombo.transform.position = _momboInicial.transform.position;
			var _animInitialMombo = _inGameMombo.GetComponent<Animator>();
			_animInitialMombo.enabled = true;

		_inGameMombo = Instantiate (God._god._mombos[r].model);
		_inGameMombo.transform.SetParent(Character._character._model.transform,false);
		_inGameMombo.transform.position = Character._character._model.transform.position;
			_animInitialMombo = _inGameMombo.GetComponent<Animator>();
            _animInitialMombo.enabled = true;

		var mundoInicial = Instantiate(_mundosInicias[God._god._mombos[r].wolrdType]);
		mundoInicial.transform.SetParent(initialGroup.transform, false);
		
		sky.color = _backgrounds[God._god._mombos[r].wolrdType]._colors[0].backgroundColor;

		StartCoroutine(SetAnimalsList ());

		// Only stored here; the first weather blend starts in SetSavedFriends, and CalculateGiftXP
		// stops whichever blend is held.
		we = ChangeWeather();


		if (God._god.NewDailyReward(God._god.lastDaily) > 65000d)
		{
			dailyrewardBt.SetActive (true);
		}
		if (God._god.retry)
		{
			StartCoroutine (RestartGame ());
		}
		
	}
	/// <summary>
	/// Fills the animal pool used by Spawner. It first lists the indices of unlocked animals in
	/// God._god._animais, then creates 25 inactive instances, each a random pick from that list,
	/// one per frame so the instantiation cost is spread out. Spawner walks these 25 in order and
	/// wraps back to the start.
	/// </summary>
	public IEnumerator SetAnimalsList()
	{
		for (int i = 0; i < God._god._animais.Length; i++)
		{
			if (God._god._animais[i].unlocked)
			{
				_possibleAnimals.Add (i);
				
			}
		}
		int a = 0;
		while (a < 25)
		{
			GameObject _newPigObj = Instantiate(God._god._animais[_possibleAnimals[UnityEngine.Random.Range (0, _possibleAnimals.Count)]].model);
			_newPigObj.SetActive (false);
			_animalsList.Add (_newPigObj);
			yield return null;
			a++;
		}

		// Prepares an interstitial for Logo, which shows one when banner reaches 5; banner > 4
		// here is the same threshold for an int.
		if (God._god.banner > 4)
		{
			Chartboost.cacheInterstitial (CBLocation.HomeScreen);
		}
	}

	/// <summary>
	/// Applies color set r of the current background at once, with no blend; r must be 0, 1 or 2
	/// because _colors has three entries.
	/// </summary>
	public void SetWeather (int r)
	{
		sky.color = _backgrounds[currentBackgound]._colors[r].backgroundColor;
		RenderSettings.ambientLight = _backgrounds[currentBackgound]._colors[r].lightColor;
		RenderSettings.fogColor = _backgrounds[currentBackgound]._colors[r].fogColor;
	}

	/// <summary>
	/// Each frame moves sky, ambient light and fog a fraction of the remaining gap toward the set
	/// for currentWeather, so the change slows as it nears the target; at 60 fps the sky closes
	/// about 0.7 percent of the gap per frame. Only the sky's distance ends the loop, so light and
	/// fog stay wherever their own blend has reached.
	/// </summary>
	public IEnumerator ChangeWeather ()
	{
		// Blends until the sky is within 0.3 of the target color.
		while (Vector4.Distance(sky.color, _backgrounds[currentBackgound]._colors[currentWeather].backgroundColor) > 0.3f)
		{
			sky.color = Color.Lerp(sky.color, _backgrounds[currentBackgound]._colors[currentWeather].backgroundColor, Time.deltaTime * 0.4f);
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, _backgrounds[currentBackgound]._colors[currentWeather].lightColor, Time.deltaTime * 0.5f);
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, _backgrounds[currentBackgound]._colors[currentWeather].fogColor, Time.deltaTime * 0.5f);
			yield return null;
		}
		
	}

	/// <summary>
	/// Same setup as StartGame without the cannon launch and fade, used when the scene loads with
	/// the retry flag set; it clears that flag first so the next load shows the menu again.
	/// </summary>
	public IEnumerator RestartGame ()
	{
		
		initialGroup.SetActive(false);
		bestScoreGroup.SetActive (false);

		God._god.retry = false;

		currentBackgound = God._god._mombos[God._god.selectedMombo].wolrdType;

		// The background goes at y -38, below the play area; the camera tilt and cloud move that
		// follow set the in-run view.
		var backWorld = Instantiate (_backgrounds[currentBackgound].backgroundPrefab);
		backWorld.transform.position = new Vector3 (0, -38, 0);
		SetWeather(currentWeather);

		Camera.main.transform.localRotation = Quaternion.Euler (25, 0, 0);
		mainIcons.SetActive (false);
		logo.SetActive (false);
		character.SetActive(true);
		scoreGameObj.SetActive (true);
		
		clowdGroup.transform.position = new Vector3 (0, -5, 0);
		dayGroup.SetActive (true);
		
		// These three coroutines run side by side for the whole run and communicate only through
		// this object's fields.
		StartCoroutine (Spawner ());
		StartCoroutine (Combo ());
		StartCoroutine (CoinNumber ());
		// Every run begins in weather 0, so that counter and the world counter for the current
		// background rise once per run.
		God._god.weatherTimes[0]++;
		God._god.worlds[God._god._mombos[God._god.selectedMombo].wolrdType]++;

		yield return new WaitForSeconds (0.5f);

		// On the first play the tutorial in Spawner turns the controls on after its countdown, so
		// they are enabled here only for later plays.
		if (God._god.timesPlayed > 0)
		{
			charController.SetActive (true);
		}
	}

	/// <summary>
	/// Menu-to-run transition: plays the launch animation, starts the fade after 0.4 s and swaps
	/// the scene content 0.3 s later behind the fade; the rest mirrors RestartGame.
	/// </summary>
	public IEnumerator StartGame ()
	{
		_canhaoAnim.Play ("Launch");
		mainIcons.SetActive(false);
		logo.SetActive (false);
		yield return new WaitForSeconds (0.4f);
		_fadeAnim.gameObject.SetActive(true);
		_fadeAnim.Play ("InOut");
		yield return new WaitForSeconds (0.3f);
		initialGroup.SetActive(false);
		bestScoreGroup.SetActive (false);

		currentBackgound = God._god._mombos[God._god.selectedMombo].wolrdType;

		var backWorld = Instantiate (_backgrounds[currentBackgound].backgroundPrefab);
		backWorld.transform.position = new Vector3 (0, -38, 0);
		SetWeather(currentWeather);

		Camera.main.transform.localRotation = Quaternion.Euler (25, 0, 0);

		character.SetActive(true);
		scoreGameObj.SetActive (true);
		
		clowdGroup.transform.position = new Vector3 (0, -5, 0);
		dayGroup.SetActive (true);
		
		StartCoroutine (Spawner ());
		StartCoroutine (Combo ());
		StartCoroutine (CoinNumber ());
		God._god.weatherTimes[0]++;
		God._god.worlds[God._god._mombos[God._god.selectedMombo].wolrdType]++;

		yield return new WaitForSeconds (0.5f);

		if (God._god.timesPlayed > 0)
		{
			charController.SetActive (true);
		}
	}
	public void ClickStart ()
	{
		StartCoroutine (StartGame ());
	}

	/// <summary>
	/// Offers a paid revive priced at 5 plus (int)(gameLevel * 8) coins, so 25 at gameLevel 2.5.
	/// With enough coins the panel counts cT down from 6 by 0.1 every 0.1 s and stops once it is 1
	/// or less, about five seconds, showing 5 down to 1; without enough coins cT is zeroed and the
	/// loop is skipped. A revive happens only if SetContinuar ran in time; otherwise lives goes to
	/// 0, which ends Spawner's main loop.
	/// </summary>
	IEnumerator Continue ()
	{
		cT = 6;
		coinAmountRevive = 5 + (int)(gameLevel * 8f);
		custoReviverTxt.text = coinAmountRevive.ToString ();
		if (God._god.totalCoins >= coinAmountRevive)
		{
			continueGroup.SetActive (true);
		}
		else 
		{
			cT = 0;
		}
		while (cT > 1 && !continuar)
		{
			cT = cT - 0.1f;
			continuarTimer.text = ((int)cT).ToString ();
			yield return new WaitForSeconds (0.1f);
		}
		if (continuar)
		{
			Character._character.Revive ();
		}
		else
		{
			lives = 0;
		}
		continueGroup.SetActive (false);
	}
	/// <summary>
	/// Drops a whole second from the countdown, so the panel can close early; the loop exits once
	/// cT is 1 or less.
	/// </summary>
	public void SubtractContinue ()
	{
		cT --;
	}
	/// <summary>
	/// Charges the price set by Continue and redraws the coin label directly, because CoinNumber
	/// only animates increases; Continue picks up the flag on its next 0.1 s check.
	/// </summary>
	public void SetContinuar ()
	{
		God._god.totalCoins -= coinAmountRevive;
		SetCoinHUD ();
		continuar = true;
	}


	/// <summary>
	/// End-of-run sequence started by Spawner once lives reaches 0. It animates the score into the
	/// gift bar, levels the gift up when the score fills it, then records best score, quests and
	/// counters and chooses which optional bars join the end screen before showing the retry,
	/// replay and leaderboard buttons.
	/// </summary>
	IEnumerator CalculateGiftXP ()
	{
		SoundManager._soundManager.PlayMusic (2);
		endGame = true;
		
		God._god.timesPlayed++;
		charController.SetActive (false);
		dayGroup.SetActive (false);
		doubleCoinsObj.SetActive (false);
		doubleScoreObj.SetActive(false);

		giftBarGroup.SetActive (true);
		float currentXp = God._god.currentGiftXp; 
		float currentScore = score;
		// Example: with baseXp 100, xpPerLevel 50 and giftLevel 2, the current gift needs 200
		// points.
		float xpNeeded = baseXp + God._god.giftLevel * xpPerLevel;

		bool lvUp = false;
		giftBar.fillAmount = currentXp / xpNeeded;
		giftBottonBarText.text = currentXp + "/" + xpNeeded;
		giftTopBarText.text = LocalizationManager.Localize ("[CALC]");

		yield return new WaitForSeconds (0.6f);
		StopCoroutine (we);

		SetWeather(0);

		float _temp = 0;

		float factor;

		// Bar speed per 0.01 s tick: a score of 350 adds 5 per tick and 80 adds 1.6, while a score
		// that would give less than 1, such as 30, adds 1; a score above 100 therefore fills in
		// about 70 ticks whatever its size.
		if (currentScore > 100)
		{
			factor = currentScore/70f;
		}
		else
		{
			factor = currentScore/50f;
		}
		if (factor < 1)
		{
			factor = 1;
		}
		_enabledList.Add (scoreText.gameObject);


		// Strict comparison: a score that exactly reaches xpNeeded takes the level-up branch.
		if (xpNeeded > currentXp + currentScore)
		{
			_temp = currentXp;
			while (_temp < currentScore + currentXp)
			{
				
				giftBar.fillAmount = _temp/xpNeeded;
				_temp += factor;
				yield return new WaitForSeconds (0.01f);
				giftBottonBarText.text = (int)_temp + "/" + xpNeeded;
				_scoreAnimator.Play ("ComboNumber");
			}
			// Exact values are written after the loop because the stepped _temp can overshoot the
			// true sum.
			giftBottonBarText.text = (currentScore + currentXp) + "/" + xpNeeded;
			giftBar.fillAmount = (currentXp + currentScore)/xpNeeded;
			
			God._god.currentGiftXp = (int)(currentXp + currentScore);
			
			currentScore = 0;
		}
		else
		{
			// currentScore now holds what is left after filling this gift: with 150 of 200 stored
			// and a score of 120, 70 remains.
			currentScore -= xpNeeded - currentXp;
			
			_temp = currentXp;
			while (_temp < xpNeeded)
			{
				
				giftBar.fillAmount = _temp/xpNeeded;
				_temp += factor;
				yield return new WaitForSeconds (0.01f);
				giftBottonBarText.text = (int)_temp + "/" + xpNeeded;
				_scoreAnimator.Play ("ComboNumber");
			}
			fogos.SetActive (false);
			giftBottonBarText.text = xpNeeded + "/" + xpNeeded;
			currentXp = 0;
			God._god.totalGifts++;

			giftBar.fillAmount = 1;
			
			lvUp = true;

			giftTopBarText.text = LocalizationManager.Localize ("[LUCK]");
			
			int best;
			if (score > God._god.bestScore)
				best = score;
			else
				best = God._god.bestScore;
			
			// Next gift level: if the best score is under half the current requirement the level
			// rises by one; otherwise it becomes three times best divided by xpPerLevel with
			// integer division, so a best of 400 with xpPerLevel 50 gives level 24 and, in the
			// example above, a requirement of 100 + 24 * 50 = 1300.
			if (best < xpNeeded/2)
				God._god.giftLevel++;
			else
				God._god.giftLevel = (best/xpPerLevel) * 3;
			
			xpNeeded = baseXp + God._god.giftLevel * xpPerLevel;

			// The carried leftover is capped one below the new requirement, so a single run never
			// completes two gifts.
			if (currentScore >= xpNeeded)
				God._god.currentGiftXp = (int)xpNeeded - 1;
			else
				God._god.currentGiftXp = (int)currentScore;

			int coinsBeforeGift = God._god.totalCoins;
			fogos.SetActive (true);
			SoundManager._soundManager.LevelUp();
			yield return new WaitForSeconds (1);

			receivedGiftFx.GetComponent<GiftScreen>().SetScreen();

			// Waits until the coin total differs from its value before the gift screen, so the end
			// screen goes on only after coins are added elsewhere.
			while (coinsBeforeGift == God._god.totalCoins)
				yield return null;
			yield return new WaitForSeconds (1.3f);
			
		}
		// Without a level-up the bar stays on screen and shows how many points remain until the
		// next gift.
		if (!lvUp)
		{
			_enabledList.Add (giftBarGroup);
		yield return new WaitForSeconds (0.3f);
		giftTopBarText.text = LocalizationManager.Localize ("[GIFT_BAR_TOP_1]") 
		+ " " + (xpNeeded - God._god.currentGiftXp) + " " + LocalizationManager.Localize ("[POINTS]");
		}

		else yield return new WaitForSeconds (1);

		_enabledList.Add (retryBt);
		_enabledList.Add (replayBt);
		_enabledList.Add (leaderboardBt);
		fogos.SetActive (false);

		// A score equal to the stored best also counts, so the trophy shows on a tie.
		if (score >= God._god.bestScore)
		{
			God._god.bestScore = score;
			trofeuGroup.SetActive (true);
			_enabledList.Add (trofeuGroup);
			fogos.SetActive (true);
			SoundManager._soundManager.PlayBestScore ();

			yield return new WaitForSeconds (0.4f);

		}

		God._god.CheckAllQuests();

		
		// FreeGift resets lastGift, so this bar stays hidden until NewPresent on that time passes
		// the threshold again.
		if (God._god.NewPresent(God._god.lastGift) > 21600d)
		{
			freeGiftBar.SetActive(true);
			_enabledList.Add (freeGiftBar);
		}
		if (God._god._completedQuest.Count > 0 && God._god.timesPlayed > 1)
		{
			_enabledList.Add (objetivoCompl);
			objetivoCompl.SetActive (true);
		}
		if (God._god.totalCoins >= 500)
		{
			newMomboBt.SetActive (true);
		}

			// videoCounter drops once per finished run and RewardVideo sets it to 5, so after a
			// reward the earn-coins bar stays away for five runs; banner counts runs toward the
			// interstitial shown by Logo.
			God._god.videoCounter--;
		God._god.banner++;
		if (God._god.videoCounter <= 0 && God._god.timesPlayed > 1 && God._god.gotTime)
		{
			God._god.videoCounter = 0;
			earnCoinsBar.SetActive (true);
			_enabledList.Add (earnCoinsBar);
		}
		// The rate and coins-to-character bars join only while fewer than eight end-screen entries
		// exist; the rate bar also needs a level-up or best score, and the coins bar needs fewer
		// than 500 coins.
		if (_enabledList.Count < 8 && God._god.timesPlayed > 8)
		{
			if (lvUp || score >= God._god.bestScore)
			{
				rateUsbar.SetActive (true);
				_enabledList.Add (rateUsbar);
			}
		}
		if (God._god.totalCoins < 500 && _enabledList.Count < 8 && God._god.timesPlayed > 1)
		{
			coinsToCharBar.SetActive (true);
			_enabledList.Add (coinsToCharBar);
		}
		

		yield return new WaitForSeconds (0.2f);

		// The score is submitted only after all the checks above, just before the buttons appear.
		God._god.SendScore (score);
		retryBt.SetActive(true);
		replayBt.SetActive (true);
		leaderboardBt.SetActive (true);

	}
	/// <summary>
	/// Hides the rate bar and removes it from the end-screen list so the count stays accurate, then
	/// opens the market URL.
	/// </summary>
	public void RateUs ()
	{
		rateUsbar.SetActive (false);
		_enabledList.Remove (rateUsbar);
		Application.OpenURL ("market://details?id=com.obrelix.mombocombo3D");
	}
	/// <summary>
	/// Writes empty strings to four saved-data keys; this method changes only PlayerPrefs, not the
	/// values held on God._god.
	/// </summary>
	public void ResetLoad ()
	{
		PlayerPrefs.SetString ("SavedGame", string.Empty);
		PlayerPrefs.SetString ("LastGift", string.Empty);
		PlayerPrefs.SetString ("Animais", string.Empty);
		PlayerPrefs.SetString ("LastDaily", string.Empty);
	}
	/// <summary>
	/// Removes the earn-coins bar, counts the video, restarts the five-run wait and runs the reward
	/// sequence.
	/// </summary>
	public void RewardVideo ()
	{
		earnCoinsBar.SetActive (false);
		_enabledList.Remove (earnCoinsBar);
		God._god.videosPlayed ++;
		God._god.videoCounter = 5;
		StartCoroutine (Reward ());
	}
	/// <summary>
	/// Shows the reward panel in place of the gift bar, best score group and trophy, and adds 100
	/// coins after 1 s for CoinNumber to animate. After another second it restores only those of
	/// the three that were visible before.
	/// </summary>
	public IEnumerator Reward ()
	{
		bool giftBarShown = false;
		bool bestScoreShown = false;
		bool trofeuShown = false;
		if (giftBarGroup.activeSelf)
		{
			giftBarShown = true;
		}
		if (bestScoreGroup.activeSelf)
		{
			bestScoreShown = true;
		}
		if (trofeuGroup.activeSelf)
		{
			trofeuShown = true;
		}
		giftBarGroup.SetActive (false);
		bestScoreGroup.SetActive (false);
		trofeuGroup.SetActive (false);
		rewardGroup.SetActive (true);
		yield return new WaitForSeconds (1f);
		God._god.totalCoins += 100;
		yield return new WaitForSeconds (1f);
		// The 500-coin threshold matches the one CalculateGiftXP uses for the new-mombo button.
		if (God._god.totalCoins >= 500)
		{
			newMomboBt.SetActive (true);
		}
		rewardGroup.SetActive (false);
		if (giftBarShown)
		{
			giftBarGroup.SetActive (true);
		}
		if (bestScoreShown)
		{
			bestScoreGroup.SetActive (true);
		}
		if (trofeuShown)
		{
			trofeuGroup.SetActive (true);
		}

	}
	/// <summary>
	/// Stamps the current time as the last gift, which CalculateGiftXP compares on later runs,
	/// opens the gift screen and lists the gift timer for the end screen.
	/// </summary>
	public void FreeGift ()
	{
		freeGiftBar.SetActive (false);
		_enabledList.Remove (freeGiftBar);
		God._god.lastGift = DateTime.Now;
		receivedGiftFx.GetComponent<GiftScreen> ().SetScreen ();
		_enabledList.Add (giftTimer);
	}
	/// <summary>
	/// A timeScale of 0 halts every WaitForSeconds in this class, so Spawner, Combo, CoinNumber and
	/// Continue stop until UnPause restores 1.
	/// </summary>
	public void PauseGame ()
	{
		pauseScreen.SetActive (true);
		Time.timeScale = 0;
	}
	public void UnPause ()
	{
		Time.timeScale = 1;
		pauseScreen.SetActive (false);
	}

	/// <summary>
	/// Each call removes a life. The first leaves lives at 1 and offers a revive only if the
	/// weather has advanced or the score is over 300, otherwise it sets lives to 0; the second call
	/// reaches 0 directly. Spawner ends the run when it sees 0.
	/// </summary>
	public void MomboDeath ()
	{
		lives--;
		if (lives > 0)
		{
			if (currentWeather > 0 || score > 300)
			{
				StartCoroutine (Continue ());
			}
			else
				lives = 0;
		}
	}
	/// <summary>
	/// Releases the tutorial's current wait in Spawner; Spawner clears the flag before each wait,
	/// so earlier clicks do not count.
	/// </summary>
	public void TutoClick ()
	{
		tutoClick = true;
	}

	/// <summary>
	/// Runs the whole round: a tutorial on the very first play, four warm-up animals, then a loop
	/// that places one object per step until lives reaches 0, and finally CalculateGiftXP. Objects
	/// come from fixed pools reused in order with wraparound, and each goes to the left or right
	/// spawn point with direction 1 or -1.
	/// </summary>
	public IEnumerator Spawner ()
	{
		SoundManager._soundManager.PlayMusic (1);
		// Integer Random.Range excludes the upper bound, so the first bomb is due at step 15 to 19
		// and the first secret box at step 6 to 8.
		int boomChance = Random.Range (15, 20);
		p = 0;
		int pwChance = Random.Range(6, 9);
		int spawnerNumber = 0;
		// Warm-up heights use these bounds; the main loop recomputes them each step with 0.6 and
		// 0.8.
		float minY = -(gameLevel * 0.8f);
		float maxY = gameLevel * 0.7f;
		int r;

		// tuto
		if (God._god.timesPlayed == 0)
		{
			Character._character.lastPowerup = 0;
			tutoAllGroup.SetActive (true);
			tutoText.text = LocalizationManager.Localize ("[TUTO_0]");
			_animalsList [currentCreature].GetComponent <BaseEnemy> ().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints [0].position.y - 1, spawnPoints [0].position.z), 1);
			currentCreature++;
			yield return new WaitForSeconds (1.0f);
			_animalsList [currentCreature].GetComponent <BaseEnemy> ().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y - 1, spawnPoints [1].position.z), -1);
			currentCreature++;
			yield return new WaitForSeconds (0.5f);

			handTuto.SetActive (true);
			tutoText.text = LocalizationManager.Localize ("[TUTO_1]");
			Time.timeScale = 0;
			tutoGroup.SetActive (true);
			// While timeScale is 0, WaitForSeconds would never finish, so tutorial pauses count
			// unscaled time frame by frame; the 0.2 s delay also discards a click made before the
			// prompt appears.
			float t = Time.unscaledTime + 0.2f;

			while (t > Time.unscaledTime)
			{
				yield return null;
			}
			tutoClick = false;
			while (!tutoClick)
			{
				yield return null;
			}
			Time.timeScale = 1;
			tutoGroup.SetActive (false);
			Character._character.Dash ();
			handTuto.SetActive (false);
			yield return new WaitForSeconds (0.5f);

			pigs [currentPig].GetComponent<BaseEnemy> ().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints [0].position.y - 1, spawnPoints [0].position.z), 1);
			currentPig++;
			yield return new WaitForSeconds (0.3f);
			bombs [currentBomb].GetComponent <Bomb> ().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y, spawnPoints [1].position.z), -1);
			currentBomb++;
			yield return new WaitForSeconds (0.35f);
			tutoText.text = LocalizationManager.Localize ("[TUTO_2]");
			Time.timeScale = 0;
			tutoGroup.SetActive (true);
			handTuto.SetActive (true);
			tutoClick = false;
			while (!tutoClick)
			{
				yield return null;
			}
			tutoGroup.SetActive (false);
			Time.timeScale = 1;
			handTuto.SetActive (false);
			Character._character.Dash ();
			
			yield return new WaitForSeconds (0.6f);
			secretBoxes [currentBox].GetComponent<SecretBox> ().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y, spawnPoints [1].position.z), -1);
			currentBox++;
			yield return new WaitForSeconds (0.3f);
			tutoText.text = LocalizationManager.Localize ("[TUTO_3]");
			Time.timeScale = 0;
			tutoGroup.SetActive (true);
			handTuto.SetActive (true);

			tutoClick = false;
			while (!tutoClick)
			{
				yield return null;
			}
			Time.timeScale = 1;
			tutoGroup.SetActive (false);
			Character._character.Dash ();
			handTuto.SetActive (false);

			yield return new WaitForSeconds (0.3f);
			tutoText.text = LocalizationManager.Localize ("[TUTO_4]");
			tutoGroup.SetActive (true);
			// These three spawns run in slow motion; their WaitForSeconds use scaled time, so each
			// 0.35 s wait lasts about 1.17 s of real time.
			Time.timeScale = 0.3f;
			for (int i = 0; i < 3; i++)
			{
				r = Random.Range (0,2);
				if (r == 0)
				{
					_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints [0].position.y, spawnPoints [0].position.z), 1);
				}
				else
				{
					_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y, spawnPoints [1].position.z), -1);
				}
				currentCreature++;
				yield return new WaitForSeconds (0.35f);
			}
			tutoText.text = LocalizationManager.Localize ("[TUTO_5]");
			Time.timeScale = 0;
			tutoGroup.SetActive (true);
			handTuto.SetActive (true);
			
			tutoClick = false;
			while (!tutoClick)
			{
				yield return null;
			}
			
			_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y - 1, spawnPoints [1].position.z), -1);
			handTuto.SetActive (false);
			currentCreature++;
			Time.timeScale = 1;
			tutoGroup.SetActive (false);
			Character._character.Dash ();
			
			yield return new WaitForSeconds (0.3f);
			_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints [1].position.y - 1, spawnPoints [1].position.z), -1);
			currentCreature++;
			yield return new WaitForSeconds (0.3f);
			tutoText.text = LocalizationManager.Localize ("[TUTO_6]");
			Time.timeScale = 0;
			tutoGroup.SetActive (true);
			t = Time.unscaledTime + 2.5f;
			
			while (t > Time.unscaledTime)
			{
				yield return null;
			}
			// Countdown from 3 in 0.6 s unscaled steps with the font doubled; the controls come
			// back only after it.
			tutoText.text = "3";
			tutoText.fontSize = tutoText.fontSize * 2;

			t = Time.unscaledTime + 0.6f;
			while (t > Time.unscaledTime)
			{
				yield return null;
			}
			tutoText.text = "2";
			
			t = Time.unscaledTime + 0.6f;
			while (t > Time.unscaledTime)
			{
				yield return null;
			}
			tutoText.text = "1";

			t = Time.unscaledTime + 0.6f;
			while (t > Time.unscaledTime)
			{
				yield return null;
			}
			Time.timeScale = 1;
			charController.SetActive (true);
			tutoAllGroup.SetActive (false);
		}

		
		// Warm-up: four animals on random sides and heights, 0.3 to 0.45 s apart.
		for (int i = 0; i < 4; i++)
		{
			r = Random.Range (0,2);
			if (r == 0)
			{
				_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints[0].position.y + Random.Range (minY, maxY), spawnPoints[0].position.z), 1);
			}
			else
			{
				_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints[1].position.y + Random.Range (minY, maxY), spawnPoints[1].position.z), -1);
			}
			currentCreature++;
			yield return new WaitForSeconds (Random.Range (0.3f, 0.45f));
		}

		while (lives > 0)
		{
            // While the character is down, spawning and difficulty growth pause frame by frame,
            // which also covers the revive countdown.
            if(Character._character.alive == false)
            {
                yield return null;
            }
            else
            {
				r = Random.Range (0,2);
				minY = -gameLevel * 0.6f;
				maxY = gameLevel * 0.8f;
				// Priority each step: a pig when its step is due, else a secret box when due and
				// no super power is active, else a bomb when due, else an animal. Each branch
				// schedules its own next step from spawnerNumber, so a due type that loses
				// priority spawns on a later step.
				if (spawnerNumber >= p)
				{
					if (r == 0)
					{
						pigs[currentPig].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints[0].position.y + Random.Range (minY, maxY), spawnPoints[0].position.z), 1);
					}
					else
					{
						pigs[currentPig].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints[1].position.y + Random.Range (minY, maxY), spawnPoints[1].position.z), -1);
					}
					currentPig++;
					if (currentPig >= pigs.Length)
						currentPig = 0;

					// Double coins brings pigs every 5 or 6 steps instead of every 12 to 15.
					if (doubleCoins)
					{
						p = spawnerNumber + Random.Range (5,7);
					}
					else
					{
						p = spawnerNumber + Random.Range (12, 16);
					}
					
					
				
				}
				else if (spawnerNumber >= pwChance && !Character._character.superPower)
				{
					if (r == 0)
					{
						secretBoxes[currentBox].GetComponent<SecretBox>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints[0].position.y + Random.Range (minY, maxY), spawnPoints[0].position.z), 1);
					}
					else
					{
						secretBoxes[currentBox].GetComponent<SecretBox>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints[1].position.y + Random.Range (minY, maxY), spawnPoints[1].position.z), -1);
					}
					currentBox++;
					if (currentBox >= secretBoxes.Length)
						currentBox = 0;
					
					pwChance = spawnerNumber + Random.Range (14, 18);
				}
				else if (spawnerNumber >= boomChance)
				{
					if (r == 0)
					{
						bombs[currentBomb].GetComponent<Bomb>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints[0].position.y + Random.Range (minY, maxY), spawnPoints[0].position.z), 1);
					}
					else
					{
						bombs[currentBomb].GetComponent<Bomb>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints[1].position.y + Random.Range (minY, maxY), spawnPoints[1].position.z), -1);
					}
					currentBomb++;
					if (currentBomb >= bombs.Length)
						currentBomb = 0;
					
					// During super power the next bomb is pushed 30 steps away instead of 16 to
					// 19.
					if (!Character._character.superPower)
					{
						boomChance = spawnerNumber + Random.Range (16, 20);
					}
					else
					{
						boomChance = spawnerNumber + 30;
					}
					
				}
				else
				{
					
					if (r == 0)
					{
						_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [0].position.x, spawnPoints[0].position.y + Random.Range (minY, maxY), spawnPoints[0].position.z), 1);
					}
					else
					{
						_animalsList[currentCreature].GetComponent<BaseEnemy>().SetPosition (new Vector3 (spawnPoints [1].position.x, spawnPoints[1].position.y + Random.Range (minY, maxY), spawnPoints[1].position.z), -1);
					}
					currentCreature++;
					if (currentCreature >= _animalsList.Count)
					{
						currentCreature = 0;
					}
					
				}
				spawnerNumber++;
				// Super power shortens the gap between spawns to 0.14 to 0.18 s from 0.3 to 0.55
				// s.
				if (!Character._character.superPower)
				{
					yield return new WaitForSeconds (Random.Range (0.3f, 0.55f));
				}
				else
				{
					yield return new WaitForSeconds (Random.Range (0.14f, 0.18f));
				}
				
				// From a gameLevel of 1, about 172 spawns reach the cap of 7; at 7 spawn heights
				// range from -4.2 to 5.6 around the spawn point.
				gameLevel += 0.035f;
				
				if (gameLevel > 7)
				{
					gameLevel = 7;
				}
            }
			
		}
		yield return new WaitForSeconds (0.2f);
		StartCoroutine (CalculateGiftXP ());
	}

	/// <summary>
	/// Saves progress, shows the loading logo and hides the end-screen buttons; once banner reaches
	/// 5 it shows an interstitial and resets the count, then loads scene index 1 after 1 s.
	/// </summary>
	public IEnumerator Logo ()
	{
		God._god.Save ();
		logo.SetActive (true);
		logo.GetComponent<Animator>().Play ("LoadingLogo");
		retryBt.SetActive (false);
		replayBt.SetActive (false);
		leaderboardBt.SetActive (false);
		freeGiftBar.SetActive (false);

		if (God._god.banner >= 5)
		{
			Debug.Log ("Banner");
			God._god.banner = 0;
			Chartboost.showInterstitial (CBLocation.HomeScreen);
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene (1);
	}

	public void ResetGame ()
	{
		StartCoroutine (Logo ());
	}

	/// <summary>
	/// Identical to ResetGame: reloads through Logo without setting the retry flag.
	/// </summary>
	public void Retry ()
	{
		StartCoroutine (Logo ());
	}
	/// <summary>
	/// The flag is set right after the coroutine starts, well before the scene load 1 s later;
	/// Start reads this flag to choose RestartGame.
	/// </summary>
	public void RestartTrue ()
	{		
		StartCoroutine (Logo ());
		God._god.retry = true;
	}

	/// <summary>
	/// Restarts the pop animation from its first frame on every update so rapid hits replay it.
	/// </summary>
	public void SetScore ()
	{
		scoreText.text = score.ToString ();
		_scoreAnimator.Play ("ComboNumber", 0 , 0f);
	}

	/// <summary>
	/// Replays a pooled coin effect at v by toggling it off and on, then adds 5 coins, or 10 with
	/// double coins. The gold label is picked with the already advanced index, so goldText needs at
	/// least as many entries as coinFx.
	/// </summary>
	public void SetCoinFx (Vector3 v)
	{
		coinFx[currentCoin].SetActive (false);
		coinFx[currentCoin].transform.position = v;
		coinFx[currentCoin].SetActive (true);
		currentCoin++;
		if (currentCoin >= coinFx.Length)
			currentCoin = 0;

		if (!doubleCoins)
		{
			
			God._god.totalCoins += 5;
			goldText[currentCoin].SetGold (5);
		}
		else
		{
			God._god.totalCoins += 10;
				goldText[currentCoin].SetGold (10);
		}

	}
	/// <summary>
	/// Counts the coin label up to the stored total in steps of a fifth of the gap, 0.05 s apart:
	/// from 100 to 125 it shows 105, 110, 115, 120 and 125. The total is reread each step, so coins
	/// added mid-count extend it, and the internal counter is then set to the exact total.
	/// Decreases are not animated; SetCoinHUD redraws those.
	/// </summary>
	public IEnumerator CoinNumber ()
	{
		int _coins = God._god.totalCoins;
		
		while (true)
		{
			while (_coins == God._god.totalCoins)
			{
				yield return new WaitForSeconds (0.1f);
			}
			int factor = (God._god.totalCoins - _coins) / 5;
			while (_coins < God._god.totalCoins)
			{
				_coins += factor;
				coinText.text = _coins.ToString ();
				yield return new WaitForSeconds (0.05f);
			}
			_coins = God._god.totalCoins;
			
		}
		
	}
	public void SetCoinHUD ()
	{	
		coinText.text = God._god.totalCoins.ToString ();
	}

	/// <summary>
	/// Registers one hit. The combo window grows with gameLevel and shrinks as the combo grows,
	/// using the count before this hit: at gameLevel 5 and a combo of 30 it is 1 + 0.2 - 0.5 = 0.7,
	/// and never under 0.25. Points are the combo tier, doubled with doubleScore, plus the whole
	/// part of gameLevel: combo 7 at gameLevel 3.4 gives tier 2 and 2 + 3 = 5 points.
	/// </summary>
	public void SetHit ()
	{
		
		comboTimerSize = 1 + gameLevel / 25 - (currentCombo / 60f);
		
		if (comboTimerSize < 0.25f)
		{
			comboTimerSize = 0.25f;
		}
		comboTimer = comboTimerSize;
        
		currentCombo++;
		// The tier rises every five hits: combos 1 to 4 give 1 and 5 to 9 give 2; _cmbModel holds
		// the tier minus 1 as the index of the shown combo model.
		int cmbModel = 1 + currentCombo / 5;
		
		if (currentCombo == 1)
		{
			comboModels[0].SetActive(true);
		}
		else if (_cmbModel != cmbModel - 1)
		{
			// The shown model advances only while a model exists for the new tier; past the last
			// one the final model stays up.
			if (cmbModel - 1 < comboModels.Length)
			{
				_cmbModel = cmbModel - 1;
				comboModels[_cmbModel-1].SetActive(false);
				comboModels[_cmbModel].SetActive(true);
				comboGroup.GetComponent<Animator>().Play("CombosEnter");
			}

			
		}
		int _punctuation;
		if (doubleScore)
		{
			_punctuation = cmbModel * 2 + (int)gameLevel;
		}
		else
			_punctuation = cmbModel * 1 + (int)gameLevel;

		
		score = score + _punctuation;
		
		comboNumber.text = "X" + currentCombo;
		
		// The floating point labels come from a pool reused in order.
		pointsText[currentPointText].GetComponent<TMP_Text>().text = "+" + _punctuation;
		pointsText[currentPointText].SetActive (true);
		currentPointText++;
		if (currentPointText >= pointsText.Length)
		{
			currentPointText = 0;
		}
		// The combo counter appears only from the second hit on.
		if (currentCombo > 1)
		{
			comboGroup.SetActive(true);
			_comboNumberAnim.Play("ComboNumber", 0, 0f);
		}
		savedFriends++;
		SetSavedFriends();
		SetScore ();
	}

	public void SetMiniComboHit ()
	{
		score += 3;
		SetScore ();
	}
	
	/// <summary>
	/// Advances the weather once savesPerLevel hits are counted: weather steps 0, 1, 2 and back to
	/// 0, counting a day on the wrap, the bar sprite changes, a new blend starts unless super power
	/// is active, and the requirement is recomputed. With initial 10, increment 2 and gameLevel 3.7
	/// the next requirement is 10 + 3 * 2 = 16.
	/// </summary>
	public void SetSavedFriends ()
	{
		if (savedFriends >= savesPerLevel)
		{
			savedFriends = 0;
			currentWeather++;
			if (currentWeather >= 3)
			{
				God._god.turnedDays++;
				currentWeather = 0;
			}
			God._god.weatherTimes[currentWeather] ++;
			frontBar.sprite = barSprites[currentWeather];
			if (!Character._character.superPower)
			{
				// Stopping the held blend first keeps two blends from pulling the colors at once.
				StopCoroutine (we);
				we = ChangeWeather ();
				StartCoroutine (we);
			}
			savesPerLevel = initialSavesPerLevel + (int)gameLevel * savesPerLevelIncrement;
			
		}
		
		// savedFriends is a float, so this division keeps the fraction the bar needs.
		dayBar.fillAmount = savedFriends / savesPerLevel;
	}

	/// <summary>
	/// Idles while comboTimer is 0, then drains it by 0.03 every 0.03 s, so a window of 0.7 lasts
	/// about 0.7 s; super power freezes the drain. A new hit refills the timer mid-drain. When it
	/// runs out the best combo is recorded and the combo, its model and its group are reset.
	/// </summary>
	public IEnumerator Combo ()
	{

		Image i = comboBar.GetComponent<Image> ();
		while (true)
		{
			while (comboTimer == 0f )
			{
				yield return null;
			}
			
			while (comboTimer > 0f)
			{
                if(Character._character.superPower == false)
                {
				    comboTimer -= 0.03f;
                }
				i.fillAmount = comboTimer / comboTimerSize;
				yield return new WaitForSeconds (0.03f);
			}

			if (currentCombo >= God._god.bestCombo)
				God._god.bestCombo = currentCombo;

			// Reset to exactly 0 because the drain can leave it slightly negative, and the idle
			// loop waits only on 0.
			comboTimer = 0f;
			currentCombo = 0;
			comboModels[_cmbModel].SetActive(false);
			_cmbModel = 0;
			comboGroup.SetActive (false);

		}
	}
}
