using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// angleOffsets is shared across all three waves, so it needs one entry per bullet in total. For
/// example, waves of 3, 2 and 4 bullets need 9 offsets, or firing throws partway through.
/// </summary>
public class Shotgun : MonoBehaviour
{
    //target is the target of the mouse
    public Vector3 target;
    //The array for first wave
    public GameObject[] VolleyOne;
    //Delay until the next wave
    public float delayOne;
    //The array for second wave
    public GameObject[] VolleyTwo;
    //Delay until the next wave
    public float delayTwo;
    //The array for final wave
    public GameObject[] VolleyThree;
    //Range of angles
    public float[] angleOffsets;
    //Holder for bullets
    public GameObject bulletHolder;
    //Counts the current wave it is on
    private int volleyCounter;
    //counts the bullets firing, works with the angle lists
    private int bulletCounter;

    public void Start()
    {
        // Requires an object tagged BulletHolder, since every spawned bullet is parented to it.
        bulletHolder = GameObject.FindGameObjectWithTag("BulletHolder");
    }

    public void Update()
    {
        // Needs a parent; the shotgun snaps to it every frame.
        transform.position = transform.parent.position;
        //Waits for it to signal that its is done firing, then sets all parameters to 0
        if (volleyCounter > 2)
        {
            volleyCounter = 0;
            bulletCounter = 0;
            // The coroutine never exits on its own; after the third wave it would keep refiring
            // wave three, so this stop is what ends it.
            StopCoroutine("InitializeBullets");
        }
    }

    public void Fire()
    {
        //will set everything back to 0, if within the middle of firing
        volleyCounter = 0;
        bulletCounter = 0;
        // Both counters must be reset before restarting, or bulletCounter carries over and indexes
        // past angleOffsets.
        StopCoroutine("InitializeBullets");
        //Call to fire. This allows for the delay, as a normal loop cannot handle a delay
        StartCoroutine("InitializeBullets");
    }

    IEnumerator InitializeBullets()
    {
        while (true)
        {
            //Fires the bullets in the first wave
            if (volleyCounter == 0)
            {
                for (int i = 0; i < VolleyOne.Length; i++)
                {
                    //Angle relative to player
                    Quaternion rotation = Quaternion.AngleAxis(angleOffsets[bulletCounter], Vector3.forward);
                    //spawns bullets at a certain rotation with no further delay, then sets the information in the bullets 
                    GameObject spawner = Instantiate(VolleyOne[i], transform.position, rotation, bulletHolder.transform);
                    Bullet bullet = spawner.GetComponent<Bullet>();
                    // Rotates target about the world z axis through the origin, not about the
                    // shotgun.
                    bullet.destination = rotation * target;
                    bulletCounter++;
                }
                volleyCounter++;
                //Delay until the next wave
                yield return new WaitForSeconds(delayOne);
            }
            //Fires the bullets in the second wave
            else if(volleyCounter == 1)
            {
                for (int i = 0; i < VolleyTwo.Length; i++)
                {
                    //Angle relative to player
                    Quaternion rotation = Quaternion.AngleAxis(angleOffsets[bulletCounter], Vector3.forward);
                    //spawns bullets at a certain rotation with no further delay, then sets the information in the bullets 
                    GameObject spawner = Instantiate(VolleyTwo[i], transform.position, rotation, bulletHolder.transform);
                    Bullet bullet = spawner.GetComponent<Bullet>();
                    bullet.destination = rotation * target;
                    bulletCounter++;
                }
                volleyCounter++;
                //Delay until the next wave
                yield return new WaitForSeconds(delayTwo);
            }
            //Fires the bullets in the last wave and ends loop
            else
            {
                for (int i = 0; i < VolleyThree.Length; i++)
                {
                    //Angle relative to player
                    Quaternion rotation =  Quaternion.AngleAxis(angleOffsets[bulletCounter], Vector3.forward);
                    //spawns bullets at a certain rotation with no further delay, then sets the information in the bullets
                    GameObject spawner = Instantiate(VolleyThree[i], transform.position, rotation, bulletHolder.transform);
                    Bullet bullet = spawner.GetComponent<Bullet>();
                    bullet.destination = rotation * target;
                    bulletCounter++;
                }
                volleyCounter++;
                // Waits one frame so Update sees the counter at 3 and stops the loop.
                yield return new WaitForSeconds(0);
            }
            
        }
    }
}
