/*
 * Shows sprite number a from spr when the object starts.
 */
using UnityEngine;

public class telecontrol : MonoBehaviour
{
    public Sprite[] spr;
    public int a;
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = spr[a];
    }
}
