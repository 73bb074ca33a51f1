/*
 * Applies fixed resolutions and toggles fullscreen. width and height remember the last size
 * applied, so a toggle keeps it.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour
{
    public bool fullscreen = true;
    public int width;
    public int height;

    public void Start()
    {
        // Seeds the remembered size from the current screen, so toggling before any preset
        // reapplies it.
        width = Screen.width;
        height = Screen.height;
    }

    public void SetFullscreen()
    {
        if(fullscreen == true)
        {
            fullscreen = false;
        }
        else if(fullscreen == false)
        {
            fullscreen = true;
        }
        // Reapplies the remembered size with the new mode, since SetResolution takes both at once.
        Screen.SetResolution(width, height, fullscreen);
    }

    public void Set1920x1080()
    {
        // Each preset keeps the current fullscreen mode and records its size for later toggles.
        Screen.SetResolution(1920, 1080, fullscreen);
        width = 1920;
        height = 1080;
    }
    public void Set1680x1050()
    {
        Screen.SetResolution(1680, 1050, fullscreen);
        width = 1680;
        height = 1050;
    }
    public void Set1536x864()
    {
        Screen.SetResolution(1536, 864, fullscreen);
        width = 1536;
        height = 864;
    }
    public void Set1440x900()
    {
        Screen.SetResolution(1440, 900, fullscreen);
        width = 1440;
        height = 900;
    }
    public void Set1366x768()
    {
        Screen.SetResolution(1366, 768, fullscreen);
        width = 1366;
        height = 768;
    }


}
