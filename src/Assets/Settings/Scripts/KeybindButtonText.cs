/*
 * Each frame labels a button with its parent object's name and the key bound to action, e.g. Up:
 * W, showing None when unbound.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeybindButtonText : MonoBehaviour
{

    public Text text;
    public KeyBindingActions action;
    private KeyManager keyManager;

    private void Awake()
    {
        keyManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<KeyManager>();
    }

    private void Update()
    {
        text.text = gameObject.transform.parent.name + ": " + keyManager.GetKeyForAction(action);
    }
}
