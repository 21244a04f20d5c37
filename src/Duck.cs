using System.Collections;
using UnityEngine;

/// <summary>
/// The duck power-up: it waits below the character for 14 seconds as something to bounce on.
/// Character sets cd to -1 at a death, which hides it at the next tick.
/// </summary>
public class Duck : MonoBehaviour
{
    public float cd;
    public float offsetY = 6;

    public void SetPosition()
    {
        Vector3 c = Character._character.transform.position;
        transform.position = new Vector3(c.x, c.y - offsetY, c.z);
        cd = 14.0f;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
            StartCoroutine(CountDown());
        }
    }

    IEnumerator CountDown()
    {
        while (cd > 0.0f)
        {
            cd = cd - 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        gameObject.SetActive(false);
    }

    public void Kick()
    {
        // Counted for the 30-kicks quest.
        God._god.duks++;
    }
}
