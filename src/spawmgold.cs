/*
 * After three seconds, spawns dau at random lanes until the player dies or callSpawn signals a
 * stage change.
 */
using System.Collections;
using UnityEngine;

public class spawmgold : MonoBehaviour
{
    public GameObject dau;
    /// <summary>
    /// Lane heights match the UFO lanes in ufoControl: 1.5, -0.3 and -2.1.
    /// </summary>
    float[] lanes = new float[] { 1.5f, -0.3f, -2.1f };
    void Start()
    {
        StartCoroutine(spawm());
    }

    IEnumerator spawm()
    {
        yield return new WaitForSeconds(3);
        if(PlayerControl.die)
        {
            StopAllCoroutines();
        }
        while(!PlayerControl.die && !GamePlayUIMananger.Instance.callSpawn)
        {
            // At the UFO cap the loop only waits one frame at a time and spawns nothing.
            if (PlayerControl.countUFO < StageController.Instance.stageNow.maxUfo)
            {
                // Random.Range(0, 3) picks lane index 0, 1 or 2.
                Instantiate(dau, new Vector2(transform.position.x, lanes[Random.Range(0, 3)]), Quaternion.identity);
                yield return new WaitForSeconds(Random.Range(0.6f, 1.8f));
            }
            yield return null;
        }
    }
}
