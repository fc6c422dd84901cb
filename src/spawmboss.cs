/*
 * Each frame while the player lives, checks whether the UFO count equals the stage's maxUfo and
 * the current stage is the planet's last one. If so, BossAppear is started once. BossAppear shows
 * PanelEff with the boss sound for four seconds, then spawns Boss[0] and loads its health, bullet
 * count and HP bar from the current boss data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SgLib;

public class SpawmBoss : ManualSingletonMono<SpawmBoss>
{
    public static int countboss;
    public GameObject[] Boss;
    public GameObject PanelEff;
    public Sprite[] spr;

    public GameObject sprpar;
    public GameObject sprchil;
    private bool spawnBoss;
    // Use this for initialization
    void Start()
    {
        countboss = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerControl.die == false)
        {
            if (PlayerControl.countUFO == StageController.Instance.stageNow.maxUfo)
            {
                // Stage ids are zero-based, so with 5 stages on the planet, stage id 4 is the
                // last.
                if (StageController.Instance.stageNow.id + 1 == StageController.Instance.listStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count)
                {
                    // spawnBoss is set in the same frame the coroutine starts, so during its six
                    // seconds of waiting no second copy starts.
                    if (GameObject.Find("boss1") == null && spawnBoss == false)
                    {
                        StartCoroutine(BossAppear());
                        spawnBoss = true;
                    }
                }
            }
        }
    }

    private IEnumerator BossAppear()
    {
        yield return new WaitForSeconds(2);
        HienBoss();
        yield return new WaitForSeconds(4);
        PanelEff.SetActive(false);
        var bos = Instantiate(Boss[0], transform.position, Quaternion.identity);
        // Setting the name drops the "(Clone)" suffix that Instantiate adds, so the instance has
        // the prefab's own name.
        bos.name = Boss[0].name;
        var script = bos.GetComponent<enemyControl>();
        var scriptNew = bos.GetComponent<BossControl>();
        countboss += 1;
        scriptNew.countBullet = CharacterData.Instance.currentBoss.listSkill[0].countBullet;
        script.heart = CharacterData.Instance.currentBoss.health;
        GamePlayUIMananger.Instance.hpBarBoss.maxValue = script.heart;
        GamePlayUIMananger.Instance.hpBarBoss.value = script.heart;
        sprpar.SetActive(true);
    }

    private void HienBoss()
    {
        PanelEff.SetActive(true);
        SoundManager.Instance.PlaySound(SoundManager.Instance.listBossSound[StageController.Instance.currentPlanet].begin, true, 1);
    }
}
