/*
 * Phase that starts in CelestialRotationSetup. Once the orbit state calls BeginFiring, it fires
 * its first shotgun every 0.4 seconds along the owner's direction of travel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CelestialPhase : Phase
{
    public Vector3 previousPos;
    private bool started = false;

    public override void Tick()
    {
        currentState.Tick();
    }

    public override void OnPhaseEnter()
    {
        SetState(new CelestialRotationSetup(this, owner));
    }

    public void BeginFiring()
    {
        // started ensures the repeated calls from the state's Tick start only one coroutine.
        if(!started)
        {
            StartCoroutine("FireShotgun");
        }
        started = true;
    }

    private IEnumerator FireShotgun()
    {
        while(true)
        {
            // Current position minus the one the state stored before this frame's Rotate step,
            // which is the last orbit step, scaled up before being given as the target.
            Vector3 der = (owner.transform.position - previousPos);
            der *= 10000;
            shotguns[0].GetComponent<Shotgun>().target = der;
            shotguns[0].GetComponent<Shotgun>().Fire();
            yield return new WaitForSeconds(0.4f);
        }
    }
}
