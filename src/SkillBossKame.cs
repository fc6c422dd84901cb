/*
 * A boss projectile with its own health. On touching the Player it subtracts dame from
 * PlayerControl's heart, updates the health slider and destroys itself. A bulletskill hitting it
 * is destroyed, and it is removed when it leaves the camera trigger.
 */
using UnityEngine;

public class SkillBossKame : MonoBehaviour
{
    public int TypeEnemy;
    public float dame;
    public float heart;
    /// <summary>
    /// Called with damage taken; for example, heart 30 hit three times for 10 is destroyed on the
    /// third hit.
    /// </summary>
    public void hit(float damehit)
    {
        heart -= damehit;
        if (heart <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            Debug.Log("Got Player");
            PlayerControl.Instance.heart -= dame;
            GamePlayUIMananger.Instance.healthPlayerSld.value = PlayerControl.Instance.heart;
            Destroy(gameObject);
        }
        else if (col.CompareTag("bulletskill"))
        {
            Instantiate(SkillManager.Instance.effShitBay, transform.position, Quaternion.identity);
            Destroy(col.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
}
