using UnityEngine;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public float timer;
    private Settings settings;

    public void Awake()
    {
        // Requires an object tagged SettingsManager carrying Settings.
        settings = GameObject.FindGameObjectWithTag("SettingsManager").GetComponent<Settings>();

    }
    
    //timer for the winner in boss
    void Update()
    {
        timer += Time.deltaTime;
        //When time reaches 24 seconds, brings to win screen, unless infinite mode is on
        if (timer >= 24 && settings.infinite == false)
        {
            // Fires every frame past 24 seconds until the scene changes.
            SceneManager.LoadScene("Victory");

        }
    }
}
