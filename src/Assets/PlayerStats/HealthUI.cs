using UnityEngine;
using UnityEngine.UI;

public class HealthUI : MonoBehaviour
{
    public Text healthText;
    public Slider healthSlider;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        healthText.text = player.GetComponent<PlayerStats>().health.ToString() + "/" + player.GetComponent<PlayerStats>().maxHealth.ToString();
        // Float casts make 50/100 give 0.5 rather than integer 0.
        healthSlider.value = (float) player.GetComponent<PlayerStats>().health / (float) player.GetComponent<PlayerStats>().maxHealth;
    }
}
