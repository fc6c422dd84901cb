/*
 * After a 3-second delay, spawns ground enemies in a loop until GamePlayUIMananger.callSpawn
 * becomes true, as long as the shared UFO count stays under the stage's maxUfo. Each enemy is one
 * of two prefabs for the current planet, placed at one of this object's first three children. Its
 * damage, health and speed are then scaled. The spawn total is copied to StageController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpawmEnemy : MonoBehaviour
{
    public GameObject[] Enemy;
    public GameObject[] Enemy2;
    public int numEnemy;
    private int maxEnemy;
    // Use this for initialization
    void Start()
    {
        StartCoroutine("spawm");
    }

    private IEnumerator spawm()
    {
        yield return new WaitForSeconds(3);
        numEnemy = 0;
        if (PlayerControl.die)
        {
            StopAllCoroutines();
        }
        while (!GamePlayUIMananger.Instance.callSpawn)
        {
            if (PlayerControl.countUFO < StageController.Instance.stageNow.maxUfo)
            {
                int kind = Random.Range(0, 2);
                GameObject enemy;
                if (kind == 0)
                {
                    enemy = Instantiate(Enemy[StageController.Instance.currentPlanet], transform.GetChild(Random.Range(0, 3)).position, Quaternion.identity);
                }
                else
                {
                    enemy = Instantiate(Enemy2[StageController.Instance.currentPlanet], transform.GetChild(Random.Range(0, 3)).position, Quaternion.identity);
                }
                enemyControl script = enemy.GetComponent<enemyControl>();
                float planet = StageController.Instance.currentPlanet + 1;
                float stage = StageController.Instance.currentStage + 1;
                // Both stats are multiplied by 1 + planet + 0.05 × stage, using 1-based numbers.
                // For example, planet index 1 and stage index 2 give 1 + 2 + 0.15 = 3.15, so 10
                // damage becomes 31.5.
                script.dame = script.dame + script.dame * (planet + 0.05f * stage);
                script.heart = script.heart + script.heart * (planet + 0.05f * stage);
                // Renamed to the prefab name, replacing the "(Clone)" suffix Unity adds, so name
                // lookups match.
                enemy.name = (kind == 0 ? Enemy : Enemy2)[StageController.Instance.currentPlanet].name;
                if (SpawmBoss.countboss <= 3)
                {
                    enemy.GetComponent<enemyControl>().Speed = Random.Range(enemy.GetComponent<enemyControl>().Speed - 1, enemy.GetComponent<enemyControl>().Speed + 1);
                }
                else
                {
                    enemy.GetComponent<enemyControl>().Speed = Random.Range(enemy.GetComponent<enemyControl>().Speed, enemy.GetComponent<enemyControl>().Speed + 3);
                }
                // Spawns come more slowly while an object named boss1 is in the scene.
                if (GameObject.Find("boss1") == null)
                {
                    yield return new WaitForSeconds(Random.Range(0.5f, 1f));
                }
                else
                {
                    yield return new WaitForSeconds(Random.Range(1.3f, 2f));
                }
                numEnemy++;
                StageController.Instance.numEnemy = numEnemy;
            }
            // Yields on each pass so the loop can wait out a full cap without freezing the frame.
            yield return null;
        }
    }
}
