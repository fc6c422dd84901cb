using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawmDau : MonoBehaviour
{
    public GameObject[] dau;

    float[] a;
    // Use this for initialization

    void Start()
    {
        a = new float[3];
        a[0] = 1.5f;
        a[1] = -0.3f;
        a[2] = -2.1f;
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
            if(PlayerControl.countUFO < StageController.Instance.stageNow.maxUfo)
            {
                Instantiate(dau[Random.Range(0, 3)], new Vector2(transform.position.x, a[Random.Range(0, 3)]), Quaternion.identity);
                yield return new WaitForSeconds(Random.Range(30, 50));
            }
            yield return null;
        }
    }
}
