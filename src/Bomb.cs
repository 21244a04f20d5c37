using UnityEngine;

/// <summary>
/// Pooled bomb. Kept apart from BaseEnemy so that Character's bomb branch, not its enemy branch,
/// handles it.
/// </summary>
public class Bomb : MonoBehaviour
{
    public float vel;
    Rigidbody _rigid;
    BoxCollider _collider;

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
