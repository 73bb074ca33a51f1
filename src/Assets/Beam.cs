/*
 * Runs one timed hazard spawned by BeamSpawner. A coroutine takes it through waiting, active,
 * faded and destroyed stages. Each frame it copies the player's rotation through its parent
 * spawner, and while active its trigger hurts the player once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Beam : MonoBehaviour
{

    public int damage = 0;
    public float delay = 0f;
    public float duration = 0f;
    public float fade = 0f;
    /// <summary>
    /// Set on the first player hit, so one beam deals damage at most once.
    /// </summary>
    public bool hasCollided = false;
    /// <summary>
    /// Stage index for FireBeam: 0 waiting, 1 active, 2 faded, 3 destroyed.
    /// </summary>
    public int counter = 0;

    public void Awake()
    {
        StartCoroutine("FireBeam");
    }

    public void Update()
    {
        // Needs the parent to carry a BeamSpawner whose player has already been found.
        transform.rotation = transform.parent.GetComponent<BeamSpawner>().player.rotation;
    }

    private IEnumerator FireBeam()
    {
        // Stage 0 waits delay, stage 1 enables the collider and child sprite for duration, stage 2
        // disables them for fade, and stage 3 destroys the object. The spawner's wave period adds
        // up these same three times.
        while (true)
        {
            if (counter == 1)
            {
                GetComponent<CircleCollider2D>().enabled = true;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                counter++;
                yield return new WaitForSeconds(duration);
            }
            else if (counter == 2)
            {
                GetComponent<CircleCollider2D>().enabled = false;
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                counter++;
                yield return new WaitForSeconds(fade);
            }
            else if (counter == 3)
            {
                Destroy(this.gameObject);
                counter++;
                yield return new WaitForSeconds(delay);
            }
            else
            {
                counter++;
                yield return new WaitForSeconds(delay);
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !hasCollided)
        {
            hasCollided = true;
            collision.gameObject.GetComponent<PlayerStats>().health -= damage;
        }
    }
}
