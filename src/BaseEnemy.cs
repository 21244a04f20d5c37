/*
 * Moves a pooled enemy. SetPosition reactivates it and sends it along x at a speed built from vel
 * and the game level. Kick knocks it down and switches it off half a second later, so SetPosition
 * can place it again.
 */
using UnityEngine;

public class BaseEnemy : MonoBehaviour
{
    public float vel;
    [HideInInspector]
    public Rigidbody _rigid;
    [HideInInspector]
    public BoxCollider _collider;
    [HideInInspector]
    public Transform _transform;

    Vector3 initScale;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody>();
        _collider = GetComponent<BoxCollider>();
        _transform = GetComponent<Transform>();
        initScale = _transform.localScale;
        // The int Random.Range excludes 90, so each axis spins between -90 and 89.
        _rigid.angularVelocity = new Vector3(Random.Range(-90, 90), Random.Range(-90, 90), Random.Range(-90, 90));
    }

    public void SetPosition(Vector3 v, int d)
    {
        gameObject.SetActive(true);
        _collider.enabled = true;
        if (Character._character.superPower)
        {
            // Speed is vel plus gameLevel, one more under superPower, with d giving the sign, e.g.
            // vel 3, level 2, d -1 gives -5.
            _rigid.velocity = new Vector3((vel + 1 + InGameSceneManager._inGameSceneManager.gameLevel) * d, 0, 0);
        }
        else
        {
            _rigid.velocity = new Vector3((vel + InGameSceneManager._inGameSceneManager.gameLevel) * d, 0, 0);
        }
        
        if (Character._character.fatGuys)
        {
            _transform.localScale = initScale * 1.4f;
        }
        else
        {
            _transform.localScale = initScale;
        }
        
        transform.position = v;
    }

    public virtual void Kick()
    {
        _collider.enabled = false;
        _rigid.velocity = new Vector3(0, -30, 0);
        Invoke("DisableIt", 0.5f);
        SoundManager._soundManager.Hit();
    }

    public void DisableIt()
    {
        gameObject.SetActive(false);
    }

}
