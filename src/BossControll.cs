/*
 * Drives a boss that hops among three lanes and attacks in an endless coroutine. Start picks a
 * lane and starts move. Each pass tweens to the point chosen on the previous pass, then picks a
 * different lane through getPos for the next one. It then fires one of three skills whose prefabs
 * and damage come from the current planet, stage and boss data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type)
    {
    }
}

public class BossControl : MonoBehaviour
{
    Vector2 nextpoint;
    public enum Pos
    {
        top = 1, mid = 2, bot = 3
    };
    public int countBullet;
    public GameObject target;
    public GameObject[] eff;
    Pos _pos;
    Animator anim;
    public float timemove = 3f;
    // Use this for initialization
    void Start()
    {
        // Random.Range with ints excludes the upper bound, so this yields 1 to 3, exactly the enum
        // values.
        _pos = (Pos)Random.Range(1, 4);
        getPos();
        anim = GetComponent<Animator>();
        anim.SetInteger("Condition", 0);
        StartCoroutine("move");
    }
    IEnumerator move()
    {
        while (true)
        {
            // countboss at 6 or more shortens the pause to 1.3 seconds, and 4 or 5 to 1.8; below 4
            // the current value is kept, so a lowered value stays.
            if(SpawmBoss.countboss>=6)
            {
                timemove = 1.3f;
            }
            else if(SpawmBoss.countboss >= 4)
            {
                timemove = 1.8f;
            }    
            // Goes to the point computed on the previous pass or in Start, then picks the next one
            // below.
            LeanTween.move(gameObject, nextpoint, 0.2f);
            int lane = Random.Range(1, 4);
            // Rerolls until the lane differs, so the boss changes lane on every pass.
            while (lane == (int)_pos)
            {
                lane = Random.Range(1, 4);
            }
            _pos = (Pos)lane;
            getPos();
            // numAnim runs from 0 to 9. Values 0-4 (half the time) fire a volley of skill 0, 5-7
            // spawn skill 1 beside the target, and 8-9 drop skill 2 on the target.
            int numAnim = Random.Range(0, 10);
            if (numAnim <= 4)
            {
                anim.SetInteger("Condition", 2);
                yield return new WaitForSeconds(1.0f);
                // rd is countBullet or countBullet+1, and the loop fires rd+1 bullets that each
                // deal damage/rd; with rd 3 and damage 30, four bullets deal 10 each.
                int rd = Random.Range(countBullet,countBullet+2);
                for(int i =0;i<=rd;i++)
                {
                    GameObject bullet =Instantiate(SkillManager.Instance.listSkillBoss[StageController.Instance.currentPlanet].skill[0], new Vector2(transform.position.x, transform.position.y + Random.Range(-0.3f, 0.3f)), Quaternion.identity);
                    bullet.GetComponent<SpriteRenderer>().sortingOrder = i;
                    bullet.name = "skilufo";
                    // A completed stage adds 10% to the total before the split, so 30 becomes 33.
                    if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[StageController.Instance.currentStage].state == State.COMPLETED)
                    {
                        bullet.GetComponent<enemyControl>().dame = (float)(CharacterData.Instance.currentBoss.listSkill[0].damage + 0.1 * CharacterData.Instance.currentBoss.listSkill[0].damage)/ rd;
                    }
                    else
                    {
                        bullet.GetComponent<enemyControl>().dame = CharacterData.Instance.currentBoss.listSkill[0].damage / rd;
                    }
                    yield return new WaitForSeconds(0.04f);
                }

                anim.SetInteger("Condition", 0);
            }
            else if (numAnim>4 && numAnim < 8)
            {
                anim.SetInteger("Condition", 1);
                yield return new WaitForSeconds(1.0f);
                // Placed 0.6 units left of the target and removed after half a second.
                GameObject bullet = Instantiate(SkillManager.Instance.listSkillBoss[StageController.Instance.currentPlanet].skill[1], new Vector2(target.transform.position.x-0.6f, target.transform.position.y), Quaternion.identity);
                if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[StageController.Instance.currentStage].state == State.COMPLETED)
                {
                    bullet.GetComponent<SkillBossKame>().dame = (float)(CharacterData.Instance.currentBoss.listSkill[1].damage + CharacterData.Instance.currentBoss.listSkill[1].damage * 0.1);
                }
                else
                {
                    bullet.GetComponent<SkillBossKame>().dame = CharacterData.Instance.currentBoss.listSkill[1].damage;
                }
                yield return new WaitForSeconds(0.04f);
                Destroy(bullet, 0.5f);
                anim.SetInteger("Condition", 0);
            }
            else
            {
                anim.SetInteger("Condition", 3);
                yield return new WaitForSeconds(1.0f);
                GameObject bullet =Instantiate(SkillManager.Instance.listSkillBoss[StageController.Instance.currentPlanet].skill[2], target.transform.position, Quaternion.identity);
                if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[StageController.Instance.currentStage].state == State.COMPLETED)
                {
                    // Skill 2 gets a 20% bonus on completed stages, double the 10% of the other
                    // skills.
                    bullet.GetComponent<enemyControl>().dame = (float)(CharacterData.Instance.currentBoss.listSkill[2].damage + CharacterData.Instance.currentBoss.listSkill[2].damage * 0.2);
                }
                else
                {
                    bullet.GetComponent<enemyControl>().dame = CharacterData.Instance.currentBoss.listSkill[2].damage;
                }
                yield return new WaitForSeconds(0.04f);
                
                anim.SetInteger("Condition", 0);
            }
            // Rest before the next hop, on top of the one-second windup each attack already waits.
            yield return new WaitForSeconds(timemove);
        }
    }

    private void getPos()
    {
        // x is random between 3.9 and 6; y is fixed per lane at 1.5, -0.3 or -2.1.
        if (_pos == Pos.top)
            nextpoint = new Vector2(Random.Range(3.9f, 6f), 1.5f);
        else if (_pos == Pos.mid)
            nextpoint = new Vector2(Random.Range(3.9f, 6f), -0.3f);
        else
            nextpoint = new Vector2(Random.Range(3.9f, 6f), -2.1f);
    }

}
