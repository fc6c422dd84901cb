/*
 * Moves an enemy left and handles damage, contact with the player, death effects, drops and
 * counters. hit lowers heart, pauses movement for 0.3 seconds and, on the first drop to zero or
 * below, destroys the object and may drop a coin. It then runs one branch chosen by the object's
 * name or tag. The ufo1 branch counts UFO kills and, once the stage's maxUfo is reached on any
 * stage but the planet's last, unlocks the next stage and calls GoNextStage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgLib;

public class enemyControl : MonoBehaviour
{
    public int TypeEnemy;
    public float Speed;
    public float dame;
    /// <summary>
    /// Remaining health; for a Boss-tagged enemy each hit also copies it to the boss HP bar.
    /// </summary>
    public float heart;
    bool move = true;
    bool dead;

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            // Multiplying by delta time keeps the leftward speed independent of frame rate;
            // Translate moves in local space.
            transform.Translate(Vector3.left * Time.smoothDeltaTime * Speed);
        }
    }

    public void hit(float damehit)
    {
        heart -= damehit;
        if (transform.CompareTag("Boss"))
        {
            GamePlayUIMananger.Instance.hpBarBoss.value = heart;
            Debug.Log(GamePlayUIMananger.Instance.hpBarBoss.value);
        }
        move = false;
        // Each hit schedules its own backmove call, so movement resumes 0.3 seconds after the
        // earliest pending hit.
        Invoke("backmove", 0.3f);

        // dead stops a second death run when another hit lands before Destroy takes effect at the
        // end of the frame.
        if (heart <= 0 && !dead)
        {
            dead = true;
            Instantiate(SkillManager.Instance.effShitBay, transform.position, Quaternion.identity);
            Destroy(gameObject);
            // The integer Random.Range excludes 100, so 0 to 29 gives a 30 percent chance of a
            // coin worth 2.
            int rate = Random.Range(0, 100);
            if (rate < 30)
            {
                GameObject coin = Instantiate(SkillManager.Instance.coin);
                coin.transform.position = transform.position;
                coin.GetComponent<daucontrol>().numAdd = 2;
            }
            // Instantiated copies get a (Clone) suffix, so these names match only objects renamed
            // after spawning, as ufoControl does with its bullet.
            if (name == "boss1")
            {
                SoundManager.Instance.PlaySound(SoundManager.Instance.listBossSound[StageController.Instance.currentPlanet].dead, true, 1f);
                Instantiate(SkillManager.Instance.effBossDied, transform.position, Quaternion.identity);
                GameObject sb = Instantiate(Resources.Load("coinsbig"), transform.position, Quaternion.identity) as GameObject;
                // The boss coin value and the death sound are both chosen by the currentPlanet
                // index.
                sb.GetComponent<daucontrol>().numAdd = (int)CharacterData.Instance.dataBoss.listBoss[StageController.Instance.currentPlanet].coin;
                PlayerControl.countBossdie += 1;
            }
            else if (name == "ufo1")
            {
                Instantiate(SkillManager.Instance.effUfo, transform.position, Quaternion.identity);
                PlayerControl.countUFO += 1;
                // Example: with maxUfo 5 on stage 1 of 3, the fifth kill advances; on stage 2 of
                // 3, stageNow.id + 1 equals 3, so nothing happens here.
                if (PlayerControl.countUFO == StageController.Instance.stageNow.maxUfo
                    && StageController.Instance.stageNow.id + 1 != StageController.Instance.listStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count)
                {
                    GamePlayUIMananger.Instance.callSpawn = true;
                    StageController.Instance.UnlockNextStageOnList(StageController.Instance.currentPlanet, StageController.Instance.currentStage);
                    StageController.Instance.GoNextStage();
                }


            }
            else if (transform.CompareTag("Boss"))
            {
                Instantiate(SkillManager.Instance.effBossDied, transform.position, Quaternion.identity);

              
            }
            else
            {
                // Objects tagged enemy get no extra effect; the others load a Resources prefab
                // named eff plus the object's name.
                if (transform.CompareTag("enemy")) { }
                   else
                    Instantiate(Resources.Load("eff" + name), transform.position, Quaternion.identity);
            }

            // Counted for every kind of death, including bosses and UFOs.
            PlayerControl.countEnemy += 1;
        }
    }
    /// <summary>
    /// Waits five seconds, shows the win panel, then shows an interstitial and requests the next
    /// one.
    /// </summary>
    IEnumerator PushWiningPanel()
    {
        yield return new WaitForSeconds(5);
        GamePlayUIMananger.Instance.winPanel.SetActive(true);
        AdmobSetting.instance.showinterstitial();
        AdmobSetting.instance.reqestInterstitial();



    }
    void backmove()
    {
        move = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == ("Player"))
        {
            // The enemy is removed on contact, then the player's heart drops by dame and the
            // health slider mirrors the new value.
            Destroy(gameObject);
            Instantiate(Resources.Load("effng"), transform.position, Quaternion.identity);
            PlayerControl.Instance.heart -= dame;
            GamePlayUIMananger.Instance.healthPlayerSld.value = PlayerControl.Instance.heart;

        }


    }
    void OnTriggerExit2D(Collider2D col)
    {
        // Leaving the MainCamera-tagged collider removes the enemy.
        if (col.gameObject.tag == ("MainCamera"))
        {
            Destroy(gameObject);
        }
    }
}
