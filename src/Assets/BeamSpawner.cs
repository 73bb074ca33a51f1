/*
 * Spawns waves of Beam objects around this object's position on a fixed period. Each wave clears
 * the list and then places numPerFire beams one quadrant at a time. Points are drawn at random in
 * the current 90-degree sector and redrawn until CheckLocation accepts them. CheckLocation
 * measures spacing against the list, so the list must hold only the current wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeamSpawner : MonoBehaviour
{
    public List<GameObject> beams = new List<GameObject>();
    public GameObject beamPrefab;
    public float delay = 2f;
    public float fireRadius = 0.0f;
    public int numPerFire = 36;
    public int timesFired = 0;
    public Transform player;
    public int counter = 0;
    public float angle = 0;

    // Start is called before the first frame update
    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        StartCoroutine("Spawner");
    }

    private IEnumerator Spawner()
    {
        while (true)
        {
            FireBeams();
            // The wait covers the beam's own delay, duration and fade, read from the prefab, so
            // the previous wave is gone before the next one spawns.
            yield return new WaitForSeconds(delay + beamPrefab.GetComponent<Beam>().delay + beamPrefab.GetComponent<Beam>().duration + beamPrefab.GetComponent<Beam>().fade);
        }
    }

    private void FireBeams()
    {
        beams.Clear();
        counter = 0;
        angle = 0;
        for (int i = 0; i < numPerFire; i++)
        {
            // Beams are parented here, which Beam.Update relies on to reach player.
            GameObject temp = Instantiate(beamPrefab, transform.position, Quaternion.identity, transform);
            Vector3 coord = ChooseLocation(angle);
            //Where no spot keeps the beams apart, as with a fire radius of 0, takes the last one tried
            int tries = 0;
            while (!CheckLocation(coord) && tries++ < 1000)
            {
                coord = ChooseLocation(angle);
            }
            temp.transform.position = coord;
            beams.Add(temp);
            // With numPerFire 36 this is 9: beams 0 to 9 fill the first quadrant, 10 to 18 the
            // second, 19 to 27 the third and 28 to 35 the fourth.
            if (counter % (numPerFire/4) == 0 && counter != 0)
            {
                angle += 90f * Mathf.Deg2Rad;
            }
            counter++;
        }
    }

    private Vector3 ChooseLocation(float angleRange)
    {
        // Radius and angle are drawn separately, so points are denser toward the centre than near
        // the rim.
        float radius = Random.Range(0f, fireRadius);
        float angle = Random.Range(angleRange, angleRange + (90f * Mathf.Deg2Rad));
        Vector3 coord = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0) + transform.position;
        return coord;
    }

    private bool CheckLocation(Vector3 coord)
    {
        foreach (GameObject beam in beams)
        {
            // Rejects points closer than 1.5 units to any beam already placed in this wave.
            if (Vector3.Distance(coord, beam.transform.position) < 1.5)
            {
                return false;
            }
        }
        // Integer Random.Range excludes the upper bound, so it yields 1 to 99, and 29 of those
        // exceed 70. A point within 7 units of the spawner is therefore turned down about 29
        // percent of the time.
        if (Vector3.Distance(coord, transform.position) < 7f && Random.Range(1, 100) > 70)
        {
            return false;
        }
        return true;
    }
}
