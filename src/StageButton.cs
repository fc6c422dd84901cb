/*
 * Holds inspector-assigned Text and Image references for a stage number, state, lock and boss
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageButton : MonoBehaviour
{


    public Text numStageTxt, stateTxt;
    public Image lockImg, bossImg;
}
