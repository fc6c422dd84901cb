/*
 * On each enable, gives the sprite one of two fixed tints, chosen by whether the parent
 * PlayerControl's _sai is nor.
 */
using UnityEngine;

public class effKamecontrol : MonoBehaviour
{
    void OnEnable()
    {
        // Requires the parent to carry a PlayerControl.
        if (transform.parent.GetComponent<PlayerControl>()._sai == PlayerControl.saiyan.nor)
        {
            GetComponent<SpriteRenderer>().color = new Color(0.76f, 0.89f, 1f, 1);
        }
        else
        {
            GetComponent<SpriteRenderer>().color = new Color(1f, 0.75f, 0.3f, 1);
        }
    }
}
