/*
 * Drifts the object along x at speed vel, sending it back to x = 40 on any trigger entry.
 */
using UnityEngine;

public class Nuvem : MonoBehaviour {
    public float vel;
    Vector3 vecVel;
    Transform _transform;
	// Use this for initialization
	void Start () {
        // Velocity is set only once here and is never reapplied afterwards.
        this.GetComponent<Rigidbody>().velocity = new Vector3(vel, 0, 0);
	}
    private void OnTriggerEnter(Collider other)
    {
        this.transform.position = new Vector3(40, this.transform.position.y, this.transform.position.z);
    }

}
