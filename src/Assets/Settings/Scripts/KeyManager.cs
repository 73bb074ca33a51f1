/*
 * Looks up and rebinds keys through a shared KeyBindings asset. Movement, camera and label code
 * find it by the InputManager tag and query it by action, and each query scans the bindings for
 * the first entry with that action. Each Assign method stops any running chooser and starts one
 * coroutine that, every frame, writes whichever key is held into a fixed slot of the array. The
 * first instance keeps the static reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first KeyManager to wake; a later one destroys its own game object.
    /// </summary>
    public static KeyManager instance;
    public KeyBindings bindings;
    public void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
    }

    public void AssignUpKey()
    {
        // Stopping all coroutines first means only one chooser listens at a time, so a second
        // button press cancels the first.
        StopAllCoroutines();
        StartCoroutine("ChooseUpKey");
    }

    private IEnumerator ChooseUpKey()
    {
        while(true)
        {
            // Every KeyCode value is polled and the loop does not stop at the first hit, so when
            // several keys are held the last one in enum order is kept.
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    // Slot 0 is written whatever its keyAction is, so which action changes depends
                    // on the asset's entry order.
                    bindings.keybindingChecks[0].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseUpKey");
                }
            }
            // Polls once per frame, after rendering.
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// The remaining pairs repeat this pattern for slots 1 to 6, in method order: down, left,
    /// right, rotate right, rotate left and rotation reset.
    /// </summary>
    public void AssignDownKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseDownKey");
    }
    private IEnumerator ChooseDownKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[1].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseDownKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }
    public void AssignLeftKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseLeftKey");
    }
    private IEnumerator ChooseLeftKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[2].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseLeftKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }
    public void AssignRightKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseRightKey");
    }
    private IEnumerator ChooseRightKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[3].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseRightKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }
    public void AssignRotateRightKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseRotateRightKey");
    }
    private IEnumerator ChooseRotateRightKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[4].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseRotateRightKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }
    public void AssignRotateLeftKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseRotateLeftKey");
    }
    private IEnumerator ChooseRotateLeftKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[5].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseRotateLeftKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }

    public void AssignRotationResetKey()
    {
        StopAllCoroutines();
        StartCoroutine("ChooseRotationResetKey");
    }
    private IEnumerator ChooseRotationResetKey()
    {
        while(true)
        {
            var values = System.Enum.GetValues(typeof(KeyCode));
            foreach(KeyCode k in values)
            {
                if(Input.GetKey(k))
                {
                    bindings.keybindingChecks[6].keyCode = k;
                    Debug.Log(k + " key chosen");
                    StopCoroutine("ChooseRotationResetKey");
                }
            }
            yield return new WaitForEndOfFrame();

        }
    }

    public KeyCode GetKeyForAction(KeyBindingActions keybindingAction)
    {
        foreach(KeyBindings.KeybindingCheck keybindCheck in bindings.keybindingChecks)
        {
            if(keybindCheck.keyAction == keybindingAction)
            {
                return keybindCheck.keyCode;
            }
        }
        // 0 is KeyCode.None, returned when no entry has the action.
        return 0;
    }

    public bool GetKeyDown(KeyBindingActions key)
    {
        // With duplicate entries for one action only the first counts, here and in GetKeyUp and
        // GetKey. An action with no entry reads as not pressed.
        foreach(KeyBindings.KeybindingCheck keybindCheck in bindings.keybindingChecks)
        {
            if(keybindCheck.keyAction == key)
            {
                return Input.GetKeyDown(keybindCheck.keyCode);
            }
        }
        return false;
    }
    public bool GetKeyUp(KeyBindingActions key)
    {
        foreach(KeyBindings.KeybindingCheck keybindCheck in bindings.keybindingChecks)
        {
            if(keybindCheck.keyAction == key)
            {
                return Input.GetKeyUp(keybindCheck.keyCode);
            }
        }
        return false;
    }
    public bool GetKey(KeyBindingActions key)
    {
        foreach(KeyBindings.KeybindingCheck keybindCheck in bindings.keybindingChecks)
        {
            if(keybindCheck.keyAction == key)
            {
                return Input.GetKey(keybindCheck.keyCode);
            }
        }
        return false;
    }
}
