/*
 * Pops up a "+amount" gold label; SetActiveFalse hides it again.
 */
using UnityEngine;
using TMPro;

public class Gold : MonoBehaviour {
	public TMP_Text goldText;

    public void SetActiveFalse()
    {

		gameObject.SetActive(false);
    }

	public void SetGold(int g)
	{
		goldText.text = "+" + g;
		gameObject.SetActive(true);
	}

}
