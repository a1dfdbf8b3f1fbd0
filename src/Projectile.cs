/*
 * A pooled projectile that Fire relaunches from a source transform, then moves each frame along a
 * straight, homing, curved or sine path. When it stays off-screen too long, or Death reports a
 * hit, Deactivate hides it and turns off its collider, and the trail shrinks for five trail
 * durations. After that the object switches itself off, which makes GetIsReady return true so it
 * can be fired again.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public WeaponType myType;
    public TrajectoryType trajectory;
    public int damage = 10;
    /// <summary>
    /// Set to damage by Fire and zeroed by Death; a value above zero means the projectile can still
    /// score a hit.
    /// </summary>
    public int currentDamage;
    public float speed = 10.0f;
    public float turnSpeed = 0.25f;
    public float hitFlashSize = 1;
    public float hitFlashDuration = 1;
    public float pulseFrequency = 1;
    public float pulseAmount;
    /// <summary>
    /// Picks the homing target source, Enemy meaning EnemyPooler and any other value the player,
    /// and when equal to "Player" makes Awake set the object's layer.
    /// </summary>
    public string targetTag = "Enemy";

    //CACHED VARIABLES
    private Transform myTrans, spriteTrans;
    private GameObject myObj;
    private Renderer myRend;
    private TrailRenderer myTrail;

    //DESTRUCTION VARIABLES
    private float destroyDelay = 2.0f;
    /// <summary>
    /// Seconds since Fire or Deactivate; it grows the trail in flight and bounds the fade while
    /// dying.
    /// </summary>
    private float phaseDuration; 
    private bool isDying;
    private Collider myCollider;
    /// <summary>
    /// Counts down only while the renderer is invisible and is refilled to destroyDelay whenever it
    /// is visible.
    /// </summary>
    private float destroyTimer;

    void Awake()
    {
        Setup();

        if(targetTag == "Player"){
            myObj.layer = 8;
        }
    }

    void Update()
    {
        phaseDuration += Time.deltaTime;

        if(!isDying)
        {
            // Trail time follows phaseDuration up to trailDuration, so with trailDuration 0.5 the
            // trail is 0.2 s long 0.2 s after Fire, regrowing after the dying phase shrank it.
            if(myTrail.time < myType.trailDuration){ myTrail.time = Mathf.Min(phaseDuration, myType.trailDuration); }

            //Pulse Perspective Fake
            if(pulseAmount != 0){
                spriteTrans.localScale = Vector3.one * (myType.projectileScale + (Utility.TimeSine(pulseFrequency) * pulseAmount));
                myTrail.startWidth = myType.trailWidth + (Utility.TimeSine(pulseFrequency) * pulseAmount);
            }

            if(trajectory == TrajectoryType.Homing)
            {
                // With no object carrying the target tag, a homing shot keeps its current heading.
                if(GameObject.FindGameObjectWithTag(targetTag) != null)
                {
                    Vector3 targetPos;

                    if(targetTag == "Enemy"){
                        targetPos = EnemyPooler.GetClosestEnemyPosition(myTrans.position);
                    }else{
                        targetPos = Player.GetClosestPlayerPosition(myTrans.position);
                    }

                    Vector3 targetDir = Vector3.Normalize(targetPos - myTrans.position);
                    // Turning is capped at PI times turnSpeed radians per second; turnSpeed 0.25
                    // allows about 45 degrees per second.
                    Vector3 newDir = Vector3.RotateTowards(myTrans.forward, targetDir, (Mathf.PI * turnSpeed) * Time.deltaTime, 0.0f);
                    myTrans.LookAt(myTrans.position + newDir);
                }
            }
            else if(trajectory == TrajectoryType.Curve)
            {
                // Heading spins about world Z at 180 times turnSpeed degrees per second, and with
                // constant speed this traces a circle.
                myTrans.RotateAround(myTrans.position, Vector3.forward, 180 * turnSpeed * Time.deltaTime);
            }
            else if(trajectory == TrajectoryType.Sine)
            {
                // The target direction is straight up or down along Y depending on the sine's
                // sign, so steering toward it at the capped rate weaves the path.
                Vector3 targetDir = Vector3.Normalize(new Vector3(0, Utility.TimeSine(turnSpeed), 0));
                Vector3 newDir = Vector3.RotateTowards(myTrans.forward, targetDir, (Mathf.PI * turnSpeed) * Time.deltaTime, 0.0f);
                myTrans.LookAt(myTrans.position + newDir);
            }

            //Move
            myTrans.Translate(Vector3.forward * speed * Time.deltaTime);

            // Deactivates after destroyDelay seconds of continuous invisibility; becoming visible
            // again restores the full delay.
            if(myRend != null && !myRend.isVisible)
            {
                destroyTimer -= Time.deltaTime;
                if(destroyTimer <= 0f)
                {
                    Deactivate();
                }
            }
            else if(myRend != null && destroyTimer < destroyDelay)
            {
                destroyTimer = destroyDelay;
            }
        }
        else if(phaseDuration <= (myType.trailDuration * 5))
        {
            myTrail.time *= 0.95f;
        }
        else
        {
            // Collider and renderer are re-enabled before switching off because Fire does not
            // enable them.
            isDying = false;
            myCollider.enabled = true;
            myRend.enabled = true;
            myObj.SetActive(false);
        }
    }

    public bool CheckTargetTag(string tag)
    {
        if(tag == targetTag){ return true; }
        return false;
    }

    /// <summary>
    /// Takes effect only while currentDamage is above zero, flashing at hitPosition in the weapon
    /// colour before entering the dying phase.
    /// </summary>
    public void Death(Vector3 hitPosition)
    {
        //Only valid on first hit.
        if(currentDamage > 0)
        {
            currentDamage = 0;
            WeaponHitHandler.Flash(hitPosition, myType.colour, hitFlashSize, hitFlashDuration);
            Deactivate();
        }
    }

    private void Deactivate()
    {
        // Resetting phaseDuration makes the fade window in Update count from this moment.
        phaseDuration = 0;
        isDying = true;
        myCollider.enabled = false;
        myRend.enabled = false;
    }

    /// <summary>
    /// Does nothing for a null source; otherwise it reactivates the object through Setup and copies
    /// the source's position and facing.
    /// </summary>
    public void Fire(Transform sourceTrans)
    {
        if(sourceTrans != null)
        {
            isDying = false;
            Setup();
            phaseDuration = 0;
            currentDamage = damage;
            myTrans.position = sourceTrans.position;
            myTrans.LookAt(myTrans.position + sourceTrans.forward);
        }
    }

    /// <summary>
    /// Runs from Awake and every Fire, refilling the off-screen timer and re-reading components. It
    /// needs a WeaponType on the parent and MeshRenderer and TrailRenderer children, and tints
    /// every child renderer with the weapon colour.
    /// </summary>
    private void Setup()
    {
        destroyTimer = destroyDelay;

        myObj = this.gameObject;
        myObj.SetActive(true);
        myTrans = transform;
        myType = myTrans.parent.GetComponent<WeaponType>();
        myRend = myTrans.GetComponentInChildren<MeshRenderer>();
        spriteTrans = myRend.transform;
        myTrail = myTrans.GetComponentInChildren<TrailRenderer>();
        myCollider = collider;

        Renderer[] rends = myTrans.GetComponentsInChildren<Renderer>();
        foreach(Renderer rend in rends){
            rend.material.SetColor("_TintColor", myType.colour);
        }
    }

    public bool GetIsReady()
    {
        // myObj is fetched here in case this runs before Awake has cached it.
        if(myObj == null){ myObj = this.gameObject; }
        if(myObj.activeSelf){
            return false;
        }else{
            return true;
        }
    }
}
