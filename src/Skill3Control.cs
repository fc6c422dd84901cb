/*
 * Delivers player skill damage. On entering an enemy or Boss collider it spawns a hit effect and
 * calls that object's enemyControl.hit with dame. On a bulletskill it spawns an effect and
 * destroys that bullet. It destroys itself on leaving the MainCamera trigger.
 */
using UnityEngine;

public class Skill3Control : MonoBehaviour
{
    public float dame;
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "MainCamera")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Hitting an enemy does not destroy this object, so one projectile can damage each enemy it
    /// passes through.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "enemy")
        {

            var c = Instantiate(SkillManager.Instance.effSkill1);
            c.transform.position = col.transform.position;
            col.gameObject.GetComponent<enemyControl>().hit(dame);

        }
        else if (col.gameObject.CompareTag("Boss"))
        {
            var c = Instantiate(SkillManager.Instance.effUfo);
            c.transform.position = col.transform.position;
            col.gameObject.GetComponent<enemyControl>().hit(dame);

        }
        else if (col.CompareTag("bulletskill"))
        {
            Instantiate(SkillManager.Instance.effSkill1, col.transform.position, Quaternion.identity);
            Destroy(col.gameObject);
        }
    }

}
