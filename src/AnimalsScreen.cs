/*
 * Runs the animal collection window. OpenWindow refreshes every Animal entry, adds quest progress
 * to locked ones and hides the gameplay HUD. If God has queued completed quests, it shows them one
 * per SetNewAnimalScreen call; otherwise it lets Update scroll questGroup from pointer drags
 * captured by the pointer handlers. CloseWindow brings back the HUD it hid and resets the scroll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimalsScreen : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	/// <summary>
	/// Static, so it is shared by every instance and readable from other classes.
	/// </summary>
	public static bool mouseDown;
    PointerEventData _eventData;
	float lastTouchPos;
    public Vector3 startPosition;
    public Vector3 target;
    public Transform questGroup;
    public float offsetY;
	public GameObject[] disabledGameobjects;
	public Text quantidadeAnimais;
	public GameObject[] questList;
	public float touchDist;
	public Text pigText;
	bool updateIt;

	public GameObject newAnimScreen;
	public Text newAnimName;
	public Text objCompleted;
	public GameObject[] newAnimals;
	public GameObject fogos;

	/// <summary>
	/// Holds the id of the animal last shown in the popup. newAnimals is indexed by id minus 3, so
	/// the starting value 3 makes the first hide target entry 0.
	/// </summary>
	int lastAnimal = 3;

	public void Start()
    {
        startPosition = new Vector3(0, -13, 15);
		SetTouchDist();
	}

	void SetTouchDist()
	{
		float w = Screen.width;
		float h = Screen.height;

		// The drag threshold in pixels grows with the aspect ratio, e.g. 1920 high by 1080 wide
		// gives about 7.1.
		touchDist = h / w * 4;
	}

	// Update is called once per frame
	void Update () {

        if (!updateIt)
			return;
        target = new Vector3(startPosition.x, startPosition.y + offsetY, startPosition.z);
        questGroup.position = Vector3.Lerp(questGroup.position, target, Time.deltaTime * 5);

        if (_eventData == null)
            return;

        if (mouseDown)
        {
			// Each frame the pointer is held and has moved more than touchDist since lastTouchPos,
			// offsetY steps by one. A drag up raises the list and a drag down lowers it, clamped
			// to 0..40.
			if (lastTouchPos < _eventData.position.y - touchDist)
			{
				lastTouchPos = _eventData.position.y;

				if (offsetY < 40)
                offsetY++;

			}

			else if (lastTouchPos > _eventData.position.y + touchDist)
            {
				lastTouchPos = _eventData.position.y;

				if (offsetY > 0)
                    offsetY--;
            }
        }
	}

    public void OpenWindow()
    {
		God._god.CheckAllQuests();


		Camera.main.transform.localRotation = Quaternion.Euler(0, 0, 0);
		gameObject.SetActive(true);

		// Both the count and the total are one above _animais, e.g. 4 of 19 unlocked reads 5/20.
		int totalUnlocked = 1;

		pigText.text = LocalizationManager.Localize("[AN_PIG_NAME]");

		for (int i = 0; i < God._god._animais.Length; i++)
		{
			questList[i].GetComponent<Animal>().SetObject(i);
			if (God._god._animais[i].unlocked)
				totalUnlocked++;
		}
        // The progress counters after this line are appended after the loop because SetObject
        // overwrites info.text; they only go on locked entries, whose text is the description.
        quantidadeAnimais.text = totalUnlocked + "/" + (God._god._animais.Length +1);

		//Daily
		if (!God._god._animais[13].unlocked)
			questList[13].GetComponent<Animal>().info.text += "\n" + "<color=red>" + God._god.videosPlayed + " / " + 5 + " </color>";

		//Kaboom
		if (!God._god._animais[14].unlocked)
			questList[14].GetComponent<Animal>().info.text += "\n" + "<color=red>" + God._god.bombsExploded + " / " + 20 + " </color>";

		//Duks
		if (!God._god._animais[15].unlocked)
			questList[15].GetComponent<Animal>().info.text += "\n" + "<color=red>" + God._god.duks + " / " + 30 + " </color>";

		//Mombazos
		if (!God._god._animais[16].unlocked)
		{
			int mombosUnlocked = 0;
			for (int i = 0; i < God._god._mombos.Length; i++)
			{
				if (God._god._mombos[i].unlocked)
					mombosUnlocked++;
			}

			questList[16].GetComponent<Animal>().info.text += "\n" + "<color=red>" + mombosUnlocked + " / " + 10 + " </color>";
		}

		//Games Played
		if (!God._god._animais[17].unlocked) 
			questList[17].GetComponent<Animal>().info.text += "\n" + "<color=red>" + God._god.timesPlayed + " / " + 30 + " </color>";

		if (!God._god._animais[18].unlocked)
			questList[18].GetComponent<Animal>().info.text += "\n" + "<color=red>" + God._god.timesPlayed + " / " + 100 + " </color>";

		if (!InGameSceneManager._inGameSceneManager.endGame)
		{
			for (int i = 0; i < disabledGameobjects.Length; i++)
            {
                disabledGameobjects[i].SetActive(false);
            }
    }
		else
		{
			for (int i = 0;  i < InGameSceneManager._inGameSceneManager._enabledList.Count;  i++)
			{
				InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(false);
			}
			InGameSceneManager._inGameSceneManager.coinGroup.SetActive(false);
			// Taking objetivoCompl out of the list keeps it hidden, since CloseWindow re-enables
			// whatever the list still holds.
			InGameSceneManager._inGameSceneManager._enabledList.Remove(InGameSceneManager._inGameSceneManager.objetivoCompl);
		}

		// While quests are queued, updateIt stays false and the list stays hidden until
		// SetNewAnimalScreen drains the queue.
		if (God._god._completedQuest.Count > 0)
		{
			questGroup.gameObject.SetActive(false);
			SetNewAnimalScreen();
		}
		else
			updateIt = true;




	}

	/// <summary>
	/// Called once per queued quest: each call pops the front id from _completedQuest and shows its
	/// model, name and description. A call with an empty queue closes the popup and turns scrolling
	/// back on.
	/// </summary>
	public void SetNewAnimalScreen()
	{
		if (God._god._completedQuest.Count > 0)
		{
			newAnimals[lastAnimal - 3].SetActive(false);
			fogos.SetActive(false);

			newAnimScreen.SetActive(true);
			int animal = God._god._completedQuest[0];
			God._god._completedQuest.RemoveAt(0);
			
			lastAnimal = animal;

			fogos.SetActive(true);

			string str = "[AN_" + animal + "_NAME]";
			newAnimName.text = LocalizationManager.Localize(str) + "\n" + LocalizationManager.Localize("[UNLOCKED]");
			str = "[AN_" + animal + "_DESC]";
			objCompleted.text = LocalizationManager.Localize(str);
			newAnimScreen.SetActive(true);

			newAnimals[animal - 3].SetActive(true);

			SoundManager._soundManager.UnlockAnimal();
		}
		else
		{
			
			newAnimScreen.SetActive(false);
			questGroup.gameObject.SetActive(true);
			updateIt = true;
		}

	}

    public void CloseWindow()
    {
		updateIt = false;

		if (!InGameSceneManager._inGameSceneManager.endGame)
		{
			for (int i = 0; i < disabledGameobjects.Length; i++)
			{
				disabledGameobjects[i].SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
			{
				InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(true);
			}

			if (God._god.totalCoins >= 500)
                InGameSceneManager._inGameSceneManager.newMomboBt.SetActive(true);

            InGameSceneManager._inGameSceneManager.coinGroup.SetActive(true);
			Camera.main.transform.localRotation = Quaternion.Euler(25, 0, 0);
		}

		// Resetting offsetY and snapping questGroup, not lerping it, makes the next open start at
		// the top position.
		offsetY = 0;
		target = new Vector3(startPosition.x, startPosition.y + offsetY, startPosition.z);
		questGroup.position = target;

		gameObject.SetActive(false);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		mouseDown = true;
		_eventData = eventData;
		lastTouchPos = eventData.position.y;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		mouseDown = false;

	}

	public class OnPressedHandler : UnityEngine.Events.UnityEvent
    {

    }
}
