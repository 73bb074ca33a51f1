/*
 * Holds the player's health, which Beam and Bullet subtract from directly. A coroutine adds regen
 * once a second up to maxHealth. Each frame, a health of 0 or less loads the GameOver scene unless
 * godMode is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    public int health;
    public int maxHealth;
    public int regen;
    public bool godMode = false;
    // Start is called before the first frame update
    public void Start()
    {
        StartCoroutine("healthRegen");
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfDead();
    }

    private IEnumerator healthRegen()
    {
        while(true)
        {
            if(health < maxHealth)
            {
                health += regen;
                // Clamps the overshoot, e.g. 95 plus regen 10 with a max of 100 ends at 100.
                if(health > maxHealth)
                {
                    health = maxHealth;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void CheckIfDead()
    {
        if(health <= 0 && godMode != true)
        {
            SceneManager.LoadScene("GameOver");
        }
    }
}
