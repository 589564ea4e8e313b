using UnityEngine;

/// <summary>
/// A destructible object that is no enemy (TrainBehaviour's cars): DestructibleBehaviour under
/// this name, and the receiver of the OnDamage and OnDestroyed it sends. destroyed is set once its
/// life is gone.
/// </summary>
public class DestructibleObjectsBehaviour : DestructibleBehaviour
{
    public bool destroyed { get; private set; }

    void OnDamage()
    {
        // A hit shows nothing more than DestructibleBehaviour's own effect and sound.
    }

    void OnDestroyed()
    {
        destroyed = true;
    }
}
