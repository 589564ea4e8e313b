/*
 * Keeps its game object alive across scene loads, doing nothing else.
 */
using UnityEngine;

public class FacebookEventListenerZalvedor : MonoBehaviour
{
	void Start()
	{
		DontDestroyOnLoad(gameObject);
	}
}
