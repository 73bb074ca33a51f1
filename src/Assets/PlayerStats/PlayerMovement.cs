/*
 * Moves the player from the bound keys. Update reads each axis as -1, 0 or 1, and FixedUpdate
 * turns that into a Rigidbody2D velocity along the player's own right and up, which follow the
 * camera's rotation. Two child objects are swapped to face left or right.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{
    private Rigidbody2D body;
    private float horizontal;
    private float vertical;
    public float runSpeed = 8.0f;
    private float moveLimiter = 0.7f;
    private KeyManager keyManager;

    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody2D>();
        keyManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<KeyManager>();
    }

    // Update is called once per frame
    void Update()
    {
        horizontal = GetHorizontalMovement();
        vertical = GetVerticalMovement();
    }

    private void FixedUpdate() 
    {
        if(horizontal != 0 && vertical != 0)
        {
            // Diagonal input is scaled so the speed is about 0.7 times root 2, near 0.99 of
            // runSpeed, instead of 1.41.
            horizontal *= moveLimiter;
            vertical *= moveLimiter;
        }

        // Child 0 shows when moving right and child 1 when moving left. With no horizontal input
        // the last facing stays.
        if(horizontal < 0)
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
        else if(horizontal > 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }

        body.velocity = transform.right*horizontal* runSpeed +  transform.up*vertical *runSpeed;
    }

    private int GetHorizontalMovement()
    {
        // Left wins over Right when both are held.
        if(keyManager.GetKey(KeyBindingActions.Left))
        {
            return -1;
        }
        else if(keyManager.GetKey(KeyBindingActions.Right))
        {
            return 1;
        }
        else 
        {
            return 0;
        }
    }


    private int GetVerticalMovement()
    {
        // Down wins over Up when both are held.
        if(keyManager.GetKey(KeyBindingActions.Down))
        {
            return -1;
        }
        else if(keyManager.GetKey(KeyBindingActions.Up))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
