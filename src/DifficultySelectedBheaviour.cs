/*
 * Rewrites its TextMesh with the current difficulty name on every frame.
 */
using UnityEngine;

public class DifficultySelectedBheaviour : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
		GetComponent<TextMesh>().text = PlayerStatsController.GetDifficultyName();
	}
}
