using UnityEngine;

/// <summary>
/// The pigs of the pigs pool: a kicked pig also drops coins where it was.
/// </summary>
public class Pig : BaseEnemy
{
    public override void Kick()
    {
        base.Kick();
        InGameSceneManager._inGameSceneManager.SetCoinFx(transform.position);
    }
}
