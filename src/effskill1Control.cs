/*
 * On each enable, finds the Player-tagged object and sets the particle start colour to one of two
 * tints, depending on its _sai.
 */
using UnityEngine;

public class effskill1Control : MonoBehaviour
{
    void OnEnable()
    {
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>()._sai == PlayerControl.saiyan.nor)
        {
            GetComponent<ParticleSystem>().startColor = new Color(0.76f, 0.89f, 1f, 1);
        }
        else
        {
            GetComponent<ParticleSystem>().startColor = new Color(1f, 0.75f, 0.3f, 1);
        }
    }
}
