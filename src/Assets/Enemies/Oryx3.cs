/*
 * Boss that starts its first phase on wake and ticks it every frame. It copies the player's
 * rotation so it turns with the rotated view.
 */
using UnityEngine;

public class Oryx3 : Enemy
{
    public GameObject player;
    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        InitPhase();
    }

    private void Update()
    {
        currentPhase.GetComponent<Phase>().Tick();
        transform.rotation = player.transform.rotation;
    }

    public override void InitPhase()
    {
        // owner is set before OnPhaseEnter because the states built there keep that reference, and
        // the shotguns exist before any state can fire.
        currentPhase = Instantiate(phases[0], transform.position, Quaternion.identity, transform);
        currentPhase.GetComponent<Phase>().owner = this;
        currentPhase.GetComponent<Phase>().InitShotguns();
        currentPhase.GetComponent<Phase>().OnPhaseEnter();
    }
}
