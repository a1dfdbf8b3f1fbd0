/*
 * Holds two area-damage helpers. SingleShot damages every object carrying the tag and a
 * HealthHandler within radius, optionally scaled by distance. TopScrollerExplosion deals a single
 * flat hit to Enemy-tagged objects in range when it starts, then destroys itself after duration
 * seconds.
 */
using UnityEngine;

public class AoEDamage
{
    private float thisRadius, thisDuration;
    private Vector3 thisPosition;
    private string target;
    private int thisDamage;
    private Transform[] damagedTargets;

    public static void SingleShot(Vector3 position, float radius, int damage, string targetTag = "Enemy", bool relativeToDistance = false)
    {
        GameObject[] targets = GameObject.FindGameObjectsWithTag(targetTag);
        foreach(GameObject target in targets)
        {
            // Measured between centres, with a target exactly at radius still counted.
            float distance = Vector3.Distance(position, target.transform.position);

            if(distance <= radius)
            {
                HealthHandler health = target.GetComponent<HealthHandler>();
                if(health != null)
                {
                    if(relativeToDistance){
                        // The scale falls with distance: the centre deals full damage and the edge
                        // deals 0. For example, damage 10 at a fifth of the radius gives 8.
                        health.Damage(Mathf.RoundToInt(damage * (1 - distance / radius)));
                    }else{
                        health.Damage(damage);
                    }
                }
            }
        }
    }
}

public class TopScrollerExplosion : MonoBehaviour
{
    public int damage = 10;
    public float range = 1, duration = 1;
    private string targetTag = "Enemy";

	void Start ()
    {
        // Destruction is scheduled first, and the damage below is dealt once rather than over the
        // duration.
        Destroy(this.gameObject, duration);
        Transform[] targets = Utility.GetTransformsWithinRangeByTag(targetTag, transform.position, range);

        foreach(Transform target in targets)
        {
            HealthHandler hitTargetHealth = target.GetComponent<HealthHandler>();
            if(hitTargetHealth != null)
            {
                hitTargetHealth.Damage(damage);
            }
        }
	}
	
	void Update ()
    {
	    
	}
}
