/*
 * Phase for OryxPortal. Its state orbits the owner and calls BeginFiring, which starts one
 * coroutine firing two shotguns in rounds, one toward the centre and one away from it. The
 * Settings object found on wake decides whether the rounds ever end. shotguns must hold at least
 * two entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OryxPortalRotation : Phase
{
    Vector3 center = new Vector3(-0.5f, -2.5f, 0); 
    public Vector3 previousPos;
    private bool started = false;
    private int fireCounter = 0;
    private int finishCounter = 0;
    private Settings settings;

    public void Awake()
    {
        settings = GameObject.FindGameObjectWithTag("SettingsManager").GetComponent<Settings>();
    }

    public override void Tick()
    {
        currentState.Tick();
    }

    public override void OnPhaseEnter()
    {
        SetState(new OryxPortalRotateAndShoot(this, owner));
    }

    public void BeginFiring()
    {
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
            // A round is 13 volleys at fireCounter 0 to 12, then two silent 0.199 s waits at 13
            // and 14. After that the counter resets and finishCounter counts the round.
            if(fireCounter >= 13)
            {
                if(fireCounter >= 14)
                {
                    fireCounter = 0;
                    finishCounter += 1;
                    yield return new WaitForSeconds(0.199f);
                }
                else
                {
                    fireCounter += 1;
                    yield return new WaitForSeconds(0.199f);
                }
                continue; 
            }

            // After six full rounds this is met at fireCounter 9, after nine volleys of the
            // seventh round, unless infinite is on.
            if(finishCounter >=6 && fireCounter >= 9 && settings.infinite != true)
            {
                StopCoroutine("FireShotgun");
            }
            Vector3 towardsCenter = (center - owner.transform.position);
            towardsCenter *= 10000; 
            shotguns[0].GetComponent<Shotgun>().target = towardsCenter;
            shotguns[0].GetComponent<Shotgun>().Fire();
            // Shotgun 1 gets the negated vector, so the two shots leave in opposite directions.
            shotguns[1].GetComponent<Shotgun>().target = -1 * towardsCenter;
            shotguns[1].GetComponent<Shotgun>().Fire();
            yield return new WaitForSeconds(0.199f);
            fireCounter += 1;
        }
    }
}
