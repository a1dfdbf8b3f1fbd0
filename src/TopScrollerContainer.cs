/*
 * OnDeath spawns one random drop at this position with the prefab's rotation, at chance
 * dropChance; an empty list spawns nothing.
 */
using UnityEngine;

public class TopScrollerContainer : MonoBehaviour
{
    public Transform[] possibleDrops;
    public float dropChance = 0.1f;

    public void OnDeath()
    {
        if(possibleDrops.Length > 0 && Random.Range(0f, 1f) <= dropChance)
        {
            Transform drop = possibleDrops[Random.Range(0, possibleDrops.Length)];
            Instantiate(drop, transform.position, drop.rotation);
        }
    }
}
