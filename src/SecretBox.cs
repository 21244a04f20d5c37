/// <summary>
/// Pooled box that gives a power-up. Open stops it colliding and hides it.
/// </summary>
public class SecretBox : PooledObject
{
    public void Open()
    {
        _collider.enabled = false;
        gameObject.SetActive(false);
    }
}
