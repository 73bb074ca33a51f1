/*
 * Enemy that on wake spawns its first phase as a child, wiring owner, shotguns and entry state in
 * that order, then ticks that phase every frame.
 */
using UnityEngine;

public class OryxPortal : Enemy
{
    void Awake()
    {
        InitPhase();
    }

    private void Update()
    {
        currentPhase.GetComponent<Phase>().Tick();
    }

    public override void InitPhase()
    {
        currentPhase = Instantiate(phases[0], transform.position, Quaternion.identity, transform);
        currentPhase.GetComponent<Phase>().owner = this;
        currentPhase.GetComponent<Phase>().InitShotguns();
        currentPhase.GetComponent<Phase>().OnPhaseEnter();
    }
}
