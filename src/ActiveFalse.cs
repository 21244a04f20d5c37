/*
 * Deactivates the GameObject it sits on whenever SelfActiveFalse is called.
 */
using UnityEngine;

public class ActiveFalse : MonoBehaviour {
    public void SelfActiveFalse() {
        this.gameObject.SetActive(false);
    }
}
