using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraTouch : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
 
    }
 
    // Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Yields each frame, so the touch loop runs once per frame while the coroutine lives.
	/// </summary>
	IEnumerator TouchInterface()
    {
        while (true)
        {
            for(int i = 0; i < Input.touchCount; i++)
            {
            }

            yield return null;
        }
    }

}
