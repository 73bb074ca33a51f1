/*
 * Asset listing which KeyCode is bound to each action. KeyManager reads it by action but writes it
 * by array position, so entry order matters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Keybindings",menuName = "Keybindings")]
public class KeyBindings : ScriptableObject
{
    [System.Serializable]
    public class KeybindingCheck
    {
        public KeyBindingActions keyAction;
        public KeyCode keyCode;
    }

    public KeybindingCheck[] keybindingChecks;
}
