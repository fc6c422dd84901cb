/*
 * Inspector-set lock flag, two text fields and two images for one entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharButton : MonoBehaviour
{
    //Lock
    public  bool isLocked;

    //TEXT
    public Text nameTxt;
    public Text infoTxt;

    public  Image   avatar; 
    public  Image   lock_Img; 
}
