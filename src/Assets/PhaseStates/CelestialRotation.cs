/*
 * Orbit state for CelestialPhase. It circles the owner around a fixed centre, starting from
 * wherever it stands, and after about two seconds keeps asking the phase to fire.
 */
using UnityEngine;

public class CelestialRotation : State
{
    Vector3 center = new Vector3(-0.5f, -2.5f, 0);
    float angle;
    float speed = 1.5f;
    float radius;
    float timer;
    float rand;

    public CelestialRotation(Phase phase, Enemy owner) : base(phase, owner) { }

    public override void OnStateEnter()
    {
        angle = owner.GetAngleFromDifferentPoint(new Vector3(-0.5f, 2.5f, 0f), owner.transform.position, center);
        // Negating and converting to radians matches Rotate's sine/cosine layout. An owner left of
        // centre gives +90, which becomes minus pi/2, and Rotate places it back on the left.
        angle *= -1;
        angle *= Mathf.Deg2Rad;
        radius = Vector3.Distance(center, owner.transform.position);
        // Shifts the start of firing to between 1.8 and 2.2 seconds.
        rand = Random.Range(-0.2f, 0.2f);
    }

    public override void Tick()
    {
        // Stored before moving so the phase can read this frame's step as the direction of travel.
        phase.GetComponent<CelestialPhase>().previousPos = owner.transform.position;
        angle = owner.Rotate(center, angle, speed, radius);
        IncrementTimer();

        if(timer >= 2f + rand)
        {
            phase.GetComponent<CelestialPhase>().BeginFiring();
        }

    }

    private void IncrementTimer()
    {
        timer += Time.deltaTime;
    }
}
