/*
 * Base for enemy projectiles. Each frame it turns toward destination and then runs the subclass's
 * Tick, which moves it and adds to distanceTraveled. Touching the player subtracts damage once.
 */
using UnityEngine;

public abstract class Bullet : MonoBehaviour
{
    public int damage = 0;
    public float speed = 0f;
    public float range = 0f;
    public bool hasCollided = false;
    public Vector3 destination;
    public GameObject owner;
    public float distanceTraveled = 0f;

    public abstract void Tick();

    public void Update()
    {
        RotateTowardsTarget();
        Tick();
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Player") && !hasCollided)
        {
            hasCollided = true;
            collision.gameObject.GetComponent<PlayerStats>().health -= damage;
        }
    }

    /// <summary>
    /// True once distanceTraveled reaches range; a range of 0 expires at the first check.
    /// </summary>
    public bool checkExpiration()
    {
        if(distanceTraveled >= range)
        {
            return true;
        }
        return false;
    }

    private void RotateTowardsTarget()
    {
        float rotationSpeed = 1000f;
        float additionalAngle = 0f;

        Vector3 vectorToTarget = destination - transform.position;
        vectorToTarget.Normalize();
        float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle + additionalAngle, Vector3.forward);
        // Slerp clamps its factor to 1, and 1000 times a frame time of about 0.0167 is far above
        // that, so at usual frame rates the turn is immediate.
        transform.rotation = Quaternion.Slerp(transform.rotation, q, rotationSpeed* Time.deltaTime);
    }
}
