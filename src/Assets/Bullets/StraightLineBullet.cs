/*
 * Moves straight toward destination and destroys itself once the distance covered reaches range.
 */
using UnityEngine;

public class StraightLineBullet : Bullet
{
    public override void Tick()
    {
        Move();
        if (checkExpiration() == true)
        {
            Destroy(this.gameObject);
        }
    }

    private void Move()
    {
        Vector3 previousPos = this.transform.position;
        this.transform.position = Vector3.MoveTowards(this.transform.position, destination, speed * Time.deltaTime);
        // MoveTowards never passes destination, so the distance only grows while the bullet is
        // short of it.
        distanceTraveled += Vector3.Distance(previousPos, this.transform.position);
    }
}
