/*
 * Game options kept across scene loads. While infinite is on, OryxPortalRotation's rounds are
 * never told to stop.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public bool infinite;

    public void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void FlipInfinite()
    {
        infinite = !infinite;
    }
}
