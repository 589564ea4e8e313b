// Stands in for iTween, the tweening library: a small own replacement written from the game's callers (AnimatedElement, CameraController).
using UnityEngine;
using System.Collections;

/// <summary>
/// One tween is one iTween component on its target, run over frames by Update, disabled and
/// removed when it is over or stopped. A tween waits its "delay", then runs for its "time"
/// (1 s when not given) along its "easetype" (linear when not given) and ends exactly on its
/// target value. "From" tweens jump to the given value at once and tween back to the value the
/// target had. A new tween of the same kind on the same object replaces the running one. Paths
/// are a Catmull-Rom curve through their points.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutCubic
	}
	
	private enum Kind { Move, Rotate, Scale, Fade, Audio, Value }
	
	private Kind kind;
	private Vector3 fromVector;
	private Vector3 toVector;
	// The target as given, applied at the end; a rotation runs toward an equal one next to its start.
	private Vector3 endVector;
	private float fromValue;
	private float toValue;
	// A To tween takes its start value when its delay is over; a From tween has it already.
	private bool hasFrom;
	private bool started;
	private float time;
	private float delay;
	private EaseType easeType;
	private string onUpdate;
	private float elapsed;
	private bool stopped;
	
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}
	
	// Position, in world space.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, args);
		tween.toVector = (Vector3)args["position"];
	}
	
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Move, args);
		tween.toVector = target.transform.position;
		tween.fromVector = (Vector3)args["position"];
		tween.hasFrom = true;
		tween.Apply(tween.fromVector, 0.0f);
	}
	
	// Rotation as Euler angles, in world space, each angle the short way round.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Rotate, args);
		tween.toVector = (Vector3)args["rotation"];
	}
	
	public static void RotateFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Rotate, args);
		tween.toVector = target.transform.rotation.eulerAngles;
		tween.fromVector = (Vector3)args["rotation"];
		tween.hasFrom = true;
		tween.Apply(tween.fromVector, 0.0f);
	}
	
	// Local scale.
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Scale, args);
		tween.toVector = (Vector3)args["scale"];
	}
	
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Scale, args);
		tween.toVector = target.transform.localScale;
		tween.fromVector = (Vector3)args["scale"];
		tween.hasFrom = true;
		tween.Apply(tween.fromVector, 0.0f);
	}
	
	// Alpha of the colour of the target's renderer material; without a renderer nothing changes.
	public static void FadeTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Fade, args);
		tween.toValue = GetFloat(args, "alpha", 0.0f);
	}
	
	public static void FadeFrom(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Fade, args);
		tween.toValue = tween.CurrentValue();
		tween.fromValue = GetFloat(args, "alpha", 0.0f);
		tween.hasFrom = true;
		tween.Apply(Vector3.zero, tween.fromValue);
	}
	
	// Volume of the target's AudioSource.
	public static void AudioTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Audio, args);
		tween.toValue = GetFloat(args, "volume", 0.0f);
	}
	
	/// <summary>
	/// Tweens a float from "from" to "to" and sends each frame's value to the target as the
	/// "onupdate" message; the last one is exactly "to".
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, Kind.Value, args);
		tween.fromValue = GetFloat(args, "from", 0.0f);
		tween.toValue = GetFloat(args, "to", 0.0f);
		tween.hasFrom = true;
		tween.onUpdate = args["onupdate"] as string;
	}
	
	/// <summary>
	/// Stops every tween on the target where it is.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) {
			tween.Halt();
		}
	}
	
	public static void PutOnPath(GameObject target, Transform[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}
	
	public static void PutOnPath(Transform target, Transform[] path, float percent)
	{
		target.position = PointOnPath(path, percent);
	}
	
	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}
	
	public static void PutOnPath(Transform target, Vector3[] path, float percent)
	{
		target.position = PointOnPath(path, percent);
	}
	
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++) {
			points[i] = path[i].position;
		}
		return PointOnPath(points, percent);
	}
	
	/// <summary>
	/// The point at percent (0 the first point, 1 the last) of the Catmull-Rom curve through the
	/// points, each stretch between two points taking an equal share of the percent. The ends
	/// are mirrored to give the first and last stretches their outer control points.
	/// </summary>
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		if (path.Length == 1)
			return path[0];
		int sections = path.Length - 1;
		float position = Mathf.Clamp01(percent) * sections;
		int section = Mathf.Min(Mathf.FloorToInt(position), sections - 1);
		float u = position - section;
		
		Vector3 b = path[section];
		Vector3 c = path[section + 1];
		Vector3 a = section > 0 ? path[section - 1] : b + (b - c);
		Vector3 d = section + 2 < path.Length ? path[section + 2] : c + (c - b);
		
		if (u >= 1.0f)
			return c;
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
			+ (2f * a - 5f * b + 4f * c - d) * (u * u)
			+ (-a + c) * u
			+ 2f * b);
	}
	
	// Only seen in the editor's scene view; nothing is drawn here.
	public static void DrawPath(Transform[] path, Color color)
	{
	}
	
	private static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (kind != Kind.Value) {
			foreach (iTween running in target.GetComponents<iTween>()) {
				if (running.kind == kind && !running.stopped)
					running.Halt();
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.time = GetFloat(args, "time", 1.0f);
		tween.delay = GetFloat(args, "delay", 0.0f);
		tween.easeType = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		return tween;
	}
	
	private static float GetFloat(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
	}
	
	private void Halt()
	{
		stopped = true;
		enabled = false;
		Destroy(this);
	}
	
	void Update()
	{
		if (stopped)
			return;
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		
		if (!started) {
			started = true;
			if (!hasFrom) {
				if (kind == Kind.Move)
					fromVector = transform.position;
				else if (kind == Kind.Rotate)
					fromVector = transform.rotation.eulerAngles;
				else if (kind == Kind.Scale)
					fromVector = transform.localScale;
				else
					fromValue = CurrentValue();
			}
			endVector = toVector;
			if (kind == Kind.Rotate) {
				// The target angles are moved next to the start ones, so each turns the short way.
				toVector = new Vector3(fromVector.x + ShortAngle(fromVector.x, toVector.x),
					fromVector.y + ShortAngle(fromVector.y, toVector.y),
					fromVector.z + ShortAngle(fromVector.z, toVector.z));
			}
		}
		
		float t = time > 0.0f ? (elapsed - delay) / time : 1.0f;
		if (t >= 1.0f) {
			Apply(endVector, toValue);
			Halt();
			return;
		}
		float e = Ease(easeType, t);
		Apply(fromVector + (toVector - fromVector) * e, fromValue + (toValue - fromValue) * e);
	}
	
	private float CurrentValue()
	{
		if (kind == Kind.Fade)
			return renderer ? renderer.material.color.a : 0.0f;
		if (kind == Kind.Audio)
			return audio ? audio.volume : 0.0f;
		return fromValue;
	}
	
	private void Apply(Vector3 vector, float value)
	{
		switch (kind) {
			case Kind.Move:
				transform.position = vector;
				break;
			case Kind.Rotate:
				transform.rotation = Quaternion.Euler(vector);
				break;
			case Kind.Scale:
				transform.localScale = vector;
				break;
			case Kind.Fade:
				if (renderer) {
					Color color = renderer.material.color;
					color.a = value;
					renderer.material.color = color;
				}
				break;
			case Kind.Audio:
				if (audio)
					audio.volume = value;
				break;
			case Kind.Value:
				SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
				break;
		}
	}
	
	private static float ShortAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return d;
	}
	
	private static float Ease(EaseType type, float t)
	{
		switch (type) {
			case EaseType.easeInOutCubic:
				if (t < 0.5f)
					return 4f * t * t * t;
				float f = 2f * t - 2f;
				return 0.5f * f * f * f + 1f;
			default:
				return t;
		}
	}
}
