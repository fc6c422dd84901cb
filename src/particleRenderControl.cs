/*
 * Destroys the object after three seconds and puts every child ParticleRenderer on the Player
 * sorting layer at order 10.
 */
using UnityEngine;

public class particleRenderControl : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 3);
        ParticleRenderer[] particleRender = GetComponentsInChildren<ParticleRenderer>();
        foreach (ParticleRenderer p in particleRender)
        {
            p.sortingLayerName = "Player";
            p.sortingOrder = 10;
        }
    }
}
