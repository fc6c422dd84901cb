/*
 * Destroys any bulletskill-tagged object that enters this trigger.
 */
using UnityEngine;

public class skillufoControl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("bulletskill"))
        {
            Destroy(col.gameObject);
        }
    }
}
