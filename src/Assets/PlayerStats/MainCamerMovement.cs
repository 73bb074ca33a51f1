/*
 * Orbits the camera around the player on the rotate keys and turns both camera and player to
 * match, so the view and the player's movement axes stay aligned. rotZ holds the orbit angle in
 * radians, and the reset key sets it back to zero.
 */
using UnityEngine;

public class MainCamerMovement : MonoBehaviour
{
    public Transform player;
    public Vector3 offset = new Vector3(0f, 2.52f , -10f);
    public float radius = 2.52f;
    private float rotZ;
    public float keyboardSensitivity = 50f;
    private Quaternion localRotation;
    private KeyManager keyManager;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        keyManager = GameObject.FindGameObjectWithTag("InputManager").GetComponent<KeyManager>();
    }

    // Update is called once per frame
    void Update()
    {

        // Holding both rotate keys adds and removes the same step in one frame, so rotZ ends where
        // it began.
        if(keyManager.GetKey(KeyBindingActions.RotateLeft))
        {
            rotZ = Rotate(player.position, rotZ, keyboardSensitivity, radius, -1);
        }

        if(keyManager.GetKey(KeyBindingActions.RotateRight))
        {   
            rotZ = Rotate(player.position, rotZ, keyboardSensitivity, radius, 1);
        }
        if(keyManager.GetKey(KeyBindingActions.ResetRotation))
        {   
            rotZ = 0;
            localRotation = Quaternion.Euler(0f, 0f, rotZ);
            transform.rotation = localRotation;
            player.rotation = localRotation;
            // The placement below overwrites this in the same frame.
            transform.position = player.position + new Vector3(0f, radius, -10f);
        }
        
        // Runs every frame. At rotZ 0 the camera sits at the player plus (0, 2.52, 0) from the
        // circle plus offset, which is 5.04 above and 10 back.
        transform.position = new Vector3(Mathf.Sin(rotZ), Mathf.Cos(rotZ), 0) * radius + player.position + offset;
    }

    public float Rotate(Vector3 center, float angle, float speed, float radius, int direction)
    {
        angle += direction * speed * Time.deltaTime;
        Vector3 offset1 = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0) * radius;
        transform.position = center + offset1 + offset;
        // Negative degrees keep the rotation in step with the sine/cosine placement, which moves
        // clockwise as the angle grows.
        transform.rotation =  Quaternion.Euler(0f, 0f, -angle * Mathf.Rad2Deg);
        player.rotation =  Quaternion.Euler(0f, 0f, -angle * Mathf.Rad2Deg);
        return angle;
    }
}
