/*
 * Scrolls the object left while the player is alive, jumping it forward by twice size once it
 * passes -size.
 */
using UnityEngine;

public class bgMove : MonoBehaviour
{
    public float speed;
    public float size;
    void Update ()
    {
        if(PlayerControl.die==false)
        {
           transform.Translate(Vector3.left * Time.smoothDeltaTime * speed);
            // Example: with size 10, x = -10.2 jumps to 9.8.
            if (transform.localPosition.x < -size)
              transform.localPosition = new Vector3(transform.localPosition.x + size * 2, transform.localPosition.y, transform.localPosition.z);
        }
    }
}
