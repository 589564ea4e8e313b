/*
 * Auto-aims at the nearest Enemy-tagged object within autoAimRange whose EnemyBase state comes
 * before PANIC and whose height differs from this object's by less than maxHeight.
 */
using UnityEngine;

public class ClosestEnemyAutoAim : ClosestAutoAim
{
    public float maxHeight = 3;
    protected override void Start()
    {
        // Assigned before base.Start runs, so the tag is already set during base start-up.
        objectsTag = "Enemy";
        base.Start();
    }

    protected override UnityEngine.GameObject FindClosestObject()
    {
        UnityEngine.GameObject[] gos = UnityEngine.GameObject.FindGameObjectsWithTag(objectsTag);
        UnityEngine.GameObject closest = null;
        // Squared distances avoid square roots, and the limit shrinks to each accepted candidate:
        // a range of 10 gives 100, and then an enemy at distance 4 tightens it to 16.
        float sqrRadius = autoAimRange * autoAimRange;
        UnityEngine.Vector3 position = transform.position;
        foreach (UnityEngine.GameObject go in gos)
        {
            float curDistance = (go.transform.position - position).sqrMagnitude;
            if (curDistance < sqrRadius)
            {
                var enemyScript = go.GetComponent<EnemyBase>();
                // Only states ordered before PANIC count as targetable; objects without
                // EnemyBase are skipped.
                if (enemyScript && enemyScript.currentState < EnemyStates.PANIC)
                {
                    if ((UnityEngine.Mathf.Abs(go.transform.position.y - position.y) < maxHeight))
                    {
                        closest = go;
                        sqrRadius = curDistance;
                    }
                }
            }
        }
        return closest;
    }
}
