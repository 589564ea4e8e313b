using UnityEngine;

/// <summary>
/// The component of a spawnable prefab: what SpawnBehaviourBase takes from the pool
/// (ReusableObjectManager) and places.
/// </summary>
public class SpawnObject : MonoBehaviour {
}
