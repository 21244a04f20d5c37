using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class SelectMomboScreen : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    [Serializable]
    public class OnPressedHandler : UnityEvent {}
    [Range(0,21)] public int targetMombo = 0;
    Vector3 target;
    public Transform momboGroup;
    Vector3 startPosition;
    public List<GameObject> _mombos = new List<GameObject>();
    Vector3 vectorZoom = new Vector3(1.8f, 1.8f, 1.8f);
    int lastZoomed;
    int currentZoomed;
    public Text nameTxt;
    public Text worldText;
    private float lastTouchPos;
    public Text mombosUnlockedTxt;
    public GameObject[] disabledGameobjects;
    public GameObject[] _worlds;


    void Start(){
        startPosition = momboGroup.transform.position;
        SetMombosPositions();
        SetMombosEnable();
    }

    public void OpenWindow()
    {
        gameObject.SetActive(true);
        SetMombosEnable();
        if (InGameSceneManager._inGameSceneManager.endGame == false)
        {
            for (int i = 0; i < disabledGameobjects.Length; i++)
            {
                disabledGameobjects[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < InGameSceneManager._inGameSceneManager._enabledList.Count; i++)
            {
                InGameSceneManager._inGameSceneManager._enabledList[i].SetActive(false);
            }
        }
        targetMombo = God._god.selectedMombo;
        target = new Vector3(targetMombo*-4 + startPosition.x, startPosition.y, startPosition.z);
        ChangeSelected(0, God._god.selectedMombo);
        updateIt = true;
    }

    public void CloseWindow()
    {
        updateIt = false;
        firstOpened = false;
        if (InGameSceneManager._inGameSceneManager.endGame == false)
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
                if (God._god.totalCoins >= 500)
                {
                    InGameSceneManager._inGameSceneManager.newMomboBt.SetActive(true);
                }
            }
            Camera.main.transform.localRotation = Quaternion.Euler(25, 0, 0);
        }

        SetInitialLocation(currentZoomed);
        gameObject.SetActive(false);
    }



    void OnEnable(){
    }

    void OnDisable(){
        particles.SetActive(false);
    }


    public void SelectCharacter(){
        God._god.selectedMombo = currentZoomed;
        InGameSceneManager._inGameSceneManager.ResetGame();
    }

    public static bool mouseDown = false;
    private PointerEventData _eventData;
    public GameObject selectBt;



    public void OnPointerDown(PointerEventData eventData)
    {
        mouseDown = true;
        _eventData = eventData;
        lastTouchPos = eventData.position.x;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        mouseDown = false;
    }



    public void SnapDirectToPosition()
    {
        momboGroup.position = target;
    }

    public void SetMombosPositions()
    {
        for (int i = 0; i < _mombos.Count; i++)
        {
            _mombos[i].transform.position = new Vector3(i * 4, momboGroup.transform.position.y , momboGroup.transform.position.z);
            _mombos[i].transform.Rotate(new Vector3(0, 20, 0));
        }
    }


    public void SetMombosEnable()
    {
        mombosUnlocked = 0;
        for (int i = 0; i < _mombos.Count; i++)
        {
            _mombos[i].GetComponent<MomboModels>().SetMombo();
            if (God._god._mombos[i].unlocked)
            {
                mombosUnlocked++;
            }
        }
        mombosUnlockedTxt.text = mombosUnlocked + "/" + _mombos.Count;
    }

    private void ChangeSelected(int l, int c)
    {
        string world = "[WOLRD_NAME_" + (God._god._mombos[c].wolrdType) + "]";
        worldText.text = LocalizationManager.Localize(world);
        _worlds[God._god._mombos[l].wolrdType].SetActive(false);
        _mombos[l].transform.localScale = new Vector3(1, 1, 1);
        _mombos[l].transform.position = new Vector3(_mombos[l].transform.position.x, _mombos[l].transform.position.y, momboGroup.transform.position.z);
        _mombos[l].GetComponent<MomboModels>()._anim.enabled = false;
        string MomboName = "[MOMBO_" + c + "]";
        nameTxt.text = LocalizationManager.Localize(MomboName);
        _mombos[c].GetComponent<MomboModels>()._anim.enabled = true;
        _worlds[God._god._mombos[c].wolrdType].SetActive(true);
        selectBt.SetActive(God._god._mombos[c].unlocked);
    }


    private void SetInitialLocation(int l)
    {
        _mombos[l].transform.localScale = new Vector3(1, 1, 1);
        _mombos[l].transform.position = new Vector3(_mombos[l].transform.position.x, _mombos[l].transform.position.y, momboGroup.transform.position.z);
        _mombos[l].GetComponent<MomboModels>()._anim.enabled = false;
    }

    public GameObject particles;
    int mombosUnlocked;
    bool updateIt;
    bool firstOpened;

    void Update(){
        if (updateIt == false)
        {
            return;
        }
        currentZoomed = (int)((-target.x + 2)/4);

        target = new Vector3(targetMombo*-4 + startPosition.x, startPosition.y, startPosition.z);
        _mombos[currentZoomed].transform.localScale = Vector3.Lerp(_mombos[currentZoomed].transform.localScale, vectorZoom, Time.deltaTime * 5f);
        _mombos[currentZoomed].transform.position = Vector3.Lerp(_mombos[currentZoomed].transform.position, new Vector3(_mombos[currentZoomed].transform.position.x, _mombos[currentZoomed].transform.position.y, -2), Time.deltaTime * 5f);
        if(currentZoomed != lastZoomed){
            ChangeSelected(lastZoomed, currentZoomed);
            lastZoomed = currentZoomed;
            if (firstOpened == true)
            {
                SoundManager._soundManager.PlayPop();
            }
            else
            {
                firstOpened = true;
            }
        }

        momboGroup.position = Vector3.Lerp(momboGroup.position, target, Time.deltaTime * 5f);
        if(Vector3.Distance(momboGroup.position, target) < 0.2f){
            SnapDirectToPosition();
        }
        if(_eventData != null){ 
            if(mouseDown){
                if(lastTouchPos < _eventData.position.x - 75){
                    lastTouchPos = _eventData.position.x;
                    if(targetMombo > 0){
                        targetMombo--;
                    }
                } else if(lastTouchPos > _eventData.position.x + 75){
                    lastTouchPos = _eventData.position.x;
                    if(targetMombo < _mombos.Count - 1){
                        targetMombo++;
                    }
                }
            }
        }
    }

    private RectTransform cachedRectTransform;
    private Vector2 localPoint;
    public GameObject buyButton;









    public int currentPurchase;
    private float cursorY;

    public GameObject backBt;


    public string resultStr;


    public void PurcheaseMombo(){
        currentPurchase = currentZoomed - 1;
        backBt.SetActive(false);
        updateIt = false;
        buyButton.SetActive(false);
        Store.Purchase("mombo_" + (currentPurchase + 1), () => PurchaseSuccessful(currentPurchase), PurchaseFailed);
    }



    public void UnlockNewMombo()
    {
        particles.SetActive(false);
        SetMombosEnable();
        ChangeSelected(currentZoomed, currentPurchase+1);
        particles.SetActive(true);
        SoundManager._soundManager.UnlockMombo();
    }


    void PurchaseFailed()
    {
        backBt.SetActive(true);
        updateIt = true;
        buyButton.SetActive(true);
    }

    void PurchaseSuccessful(int p)
    {
        backBt.SetActive(true);
        updateIt = true;
        God._god._mombos[p+1].unlocked = true;
        UnlockNewMombo();
        God._god.Save();
    }
}
