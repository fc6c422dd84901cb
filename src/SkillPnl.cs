/*
 * A MonoBehaviour whose Start and Update callbacks run no code.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillPnl : MonoBehaviour
{
    void Start ()
    {
	
	}
	
	void Update ()
    {
        
    }
}
