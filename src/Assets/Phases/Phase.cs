/*
 * Base for boss phases. A phase lives as a child of its enemy and follows its position each frame.
 * It owns the shotguns it spawns and switches states through SetState.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Phase : MonoBehaviour
{
    public Enemy owner;
    public List<GameObject> shotguns = new List<GameObject>();
    public GameObject[] shotgunPrefabs;
    public State currentState;

    public abstract void Tick();

    public void Update()
    {
        this.transform.position = this.transform.parent.position;
    }

    public virtual void OnPhaseEnter()
    {
    }
    public virtual void OnPhaseExit()
    {
    }
    /// <summary>
    /// Either state may be null. The old one exits before the new one is stored and entered.
    /// </summary>
    public void SetState(State state)
    {
        if (currentState != null)
        {
            currentState.OnStateExit();
        }
        currentState = state;
        if (currentState != null)
        {
            currentState.OnStateEnter();
        }
    }

    public void InitShotguns()
    {
        // Each call appends one shotgun per prefab, parented here, so after a single call
        // shotguns[i] matches shotgunPrefabs[i].
        for(int i = 0; i < shotgunPrefabs.Length; i++)
        {
            shotguns.Add(Instantiate(shotgunPrefabs[i], transform.position, Quaternion.identity, transform));
        }
    }
}
