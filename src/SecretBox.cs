using UnityEngine;

/// <summary>
/// Pooled box that gives a power-up. SetPosition launches it like a creature; Open stops it colliding
/// and hides it.
/// </summary>
public class SecretBox : MonoBehaviour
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
        _rigid.velocity = new Vector3((vel + InGameSceneManager._inGameSceneManager.gameLevel) * d, 0, 0);
        transform.position = v;
    }

    public void Open()
    {
        _collider.enabled = false;
        gameObject.SetActive(false);
    }
}
