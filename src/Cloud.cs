using UnityEngine;

public class Cloud : MonoBehaviour {
	private Material cloudMaterial;
	public float speed = 1;

	// Use this for initialization
	void Start () {
		cloudMaterial = gameObject.GetComponent<Projector> ().material;
		}
	
	// Update is called once per frame
	void Update () {
		// Offset is reset past 100 so it does not grow without bound; both axes move by speed
		// every frame, so scrolling rate depends on frame rate.
		if (cloudMaterial.mainTextureOffset.x > 100)
				cloudMaterial.mainTextureOffset = Vector2.zero;
		else
				cloudMaterial.mainTextureOffset = cloudMaterial.mainTextureOffset + new Vector2 (speed, speed);
		}
	}
