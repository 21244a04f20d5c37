/*
 * Sells a random locked mombo for 500 coins. OpenDoor charges and starts NewMombo, which plays the
 * door animation and unlocks and selects one locked mombo from index 1 on. It then opens the mombo
 * selection screen after 1.5 seconds and closes itself 1.8 seconds later. OpenWindow and
 * CloseWindow hide and restore the HUD list and the camera tilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewMomboScreen : MonoBehaviour {

	
	public GameObject door;
    public GameObject mombosScreen;
    public GameObject backBt;
    public GameObject newMomboBt;

    public List<int> possibleNewMombos = new List<int>();


    public void OpenDoor()
    {
        // With every mombo from 1 on unlocked there is nothing to draw, so nothing is paid.
        if (System.Array.FindIndex(God._god._mombos, 1, m => !m.unlocked) < 0)
            return;

        backBt.SetActive(false);
        newMomboBt.SetActive(false);
        God._god.totalCoins -= 500;
        InGameSceneManager._inGameSceneManager.SetCoinHUD();
        StartCoroutine(NewMombo());

    }

    public IEnumerator NewMombo()
    {
        door.GetComponent<Animator>().Play("OpenDoor", 0, 0f);
        SoundManager._soundManager.OpenGift();

        possibleNewMombos.Clear();

        // Candidates start at index 1, so mombo 0 is never drawn.
        for(int i = 1; i < God._god._mombos.Length; i++)
        {
            if (God._god._mombos[i].unlocked == false)
            {
                possibleNewMombos.Add(i);
            }
        }


        int index;

        // When every mombo from 1 on is still locked, the draw skips the first five candidates,
        // e.g. with 11 mombos only 6 to 10 can come out.
        if(possibleNewMombos.Count == God._god._mombos.Length - 1)
        {
            index = possibleNewMombos[Random.Range(5, possibleNewMombos.Count)];
        }
        else
        {
            // The int Random.Range excludes Count, so any locked mombo can be drawn. OpenDoor
            // starts this only while one is locked.
            index = possibleNewMombos[Random.Range(0, possibleNewMombos.Count)];
        }

        God._god._mombos[index].unlocked = true;

        // The new mombo also becomes the selected one before the selection screen opens.
        God._god.selectedMombo = index;

        yield return new WaitForSeconds(1.5f);

        mombosScreen.GetComponent<SelectMomboScreen>().OpenWindow();

        SoundManager._soundManager.UnlockMombo();

        yield return new WaitForSeconds(1.8f);

        gameObject.SetActive(false);
    }

    public void ResetWindow()
    {
        newMomboBt.SetActive(true);
        // Rewinds the door animator to InitState so a later visit does not keep the previous
        // opening pose.
        door.GetComponent<Animator>().Play("InitState", 0, 0f);
    }
    public void OpenWindow()
    {
        gameObject.SetActive(true);
        ResetWindow();
        Camera.main.transform.localRotation = Quaternion.Euler(0, 0, 0);
		

        for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
        {
            InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(false);
        }

    }


    public void CloseWindow()
    {
        Camera.main.transform.localRotation = Quaternion.Euler(25, 0, 0);
        for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
        {
            InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(true);
            // The buy button returns only when 500 coins, the price OpenDoor charges, are
            // available.
            if (God._god.totalCoins >= 500)
                InGameSceneManager._inGameSceneManager.newMomboBt.SetActive(true);

        }
        gameObject.SetActive(false);

    }


}
