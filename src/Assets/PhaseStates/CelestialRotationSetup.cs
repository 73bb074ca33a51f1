/*
 * Moves the owner at speed 9 to a fixed point, then hands over to CelestialRotation, which starts
 * its orbit from there.
 */
using UnityEngine;

public class CelestialRotationSetup : State
{
    Vector3 destination = new Vector3(3.27f, 3.62f, 0f);
    public CelestialRotationSetup(Phase phase, Enemy owner) : base(phase, owner) { }

    public override void Tick()
    {
        owner.MoveStraight(destination, 9);

        if(ReachedDestination())
        {
            phase.SetState(new CelestialRotation(phase, owner));
        }
    }

    private bool ReachedDestination()
    {
        // MoveTowards lands exactly on destination, so the distance reaches 0 and this test
        // passes.
        return Vector3.Distance(owner.transform.position, destination) <= 0f;
    }
}
