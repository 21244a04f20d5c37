/*
 * Holds the game's persistent player state in one object that survives scene loads, reached
 * through the static _god field. Awake loads progress from PlayerPrefs as pipe-separated strings
 * and picks a starting language on first run. Save writes the same layout back. Start signs in to
 * Google Play Games and begins polling a PHP endpoint for server time, which NewDailyReward
 * measures against. CheckAllQuests turns counters and records into animal unlocks and records each
 * newly met quest index in _completedQuest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class God : MonoBehaviour {
    
    /// <summary>
    /// Set by the first instance to run Awake; any later instance destroys its own GameObject, so
    /// this points at the single surviving object.
    /// </summary>
    public static God _god;
    public int currentLanguage;
    public int totalCoins;
    public bool soundEnable = true;
    public string leaderboardId = "CgkI-aLiuI8KEAIQAA";
    /// <summary>
    /// Base URL that GetServerTime extends with the getservertime action query.
    /// </summary>
    public string phpController = "http://timeserver.example/phpcontroller.php";

    public int bestScore;
    /// <summary>
    /// Checked by CheckAllQuests: a positive value at index 0 to 6 unlocks animal 3 to 9.
    /// </summary>
    public int[] worlds = new int[7];
	/// <summary>
	/// Only indices 1 and 2 are read by CheckAllQuests, unlocking animals 10 and 11.
	/// </summary>
	[HideInInspector] public int[] weatherTimes = new int[3];

    public int giftLevel;
    public int currentGiftXp;

    /// <summary>
    /// Because this is a struct stored in an array, code changes an unlock by indexing the array
    /// directly, as in _mombos[i].unlocked = true.
    /// </summary>
    [System.Serializable]
    public struct Mombos
    {
        public string name;
        public GameObject model;
        public Color powerColor;
        public int wolrdType;
        public bool unlocked;
    }

    [System.Serializable]
    public class Animal
    {
        public string name;
        public GameObject model;
        public bool unlocked;
    }

    public bool retry;
    public int selectedMombo;

    public int videoCounter;
	/// <summary>
	/// Save stores unlock flags only from index 1 upward, and Load writes them back from index 1
	/// upward.
	/// </summary>
	public Mombos[] _mombos;
    /// <summary>
    /// Needs at least 23 entries, since CheckAllQuests reads indices up to 22.
    /// </summary>
    public Animal[] _animais;
    public int banner;

	public int timesPlayed;
	public int rewardDays;

	[HideInInspector] public int bombsExploded;
	[HideInInspector] public int videosPlayed;
	[HideInInspector] public int turnedDays;
	[HideInInspector] public int totalGifts;
	[HideInInspector] public int duks;
	[HideInInspector] public int bestCombo;
  	
	/// <summary>
	/// Receives the index of each animal that CheckAllQuests unlocks; entries are appended and
	/// nothing here removes them.
	/// </summary>
	public List<int> _completedQuest = new List<int>();
    /// <summary>
    /// Only meaningful while gotTime is true, after a successful GetServerTime.
    /// </summary>
    [HideInInspector] public DateTime currentDateTime;
	/// <summary>
	/// The fixed past default makes elapsed time large until Load replaces it with a saved value.
	/// </summary>
	[HideInInspector] public DateTime lastGift = new DateTime (2010, 10, 10, 10, 10, 10);
	[HideInInspector] public DateTime lastDaily = new DateTime (2010, 10, 10, 10, 10, 10);
    /// <summary>
    /// False after a request error or a non-integer reply; NewDailyReward then returns 0 seconds.
    /// </summary>
    public bool gotTime;
    

    /// <summary>
    /// Load runs before the language check, so timesPlayed reflects saved progress and language
    /// detection applies only to a save with no plays. A system language outside the eight listed
    /// keeps whatever currentLanguage already holds.
    /// </summary>
    void Awake()
    {
        if (_god != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad (gameObject);
            _god = this;

            Application.targetFrameRate = 60;

            AudioListener.volume = 0.7f;
            Load ();

            if (timesPlayed == 0) 
            {
                if (Application.systemLanguage == SystemLanguage.English)
                {
                    _god.currentLanguage = 0; //english
                }
                else if (Application.systemLanguage == SystemLanguage.Portuguese)
                {
                    _god.currentLanguage = 1; //portuguese
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    _god.currentLanguage = 2; //japanese
                }
                else if (Application.systemLanguage == SystemLanguage.Spanish)
                {
                    _god.currentLanguage = 3; //spanish
                }
                else if (Application.systemLanguage == SystemLanguage.French)
                {
                    _god.currentLanguage = 4; //french
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    _god.currentLanguage = 5; //chinese simplified
                }
                else if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    _god.currentLanguage = 6; //korean
                }
                else if (Application.systemLanguage == SystemLanguage.Russian)
                {
                    _god.currentLanguage = 7; //russian
                }
            }    
        }
    }
    
    /// <summary>
    /// Fetches the time once, waits 0.3 seconds, then fetches again and repeats every 60 seconds
    /// for as long as the object lives. Each fetch runs as its own coroutine, so a slow request
    /// does not hold up the loop.
    /// </summary>
    public IEnumerator VerifyTime()
    {
        StartCoroutine(GetServerTime());
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            StartCoroutine(GetServerTime());
            yield return new WaitForSeconds(60);
        }
    }

    /// <summary>
    /// The same index is stored and used to pick from LocalizationManager._languages, so it must be
    /// within that array's range.
    /// </summary>
    public void ChangeLanguage(int l)
    {
        _god.currentLanguage = l;
        LocalizationManager._localizationManager.SetLanguage(LocalizationManager._localizationManager._languages[l]);
    }

    void Start()
    {
        StartCoroutine (LogInGameCenter ());
        StartCoroutine (VerifyTime());
    }

    public void ShowLeaderBoard()
    {
        
        GooglePlayServicesBinding.signIn();
        GooglePlayServicesBinding.signIn();
        GooglePlayServicesBinding.displayAllLeaderborads ();
    }


    public void SendScore(int s)
    {
        GooglePlayServicesBinding.submitScore(leaderboardId, s);
    }

    IEnumerator LogInGameCenter ()
    {
        GooglePlayServicesBinding.isGooglePlayInstalled();
        yield return new WaitForSeconds(0.4f);
        GooglePlayServicesBinding.signIn();
        GooglePlayServicesBinding.signIn();
    }

    /// <summary>
    /// Uses the device clock, not server time, so the result follows the local clock setting.
    /// </summary>
    public double NewPresent(DateTime t)
    {   
        return (DateTime.Now - t).TotalSeconds;

    }
		
	/// <summary>
	/// Returns elapsed seconds from t to the last server time, or 0 while no server time is held.
	/// Example: 90000 seconds means 25 hours since t.
	/// </summary>
	public double NewDailyReward(DateTime t)
	{
        if (gotTime)
        {
            return (currentDateTime - t).TotalSeconds;
        }else
        {
            return 0;
        }
        
	}

    /// <summary>
    /// The reply body must be a plain integer of Unix seconds, converted here to local time.
    /// </summary>
    public IEnumerator GetServerTime () {
        string post_url = phpController + "?action=getservertime";
        WWW hs_post = new WWW (post_url);
        yield return hs_post;

        if (hs_post.error != null)
        {
            print ("There was an error getting time : " + hs_post.error);
            gotTime = false;
        }else
        {
            // A reply that isn't an integer number of seconds counts as no time.
            int t;
            gotTime = Int32.TryParse(hs_post.text, out t);
            if (gotTime)
                currentDateTime = UnixTimeStampToDateTime(t);
        }
   
    }

    public static DateTime UnixTimeStampToDateTime( double unixTimeStamp )
    {
        // Unix timestamp is seconds past epoch
        System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        dateTime = dateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
        return dateTime;
    }
    
    /// <summary>
    /// Writes three PlayerPrefs keys: SavedGame, the two dates and Animais, the list of animal
    /// unlock flags. Load reads them in the same layout.
    /// </summary>
    public void Save()
    {
        string m;

        string mombosUnlocked = string.Empty;

        // Starts at index 1, so _mombos[0] has no stored flag. With 3 mombos unlocked as false,
        // true, false, this builds "1|0".
        for (int i = 1; i < _mombos.Length; i++)
        {
            int u = _mombos[i].unlocked ? 1 : 0;
            if (i < _mombos.Length - 1)
            {
                mombosUnlocked += u + "|";
            }
            else
            {
                mombosUnlocked += u.ToString();
            }
        }

        // Fields 0 to 13 are the fourteen scalars in this order, and mombo flags follow from field
        // 14. Load reads by these positions, so any reordering here must be matched there.
        m = bestScore + "|" + totalCoins + "|" + selectedMombo + "|" + currentLanguage + "|" + timesPlayed + "|" + totalGifts + "|" + giftLevel + "|" + currentGiftXp + "|" + videosPlayed + "|" + turnedDays + "|" + duks + "|" + bombsExploded + "|" + bestCombo + "|" + rewardDays + "|" + mombosUnlocked;

        PlayerPrefs.SetString("SavedGame", m);

        // Invariant culture formats as month/day/year hour:minute:second, for example "10/10/2010
        // 10:10:10". Load splits on the space, '/' and ':' and relies on that order.
        PlayerPrefs.SetString("LastGift", lastGift.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetString("LastDaily", lastDaily.ToString(CultureInfo.InvariantCulture));

        string animaisUnlocked = string.Empty;

        for (int i = 0; i < _animais.Length; i++)
        {
            int u = _animais[i].unlocked ? 1 : 0;
            if (i < _animais.Length - 1)
            {
                animaisUnlocked += u + "|";
            }
            else
            {
                animaisUnlocked += u.ToString();
            }
        }

        PlayerPrefs.SetString("Animais", animaisUnlocked);

    }

    /// <summary>
    /// Does nothing when SavedGame is empty, so the date and animal keys are read only once a save
    /// exists. Flags are only set to true, so entries already unlocked in the inspector stay
    /// unlocked.
    /// </summary>
    public void Load()
    {
        string m = PlayerPrefs.GetString("SavedGame");

        if (m.Length < 1)
            return;
        
        string[] l = m.Split('|');
        bestScore = int.Parse(l[0]);
        totalCoins = int.Parse(l[1]);
        selectedMombo = int.Parse(l[2]);
        currentLanguage = int.Parse(l[3]);
        timesPlayed = int.Parse(l[4]);
        totalGifts = int.Parse(l[5]);
        giftLevel = int.Parse(l[6]);
        currentGiftXp = int.Parse(l[7]);

        videosPlayed = int.Parse(l[8]);
        turnedDays = int.Parse(l[9]);
        duks = int.Parse(l[10]);
        bombsExploded = int.Parse(l[11]);
        bestCombo = int.Parse(l[12]);
        rewardDays = int.Parse(l[13]);


        // Field i maps to mombo i - 13, so field 14 restores _mombos[1], matching Save's start at
        // index 1.
        for (int i = 14; i < l.Length; i++)
        {
            if (int.Parse(l[i]) == 1)
            {
                _mombos[i - 13].unlocked = true;
            }
        }

        string gL = PlayerPrefs.GetString("LastGift");
        // The date is split into its parts to build a DateTime, with part 2 as the year, part 0 as
        // the month and part 1 as the day.
        string[] l1 = gL.Split(' ');
        string[] g1 = l1[0].Split('/');
        string[] g2 = l1[1].Split(':');

        lastGift = new DateTime(int.Parse(g1[2]), int.Parse(g1[0]), int.Parse(g1[1]), int.Parse(g2[0]), int.Parse(g2[1]), int.Parse(g2[2]));

		string dL = PlayerPrefs.GetString("LastDaily");
		string[] d1 = dL.Split(' ');
		string[] d2 = d1[0].Split('/');
		string[] d3 = d1[1].Split(':');
		lastDaily = new DateTime (int.Parse (d2 [2]), int.Parse (d2 [0]), int.Parse (d2 [1]), int.Parse (d3 [0]), int.Parse (d3 [1]), int.Parse (d3 [2]));

        string animaisL = PlayerPrefs.GetString("Animais");

        string[] animais = animaisL.Split('|');

        // Animal flags are stored from index 0, so each field goes back to the same index.
        for (int i = 0; i < animais.Length; i++)
        {
            if (int.Parse(animais[i]) == 1)
            {
                _animais[i].unlocked = true;
            }
        }
		Debug.Log("Load Daily - " + lastDaily);
    }

    /// <summary>
    /// Each check fires only while its animal is still locked, so repeat calls never add the same
    /// index twice. Thresholds mix strict and inclusive tests, for example videosPlayed at 5 passes
    /// while bestCombo needs at least 41.
    /// </summary>
    public void CheckAllQuests()
    {
        if (!_animais[3].unlocked && worlds[0] > 0)
        {
            _animais[3].unlocked = true;
            _completedQuest.Add(3);

        }
        if (!_animais[4].unlocked && worlds[1] > 0)
        {
            _animais[4].unlocked = true;
            _completedQuest.Add(4);

        }
        if (!_animais[5].unlocked && worlds[2] > 0)
        {
            _animais[5].unlocked = true;
            _completedQuest.Add(5);

        }
        if (!_animais[6].unlocked && worlds[3] > 0)
        {
            _animais[6].unlocked = true;
            _completedQuest.Add(6);

        }


        if (!_animais[7].unlocked && worlds[4] > 0)
        {
            _animais[7].unlocked = true;
            _completedQuest.Add(7);

        }
        if (!_animais[8].unlocked && worlds[5] > 0)
        {
            _animais[8].unlocked = true;
            _completedQuest.Add(8);

        }
        if (!_animais[9].unlocked && worlds[6] > 0)
        {
            _animais[9].unlocked = true;
            _completedQuest.Add(9);

        }


        if (!_animais[10].unlocked && weatherTimes[1] > 0)
        {
            _animais[10].unlocked = true;
            _completedQuest.Add(10);

        }
        if (!_animais[11].unlocked && weatherTimes[2] > 0)
        {
            _animais[11].unlocked = true;
            _completedQuest.Add(11);

        }
        if (!_animais[12].unlocked && turnedDays > 0)
        {
            _animais[12].unlocked = true;
            _completedQuest.Add(12);

        }

        if (!_animais[13].unlocked && videosPlayed >= 5)
        {
            _animais[13].unlocked = true;
            _completedQuest.Add(13);

        }
        if (!_animais[14].unlocked && bombsExploded >= 20)
        {
            _animais[14].unlocked = true;
            _completedQuest.Add(14);

        }
        if (!_animais[15].unlocked && duks >= 30)
        {
            _animais[15].unlocked = true;
            _completedQuest.Add(15);

        }
        // Counts every entry of the singleton's _mombos, index 0 included, so ten unlocked in
        // total are needed.
        if (!_animais[16].unlocked)
        {
            int unlockedMombos = 0;
            for (int i = 0; i < _god._mombos.Length; i++)
            {
                if (_god._mombos[i].unlocked) unlockedMombos++;
            }
            if (unlockedMombos >= 10)
            {
                _animais[16].unlocked = true;
                _completedQuest.Add(16);

            }
        }

        // A single session can pass 30 and 100 plays at once, unlocking both 17 and 18 in the same
        // call.
        if (!_animais[17].unlocked && timesPlayed >= 30)
        {
            _animais[17].unlocked = true;
            _completedQuest.Add(17);

        }
        if (!_animais[18].unlocked && timesPlayed >= 100)
        {
            _animais[18].unlocked = true;
            _completedQuest.Add(18);

        }


        // The score tiers are checked independently, so a bestScore of 1000 unlocks 19, 20 and 21
        // together.
        if (!_animais[19].unlocked && bestScore >= 200)
        {
            _animais[19].unlocked = true;
            _completedQuest.Add(19);

        }
        if (!_animais[20].unlocked && bestScore >= 500)
        {
            _animais[20].unlocked = true;
            _completedQuest.Add(20);

        }
        if (!_animais[21].unlocked && bestScore >= 1000)
        {
            _animais[21].unlocked = true;
            _completedQuest.Add(21);

        }

        if (!_animais[22].unlocked && bestCombo > 40)
        {
            _animais[22].unlocked = true;
            _completedQuest.Add(22);

        }
    }
}
