/*
 * Base for phase behaviours. Phase.SetState runs the exit and enter hooks, and the phase's Tick
 * drives Tick.
 */
using UnityEngine;

public abstract class State
{
    protected Phase phase;
    protected Enemy owner;

    public State(Phase phase, Enemy owner)
    {
        this.phase = phase;
        this.owner = owner;
    }

    public abstract void Tick();

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }
}
