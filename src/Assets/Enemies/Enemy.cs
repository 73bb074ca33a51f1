/*
 * Base for bosses, with shared movement helpers: straight moves, steps around a circle, and the
 * signed angles that seed a circle's starting angle.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{ 
    public GameObject[] phases;
    public GameObject currentPhase;
    
    public abstract void InitPhase();

    public void MoveStraight(Vector3 destination, float speed)
    {
        transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
    }

    public float Rotate(Vector3 center, float angle, float speed, float radius)
    {
        angle -= speed * Time.deltaTime;
        // Angle 0 sits straight above center. Lowering the angle, as done here, moves the enemy
        // counterclockwise, e.g. from above to the left at minus pi/2.
        Vector3 offset = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * radius;
        transform.position = center + offset;
        return angle;
    }

    public float GetAngleFromDifferentPoint(Vector3 vec1, Vector3 vec2, Vector3 referencePt)
    {
       Vector3 ref_to_vec1 = vec1 - referencePt;
       Vector3 ref_to_vec2 = vec2 - referencePt;

       float angle = GetAngle(ref_to_vec1, ref_to_vec2); //Get angle
       return angle;
    }
    
    public static float GetAngle(Vector2 v1, Vector2 v2)
    {
       // The sign comes from the 2D cross product and is positive when v2 lies counterclockwise of
       // v1, so (0,1) to (-1,0) gives +90. Mathf.Sign treats 0 as positive.
       float sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
       return Vector2.Angle(v1, v2) * sign;    
    }
}
