/*
 * Each frame shows how many coins are still missing to reach 500, and hides itself once totalCoins
 * reaches 500.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoedasFaltantes : MonoBehaviour
{
    public Text coinsText;
    // Update is called once per frame
    void Update()
    {
        coinsText.text = (500 - God._god.totalCoins) + " " + LocalizationManager.Localize("[COINS]") + " " + LocalizationManager.Localize("[MORE]");


        if (God._god.totalCoins >= 500)
        {
            gameObject.SetActive(false);
        }
    }
}
