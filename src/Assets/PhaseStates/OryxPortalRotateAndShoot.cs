/*
 * Orbit state for OryxPortalRotation. It circles the owner around the same centre at a slower 0.6,
 * records the previous position each frame and asks the phase to fire.
 */
using UnityEngine;

public class OryxPortalRotateAndShoot : State
{
    public OryxPortalRotateAndShoot(Phase phase, Enemy owner) : base(phase, owner) { }
    Vector3 center = new Vector3(-0.5f, -2.5f, 0);
    float angle;
    float speed = 0.6f;
    float radius;
    float timer;

    public override void OnStateEnter()
    {
        // Same seeding as CelestialRotation: the negated signed angle, in radians, makes Rotate's
        // first step start where the owner already stands.
        angle = owner.GetAngleFromDifferentPoint(new Vector3(-0.5f, 2.5f, 0f), owner.transform.position, center);
        angle *= -1;
        angle *= Mathf.Deg2Rad;
        radius = Vector3.Distance(center, owner.transform.position);
    }

    public override void Tick()
    {
        phase.GetComponent<OryxPortalRotation>().previousPos = owner.transform.position;
        angle = owner.Rotate(center, angle, speed, radius);
        IncrementTimer();

        // timer starts at 0, so this holds from the first tick and firing begins at once. The
        // phase's started flag absorbs the repeated calls.
        if(timer >= 0f)
        {
            phase.GetComponent<OryxPortalRotation>().BeginFiring();
        }

    }

    private void IncrementTimer()
    {
        timer += Time.deltaTime;
    }
}
