/*
 * Places spawned objects on the terrain just outside the main camera's view, facing the point of
 * interest. It picks a random viewport point past a screen edge and raycasts it onto the terrain
 * collider read in Start. If the hit is too close to the target, it moves the spot out to
 * minDistance. Grouped spawns reuse the previous spot.
 */
using UnityEngine;

public class SpawnOutScreenBehaviour : SpawnBehaviourBase {
	private Collider terrain;
	public float outBorder = 0.2f;
	public float minDistance = 10;

	private Vector3 lastPosition;

	void Start () {
		terrain = CowboyInGameControl.instance.terrain;
		lastPosition = Vector3.zero;
		}

	public override bool SetNewObjectTranform (SpawnObject obj, bool grouped) {
		Transform target = GetPointOfInterest ();
		// Vector3.zero means no spot has been stored yet.
		if (grouped == true && lastPosition != Vector3.zero) {
				obj.transform.position = lastPosition;
				if (target!=null)
						obj.transform.LookAt (target);
				return true;
				}
		
		float alongEdge = Random.Range (0f, 1f); //or other X stuff
		float pastEdge;
		
		if (Random.value > 0.5f)
				pastEdge = Random.Range (1f, 1f + outBorder); //or other X stuff
		else
				pastEdge = Random.Range (-1*outBorder, 0f); //or other X stuff
		
		Vector2 viewPortPos;
		// One coordinate lies along an edge and the other lies past it. With outBorder 0.2,
		// pastEdge falls in 1–1.2 or -0.2–0, and swapping the coordinates chooses between the
		// top/bottom and left/right edges.
		if (Random.value > 0.5f)
				viewPortPos = new Vector2 (alongEdge, pastEdge);
		else
				viewPortPos = new Vector2 (pastEdge, alongEdge);

		Ray ray = Camera.main.ViewportPointToRay (viewPortPos);
		RaycastHit hit = new RaycastHit ();
		if (terrain.Raycast (ray, out hit, Camera.main.farClipPlane)) {
				//check min distance
				if (target != null && Vector3.Distance (target.position, hit.point) < minDistance) {
						// Keeps the same direction from the target but at exactly minDistance. It
						// then casts upward from 50 units below that point to find the terrain
						// surface there.
						Vector3 torwards = (hit.point - target.position).normalized * minDistance;
						Vector3 newOrigin = target.position + torwards;
						ray = new Ray (newOrigin + (Vector3.down*50), Vector3.up); //raycast upwards from below
						if (!terrain.Raycast (ray, out hit, 100))
								return false;
						}
				// Stored so that grouped spawns land on the same spot.
				lastPosition = hit.point + (Vector3.up * 0.3f);
				obj.transform.position = lastPosition;
				if (target!=null)
						obj.transform.LookAt (target);
				return true;
				}
		return false;
		}
	}
