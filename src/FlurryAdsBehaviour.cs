/*
 * MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class FlurryAdsBehaviour : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	
	
}
