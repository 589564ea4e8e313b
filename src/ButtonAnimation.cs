using UnityEngine;

/// <summary>
/// Shows and hides a panel: the object's own renderer and collider and its children, which are
/// switched inactive while hidden, so whatever they were showing is kept for the next show; those
/// that were active when it hid come back when it is shown. The
/// panel is hidden after its first frame unless it was shown by then, so everything in it starts
/// as the scene built it. Its AnimatedElements play their enter tweens when it is shown and their
/// leave tweens when it is hidden; its own collider goes off at once, so a leaving panel takes no
/// touch on itself, and the rest once the leave tweens are over.
/// </summary>
public class ButtonAnimation : MonoBehaviour {
	
	private AnimatedElement[] elements;
	private Vector3[] restPositions;
	private Quaternion[] restRotations;
	private Vector3[] restScales;
	private Color[] restColors;
	private float[] restVolumes;
	// Which children were active when the panel was last hidden.
	private bool[] wasActive;
	
	private bool isShown = false;
	private bool isHiding = false;
	// Becomes true at the first Update. Before it the elements play their enter tweens at their own
	// Start, so a show then adds none.
	private bool started = false;
	
	void Awake () {
		// The placement at Awake is where each element rests, before its enter tweens move it.
		elements = GetComponentsInChildren<AnimatedElement>();
		restPositions = new Vector3[elements.Length];
		restRotations = new Quaternion[elements.Length];
		restScales = new Vector3[elements.Length];
		restColors = new Color[elements.Length];
		restVolumes = new float[elements.Length];
		for (int i = 0; i < elements.Length; i++) {
			restPositions[i] = elements[i].transform.position;
			restRotations[i] = elements[i].transform.rotation;
			restScales[i] = elements[i].transform.localScale;
			if (elements[i].renderer)
				restColors[i] = elements[i].renderer.material.color;
			// The leave fades the element's sound out.
			if (elements[i].audio)
				restVolumes[i] = elements[i].audio.volume;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!started) {
			started = true;
			if (!isShown)
				SetVisible(false);
		}
	}
	
	// After every Update, so a leave tween that ends this frame has been put on its end.
	void LateUpdate () {
		if (isHiding && !IsLeaving()) {
			isHiding = false;
			SetVisible(false);
		}
	}
	
	public void ShowButton () {
		if (isShown)
			return;
		isShown = true;
		isHiding = false;
		SetVisible(true);
		
		if (started) {
			// Back to the resting placement, so the enter tweens run as they did the first time.
			for (int i = 0; i < elements.Length; i++) {
				iTween.Stop(elements[i].gameObject);
				elements[i].transform.position = restPositions[i];
				elements[i].transform.rotation = restRotations[i];
				elements[i].transform.localScale = restScales[i];
				if (elements[i].renderer)
					elements[i].renderer.material.color = restColors[i];
				if (elements[i].audio)
					elements[i].audio.volume = restVolumes[i];
				elements[i].EnterAnimation();
			}
		}
	}
	
	public void HideButton () {
		if (!isShown)
			return;
		isShown = false;
		if (this.collider)
			this.collider.enabled = false;
		
		for (int i = 0; i < elements.Length; i++) {
			iTween.Stop(elements[i].gameObject);
			elements[i].LeaveAnimation();
		}
		
		if (elements.Length > 0)
			isHiding = true;
		else
			SetVisible(false);
	}
	
	/// <summary>
	/// True while an element still has a tween running.
	/// </summary>
	private bool IsLeaving () {
		for (int i = 0; i < elements.Length; i++) {
			foreach (iTween tween in elements[i].GetComponents<iTween>()) {
				if (tween.enabled)
					return true;
			}
		}
		return false;
	}
	
	private void SetVisible (bool visible) {
		if (this.renderer)
			this.renderer.enabled = visible;
		if (this.collider)
			this.collider.enabled = visible;
		if (!visible)
			wasActive = new bool[transform.GetChildCount()];
		for (int i = 0; i < transform.GetChildCount(); i++) {
			GameObject child = transform.GetChild(i).gameObject;
			if (!visible)
				wasActive[i] = child.activeSelf;
			// A child that was off when the panel hid, switched off by its own script, stays off.
			child.SetActive(visible && (wasActive == null || i >= wasActive.Length || wasActive[i]));
		}
	}
}
