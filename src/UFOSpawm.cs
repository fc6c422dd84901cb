/*
 * Starts after 10 seconds and, until callSpawn becomes true, adds one UFO at this object's
 * position whenever none named ufo1 exists. It waits 6.5 to 8 seconds first and checks the stage's
 * maxUfo cap. Health and damage are fixed per planet, from 300 and 40 on planet 0 up to 550 and
 * 150 on planet 5 and beyond.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UFOSpawm : MonoBehaviour
{
    public GameObject[] ufo;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(spawm());
    }

    private IEnumerator spawm()
    {
        yield return new WaitForSeconds(10);
        while (!GamePlayUIMananger.Instance.callSpawn)
        {
            // While a UFO is present, the loop only waits 3.5 to 5 seconds and checks again.
            if (GameObject.Find("ufo1") == null)
            {
                yield return new WaitForSeconds(Random.Range(6.5f, 8f));
                // The cap is checked after the wait, so a full stage skips this round and the loop
                // tries again.
                if (PlayerControl.countUFO < StageController.Instance.stageNow.maxUfo)
                {
                    int rand = Random.Range(0, ufo.Length);
                    GameObject enemy = Instantiate(ufo[rand], transform.position, Quaternion.identity);
                    if (StageController.Instance.currentPlanet == 0)
                    {
                        enemy.GetComponent<enemyControl>().heart = 300;
                        enemy.GetComponent<enemyControl>().dame = 40;
                    }
                    else if (StageController.Instance.currentPlanet == 1)
                    {
                        enemy.GetComponent<enemyControl>().heart = 350;
                        enemy.GetComponent<enemyControl>().dame = 60;
                    }
                    else if (StageController.Instance.currentPlanet == 2)
                    {
                        enemy.GetComponent<enemyControl>().heart = 400;
                        enemy.GetComponent<enemyControl>().dame = 90;
                    }
                    else if (StageController.Instance.currentPlanet == 3)
                    {
                        enemy.GetComponent<enemyControl>().heart = 450;
                        enemy.GetComponent<enemyControl>().dame = 100;
                    }
                    else if (StageController.Instance.currentPlanet == 4)
                    {
                        enemy.GetComponent<enemyControl>().heart = 500;
                        enemy.GetComponent<enemyControl>().dame = 120;
                    }
                    else
                    {
                        enemy.GetComponent<enemyControl>().heart = 550;
                        enemy.GetComponent<enemyControl>().dame = 150;
                    }
                    // Every UFO takes the first prefab's name whichever prefab was chosen, so all
                    // of them answer to the same name lookup.
                    enemy.name = ufo[0].name;
                }
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(3.5f, 5f));
            }
        }
    }
}
