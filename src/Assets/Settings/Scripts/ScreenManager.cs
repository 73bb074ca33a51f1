/*
 * Switches the settings menu between its main, keybinding and resolution panels. The sub-panel
 * methods hide only the main panel, so MainScreen is what closes both sub-panels.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{

    public GameObject mainScreen;
     public GameObject keybindScreen;
    public GameObject resolutionScreen;

    public void ResolutionScreen()
    {
        mainScreen.SetActive(false);
        resolutionScreen.SetActive(true);
    }

    public void MainScreen()
    {
        mainScreen.SetActive(true);
        keybindScreen.SetActive(false);
        resolutionScreen.SetActive(false);
    }

    public void KeybindScreen()
    {
        mainScreen.SetActive(false);
        keybindScreen.SetActive(true);
    }

    
}
