/*
 * Destroys itself after 1.5 seconds; each enemy-tagged collider entering its trigger takes
 * hit(100).
 */
using UnityEngine;

public class effSControl : MonoBehaviour {

  void Start ()
    {
        Destroy(gameObject, 1.5f);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "enemy")
        {
             col.GetComponent<enemyControl>().hit(100);
        }
    }
}
