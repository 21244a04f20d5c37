/*
 * Shows one animal entry of the collection list. SetObject checks whether _animais[id] is unlocked
 * and switches between the colored model with the localized name key "[AN_<id>_NAME]" and the gray
 * model with the description key "[AN_<id>_DESC]".
 */
using UnityEngine;
using UnityEngine.UI;

public class Animal : MonoBehaviour {

    public GameObject unlockedModel;
    public GameObject grayModel;
    public Text info;

    public Color _green = new Color32(72, 223, 92, 255);
    public Color _purple = new Color32(134, 65, 206, 255);
    public Image background;

    string textString;
    public void SetObject(int id)
    {
        if (God._god._animais[id].unlocked)
        {
            info.color = _green;
            textString = "[AN_" + id + "_NAME]";
            info.text = LocalizationManager.Localize(textString);
            grayModel.SetActive(false);
            unlockedModel.SetActive(true);
            background.color = _purple;
        }
        else
        {
            info.color = Color.white;
            // AnimalsScreen appends progress counters to this description text.
            textString = "[AN_" + id + "_DESC]";
            info.text = LocalizationManager.Localize(textString);
            grayModel.SetActive(true);
            unlockedModel.SetActive(false);
            
        }
    }
}
