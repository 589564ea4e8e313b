using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Hands every touch of the frame to the registered touch processors, highest priority first. A
/// processor that returns true keeps the touch from the processors after it. Where there are no
/// touches, the mouse counts as finger 0.
/// The object is made when the first processor is added and is not kept on a level load: the load
/// destroys it with its processors, and the first processor added in the new level makes a new one.
/// </summary>
public class TouchController : MonoBehaviour
{
	public static TouchController instance;
	
	private List<TouchProcessor> processors = new List<TouchProcessor>();
	private List<int> priorities = new List<int>();
	
	private bool mouseWasDown = false;
	private Vector2 lastMousePosition;
	
	void Awake () {
		instance = this;
	}
	
	public static void AddTouchProcessor(Type processorType)
	{
		AddTouchProcessor(0, processorType);
	}
	
	/// <summary>
	/// Only one processor of each type is kept; adding a type again does nothing.
	/// </summary>
	public static void AddTouchProcessor(int priority, Type processorType)
	{
		if (instance == null) {
			GameObject touchObject = new GameObject("TouchController");
			touchObject.AddComponent<TouchController>();
		}
		
		for (int i = 0; i < instance.processors.Count; i++) {
			if (instance.processors[i].GetType() == processorType)
				return;
		}
		
		// Placed after every processor of the same or higher priority.
		int index = 0;
		while (index < instance.priorities.Count && instance.priorities[index] >= priority)
			index++;
		instance.processors.Insert(index, (TouchProcessor)Activator.CreateInstance(processorType));
		instance.priorities.Insert(index, priority);
	}
	
	void Update () {
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				ProcessTouch(touch.fingerId, touch.position, touch.deltaPosition, touch.phase);
			}
		} else {
			ProcessMouse();
		}
	}
	
	/// <summary>
	/// The left mouse button as finger 0: Began when pressed, Moved or Stationary while held, Ended
	/// when released.
	/// </summary>
	void ProcessMouse () {
		bool mouseDown = Input.GetMouseButton(0);
		Vector2 mousePosition = Input.mousePosition;
		Vector2 delta = mousePosition - lastMousePosition;
		
		if (mouseDown && !mouseWasDown) {
			ProcessTouch(0, mousePosition, Vector2.zero, TouchPhase.Began);
		} else if (mouseDown) {
			ProcessTouch(0, mousePosition, delta, delta != Vector2.zero ? TouchPhase.Moved : TouchPhase.Stationary);
		} else if (mouseWasDown) {
			ProcessTouch(0, mousePosition, delta, TouchPhase.Ended);
		}
		
		mouseWasDown = mouseDown;
		lastMousePosition = mousePosition;
	}
	
	void ProcessTouch (int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase) {
		for (int i = 0; i < processors.Count; i++) {
			if (processors[i].ProcessTouch(fingerId, position, deltaPosition, phase))
				break;
		}
	}
}
