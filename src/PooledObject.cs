using UnityEngine;

/// <summary>
/// A pooled thing that crosses the screen, such as a bomb or a secret box. Not a BaseEnemy, so that
/// Character reaches its own branch for it. SetPosition launches it as BaseEnemy.SetPosition does.
/// </summary>
public class PooledObject : MonoBehaviour
{
    public float vel;
    protected Rigidbody _rigid;
    protected BoxCollider _collider;

    void Awake()
    {
        _rigid = GetComponent<Rigidbody>();
        _collider = GetComponent<BoxCollider>();
    }

    public void SetPosition(Vector3 v, int d)
    {
        gameObject.SetActive(true);
        _collider.enabled = true;
        // Speed is vel plus the game level, and d sets the direction.
        _rigid.velocity = new Vector3((vel + InGameSceneManager._inGameSceneManager.gameLevel) * d, 0, 0);
        transform.position = v;
    }
}
