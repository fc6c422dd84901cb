/*
 * A skill projectile that damages enemy and Boss colliders it touches and is removed when it
 * leaves the camera or meets a boss attack.
 */
using UnityEngine;

public class skill1Control : MonoBehaviour
{
    public float dame;

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        // An enemy takes dame but the projectile keeps flying, so one shot can hit several
        // enemies; a Boss hit destroys the projectile.
        if (col.gameObject.tag == "enemy")
        {
            GameObject eff1 = Instantiate(SkillManager.Instance.effSkill1);
            eff1.transform.position = col.transform.position;
            col.gameObject.GetComponent<enemyControl>().hit(dame);

        }
        else if (col.gameObject.CompareTag("Boss"))
        {
            GameObject eff1 = Instantiate(SkillManager.Instance.effUfo);
            eff1.transform.position = col.transform.position;
            col.gameObject.GetComponent<enemyControl>().hit(dame);
            Destroy(gameObject);
        }
        else if (col.CompareTag("BossSkill"))
        {
            Destroy(gameObject);
        }
        else if (col.CompareTag("KameBoss"))
        {
            Destroy(gameObject);
        }
    }
}
