/*
 * Drives a shield's collider, scale and "_TintColor" tint, and decides through Damage whether a
 * hit gets through, with 0 meaning blocked and 1 meaning passed. Update runs one of three modes
 * each frame: infinite, timed invulnerability, or charges with an opacity that fades in while
 * charges exist and out when none remain. Blocked hits queue nudges, whose summed curve values
 * briefly brighten and shrink the shield.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShieldHandler : MonoBehaviour
{
    /// <summary>
    /// Flipped by ToggleInvulnerability; it blocks every hit without consuming time or charges.
    /// </summary>
    public bool isInfinite;
    /// <summary>
    /// Charges; each hit taken at full opacity removes one.
    /// </summary>
    public int shieldAmount;
    /// <summary>
    /// Lifetime of a nudge in seconds; a nudge's age divided by this is the curve input from 0 to
    /// 1.
    /// </summary>
    public float nudgeDuration = 0.25f;
    public Transform shieldTransform;
    public AnimationCurve nudgeCurve;

    /// <summary>
    /// Opacity is the 0–1 fade of the charge shield, and a change from previousOpacity triggers the
    /// scale and tint redraw.
    /// </summary>
    private float previousOpacity, opacity = 0.1f;
    private SphereCollider shieldCollider;
    public Color shieldColour, invulnerabilityColour;
    private Vector3 startScale;
    /// <summary>
    /// Ages in seconds of recent blocked hits.
    /// </summary>
    private List<float> nudges;
    private float currentNudge;
    private Transform rootTrans;
    /// <summary>
    /// Seconds of invulnerability left; Invulnerability adds to it.
    /// </summary>
    private float invulnerabilityTime;

	void Awake ()
    {
        rootTrans = transform.root;
        nudges = new List<float>();
        startScale = shieldTransform.localScale;
        shieldCollider = shieldTransform.GetComponent<SphereCollider>();

        Renderer[] rends = shieldTransform.GetComponentsInChildren<Renderer>();
        foreach(Renderer rend in rends){
            rend.material.SetColor("_TintColor", shieldColour);
        }
    }

	void Update ()
    {
        // Taken before this frame's change so the redraw below runs only on frames where opacity
        // moved.
        previousOpacity = opacity;

        if(isInfinite)
        {
            // Scaled by 0.25 and clamped to 0–1, so two nudges at curve value 1 give 0.5: each
            // tint channel rises by 0.5 and the scale drops one unit per axis.
            currentNudge = Mathf.Clamp(NudgeForce() * 0.25f, 0, 1);

            if(currentNudge > 0)
            {
                Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                foreach(Renderer renderer in rendsChange){
                    renderer.material.SetColor("_TintColor", new Color(invulnerabilityColour.r + currentNudge, invulnerabilityColour.g + currentNudge, invulnerabilityColour.b + currentNudge, invulnerabilityColour.a + currentNudge));
                }
                shieldTransform.localScale = startScale - Vector3.one * currentNudge * 2;
            }

            // Adds a small wobble, 0.005 times the sine value, to the scale left by this frame.
            shieldTransform.localScale += Vector3.one * 0.005f * Utility.TimeSine(1);
        }
        else if(invulnerabilityTime > 0)
        {
            currentNudge = Mathf.Clamp(NudgeForce() * 0.25f, 0, 1);

            if(currentNudge > 0)
            {
                Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                foreach(Renderer renderer in rendsChange){
                    renderer.material.SetColor("_TintColor", new Color(invulnerabilityColour.r + currentNudge, invulnerabilityColour.g + currentNudge, invulnerabilityColour.b + currentNudge, invulnerabilityColour.a + currentNudge));
                }
                shieldTransform.localScale = startScale - Vector3.one * currentNudge * 2;
            }

            shieldTransform.localScale += Vector3.one * 0.005f * Utility.TimeSine(1);

            // Clamped so the timer stops at zero instead of going negative.
            invulnerabilityTime = Mathf.Max(invulnerabilityTime - Time.deltaTime, 0);
            // Over the last 0.2 seconds the tint fades to transparent, or to the shield colour
            // while charges remain. For example, 0.1 seconds left gives half the invulnerability
            // colour.
            if(invulnerabilityTime <= 0.2f)
            {
                Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                foreach(Renderer renderer in rendsChange){
                    renderer.material.SetColor("_TintColor", Color.Lerp(shieldAmount > 0 ? shieldColour : new Color(0, 0, 0, 0), invulnerabilityColour, invulnerabilityTime / 0.2f));
                }

                // Runs in the single frame the timer reaches zero with no charges, since later
                // frames skip this branch.
                if(invulnerabilityTime <= 0 && shieldAmount <= 0)
                {
                    shieldCollider.enabled = false;
                    AudioHandler.DeActivateShield(shieldTransform.position);
                }
            }
        }
        else
        {
            if(shieldAmount > 0)
            {
                // Opacity rises by 4 per second, reaching 1 from 0 in 0.25 s; until then Damage
                // blocks hits without using a charge.
                if(opacity < 1){
                    opacity = Mathf.Min(opacity + (Time.deltaTime * 4), 1);
                }

                currentNudge = Mathf.Clamp(NudgeForce() * 0.25f, 0, 1);

                if(currentNudge > 0)
                {
                    Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                    foreach(Renderer renderer in rendsChange){
                        renderer.material.SetColor("_TintColor", new Color(shieldColour.r + currentNudge, shieldColour.g + currentNudge, shieldColour.b + currentNudge, shieldColour.a + currentNudge));
                    }
                    shieldTransform.localScale = startScale - Vector3.one * currentNudge * 2;
                }

                shieldTransform.localScale += Vector3.one * 0.005f * Utility.TimeSine(1);
            }
            else if(opacity > 0)
            {
                opacity = Mathf.Max(opacity - (Time.deltaTime * 4), 0);
            }

            if(previousOpacity != opacity)
            {
                if(shieldAmount <= 0){
                    // With no charges the shield swells as it fades, so opacity 0.5 gives 1.125
                    // times the start scale. With charges it grows from 0.75 times to full size.
                    shieldTransform.localScale = Vector3.Lerp(startScale * 1.25f, startScale, opacity);
                    Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                    foreach(Renderer renderer in rendsChange){
                        renderer.material.SetColor("_TintColor", Color.Lerp(new Color(0, 0, 0, 0), shieldColour + (Color.white * opacity), opacity));
                    }
                }else{
                    shieldTransform.localScale = Vector3.Lerp(startScale * 0.75f, startScale, opacity);
                    Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
                    foreach(Renderer renderer in rendsChange){
                        renderer.material.SetColor("_TintColor", Color.Lerp(new Color(0, 0, 0, 0), shieldColour, opacity));
                    }
                }
            }
        }
	}

    /// <summary>
    /// Tint, collider and scale are reset only when no invulnerability is running, and durations
    /// stack, so 1 s left plus 2 gives 3.
    /// </summary>
    public void Invulnerability(float duration)
    {
        if(invulnerabilityTime <= 0f)
        {
            Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in rendsChange){
                renderer.material.SetColor("_TintColor", invulnerabilityColour);
            }
            shieldCollider.enabled = true;
            shieldTransform.localScale = startScale;
        }
        AudioHandler.ActivateShield(shieldTransform.position);

        invulnerabilityTime += duration;
    }

    /// <summary>
    /// Drops all charges and opacity, then grants 2 s of invulnerability; when it ends with no
    /// charges, the collider turns off.
    /// </summary>
    public void Respawn()
    {
        opacity = 0;
        shieldAmount = 0;
        Invulnerability(2);
    }

    /// <summary>
    /// The first charge added to an empty shield re-enables the collider and plays the activation
    /// sound; opacity then fades in through Update.
    /// </summary>
    public void Increase(int amount = 1)
    {
        if(shieldAmount <= 0)
        {
            if(!shieldCollider.enabled)
            {
                shieldCollider.enabled = true;
                shieldTransform.localScale = startScale;
            }
            AudioHandler.ActivateShield(shieldTransform.position);
        }

        shieldAmount += amount;
    }

    /// <summary>
    /// Ignores opacity, so a shield still fading in reports that it blocks.
    /// </summary>
    public bool GetBlockStatus()
    {
        if(isInfinite){ return true; }
        if(invulnerabilityTime > 0){ return true; }

        if(shieldAmount > 0){
            return true;
        }else{
            return false;
        }
    }

    public int Damage()
    {
        //Handling damage for infinite and invulnerable
        if(isInfinite || invulnerabilityTime > 0)
        {
            // Blocked without using a charge; only a nudge is queued.
            nudges.Add(0);

            AudioHandler.ShieldHit(shieldTransform.position);
            return 0;
        }

        //If shield is transitioning, just return no damage
        if(opacity < 1 && shieldAmount > 0)
        {
            AudioHandler.ShieldHit(shieldTransform.position);
            return 0;
        }

        //So, it's not infinite and isn't transitioning; a charge must remain
        if(opacity == 1 && shieldAmount > 0)
        {
            // The last charge turns the collider off and emits a ring at the root instead of
            // queuing a nudge.
            if(shieldAmount == 1)
            {
                if(shieldCollider.enabled){
                    shieldCollider.enabled = false;
                }
                AudioHandler.ShieldHit(shieldTransform.position);
                AudioHandler.DeActivateShield(shieldTransform.position);
                WeaponHitHandler.EmitRing(rootTrans.position, shieldColour, 5.0f, 1.0f);
            }
            else
            {
                AudioHandler.ShieldHit(shieldTransform.position);
                nudges.Add(0);
            }

            shieldAmount--;
            return 0;
        }

        // Reached with no charges, also in the frame the last one broke (opacity still 1).
        return 1;
    }

    public void ToggleInvulnerability()
    {
        isInfinite = !isInfinite;

        if(isInfinite)
        {
            shieldCollider.enabled = true;
            Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in rendsChange){
                renderer.material.SetColor("_TintColor", invulnerabilityColour);
            }
            AudioHandler.ActivateShield(shieldTransform.position);
        }
        else
        {
            // Timed invulnerability or charges keep the shield up.
            shieldCollider.enabled = GetBlockStatus();
            Renderer[] rendsChange = shieldTransform.GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in rendsChange){
                // Tint priority: invulnerability colour, then shield colour if charges remain,
                // otherwise black.
                renderer.material.SetColor("_TintColor", invulnerabilityTime > 0 ? invulnerabilityColour : shieldAmount > 0 ? shieldColour : Color.black);
            }
            AudioHandler.DeActivateShield(shieldTransform.position);
        }
    }

    /// <summary>
    /// Sums the curve at each nudge's normalised age before ageing it, so with nudgeDuration 0.25 a
    /// nudge aged 0.1 reads the curve at 0.4. A nudge is dropped once it is older than
    /// nudgeDuration.
    /// </summary>
    private float NudgeForce()
    {
        float ret = 0;
        for(int i = 0; i < nudges.Count; i++)
        {
            ret += nudgeCurve.Evaluate(nudges[i] / nudgeDuration);
            nudges[i] += Time.deltaTime;

            if(nudges[i] > nudgeDuration)
            {
                nudges.RemoveAt(i);
            }
        }

        return ret;
    }
}
