using UnityEngine;

/// <summary>
/// Marks an object handed out by ReusableObjectManager. The scripts send "OnRemove" when they are
/// done with their object; it then goes back to the pool instead of being destroyed.
/// </summary>
public class ReusableObjectBehaviour : MonoBehaviour {

	/// <summary>
	/// The prefab this object was made from: the pool it goes back to.
	/// </summary>
	[System.NonSerialized]
	public GameObject original;

	void OnRemove () {
		gameObject.SetActive(false);
		ReusableObjectManager.PutBack(this);
	}
}
