using UnityEngine;
using UnityEngine.UI;

public class SkillPnl : MonoBehaviour
{
    public SkillPnl()
    {

    }
    void Start ()
    {
	
	}
	
	void Update ()
    {
        
    }
}
