/// <summary>
/// Pooled bomb: it kills the character that dives onto it, unless the character is giant.
/// </summary>
public class Bomb : PooledObject
{
}
