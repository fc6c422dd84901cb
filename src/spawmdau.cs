/*
 * Spawns a random prefab from dau in one of three lanes at this object's x, first after 15 to 24
 * seconds and then every 30 to 49 seconds. It keeps going while the player lives and the UFO count
 * is below the stage's maxUfo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawmDau : MonoBehaviour
{
    public GameObject[] dau;

    float[] lanes;
    // Use this for initialization

    void Start()
    {
        lanes = new float[3];
        lanes[0] = 1.5f;
        lanes[1] = -0.3f;
        lanes[2] = -2.1f;
        StartCoroutine(spawm());
    }
    private IEnumerator spawm()
    {
        yield return new WaitForSeconds(Random.Range(15, 25));
        if (PlayerControl.die == true)
        {
            StopAllCoroutines();
        }
        while (PlayerControl.die == false)
        {
            // Once countUFO reaches maxUfo, the loop only yields each frame and spawns nothing.
            if(PlayerControl.countUFO < StageController.Instance.stageNow.maxUfo)
            {
                Instantiate(dau[Random.Range(0, 3)], new Vector2(transform.position.x, lanes[Random.Range(0, 3)]), Quaternion.identity);
                yield return new WaitForSeconds(Random.Range(30, 50));
            }
            yield return null;
        }
    }
}
