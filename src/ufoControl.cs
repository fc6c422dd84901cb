/*
 * Moves a UFO between three random lanes and fires a skilufo bullet after each move. The move
 * coroutine tweens to nextpoint and picks a different lane for the next cycle. It idles with
 * animator Condition 0, switches to 1, then spawns the bullet and waits two seconds. Bullet damage
 * copies this UFO's dame, plus 20 when the current map is already COMPLETED.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ufoControl : MonoBehaviour
{
    Vector2 nextpoint;
    public enum Pos
    {
        /// <summary>
        /// top starts at 1, so Random.Range(1, 4), which excludes 4, maps directly onto top, mid or
        /// bot.
        /// </summary>
        top = 1,
        mid,
        bot
    }

    Pos _pos;
    Animator anim;
    void Start()
    {
        _pos = (Pos)Random.Range(1, 4);
        anim = GetComponent<Animator>();
        anim.SetInteger("Condition", 0);
        getPos();
        StartCoroutine("move");
    }
    IEnumerator move()
    {
        while (true)
        {
            // The tween targets the point chosen in the previous cycle, or in Start on the first
            // pass.
            LeanTween.move(gameObject, nextpoint, 0.2f);
            int lane = Random.Range(1, 4);
            // Rerolls until the lane differs; for example, from mid (2) it ends on 1 or 3.
            while (lane == (int)_pos)
            {
                lane = Random.Range(1, 4);
            }
            _pos = (Pos)lane;
            getPos();
            anim.SetInteger("Condition", 0);
            yield return new WaitForSeconds(Random.Range(1f, 1.5f));
            anim.SetInteger("Condition", 1);
            yield return new WaitForSeconds(0.5f);
            GameObject bullet = (GameObject)Instantiate(Resources.Load("skilufo"), new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
            // listDataPlanet is indexed by the positions currentPlanet and currentStage here.
            if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[StageController.Instance.currentStage].state == State.COMPLETED)
            {
                bullet.GetComponent<enemyControl>().dame = gameObject.GetComponent<enemyControl>().dame + 20;
            }
            else
            {
                bullet.GetComponent<enemyControl>().dame = gameObject.GetComponent<enemyControl>().dame;
            }

            // Renamed so the name carries no (Clone) suffix.
            bullet.name = "skilufo";
            yield return new WaitForSeconds(2);
        }
    }
    void getPos()
    {
        // x is random between 4 and 6.3, and y is the fixed lane height.
        if (_pos == Pos.top)
            nextpoint = new Vector2(Random.Range(4f, 6.3f), 1.5f);
        else if (_pos == Pos.mid)
            nextpoint = new Vector2(Random.Range(4, 6.3f), -0.3f);
        else
            nextpoint = new Vector2(Random.Range(4, 6.3f), -2.1f);
    }
}
