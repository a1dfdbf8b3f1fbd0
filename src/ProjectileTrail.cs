/*
 * Fades out a trail once Death is called: it hides the mesh, cuts trail time by 10% per frame, and
 * destroys the object after the trail time it had at that call.
 */
using UnityEngine;

public class ProjectileTrail : MonoBehaviour
{
    private bool isDying;
    private TrailRenderer myTrail;

	void Start ()
    {
        myTrail = GetComponent<TrailRenderer>();
	}

	void Update ()
    {
	    if(isDying)
        {
            myTrail.time *= 0.9f;
        }
	}

    public void Death()
    {
        if(!isDying)
        {
            isDying = true;
            GetComponent<MeshRenderer>().enabled = false;
            Destroy(this.gameObject, myTrail.time);
        }
    }
}
