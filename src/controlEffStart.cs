/*
 * Grows the object to six times its scale over half a second, then destroys it.
 */
using UnityEngine;

public class controlEffStart : MonoBehaviour
{
    void Start()
    {
        LeanTween.scale(gameObject, new Vector2(6, 6), 0.5f);
        Destroy(gameObject, 0.5f);
    }
}
