using UnityEngine;

public class destroyGOBS : MonoBehaviour
{
    public float timeDelay = 1f;

    // Use this for initialization
    void Start ()
    {
        Destroy(gameObject, timeDelay);
    }
}
