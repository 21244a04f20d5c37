/*
 * Shows the unlocked or locked model depending on whether the mombo at momboPosition is unlocked.
 */
using UnityEngine;

public class MomboModels : MonoBehaviour {

    public GameObject unlockedMombo;
    public GameObject lockedMombo;
    public int momboPosition;

	public Animator _anim;


	public void SetMombo () {
        bool aux = God._god._mombos[momboPosition].unlocked;

        unlockedMombo.SetActive(aux);
        lockedMombo.SetActive(!aux);

	}
}
