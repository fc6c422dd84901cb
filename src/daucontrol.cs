/*
 * Moves left at 3.5 units per second and destroys itself on leaving the camera-tagged trigger.
 */
using UnityEngine;

public class daucontrol : MonoBehaviour
{
    public int numAdd;
    void Update ()
    {
        transform.Translate(Vector3.left * Time.smoothDeltaTime * 3.5f);
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if(col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
}
