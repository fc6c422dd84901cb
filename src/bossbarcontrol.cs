/*
 * Each frame reads the boss HP slider; once it reaches zero, it hides the parent, unlocks the next
 * stage and advances.
 */
using UnityEngine;

public class bossbarcontrol : MonoBehaviour
{
    float maxValue;
    float value;

    void Update ()
    {
        value = GamePlayUIMananger.Instance.hpBarBoss.value;
        if (value <= 0)
        {
            // Deactivating the parent also deactivates this child, so Update stops and the unlock
            // runs once.
            transform.parent.gameObject.SetActive(false);
            StageController.Instance.UnlockNextStageOnList(StageController.Instance.currentPlanet, StageController.Instance.currentStage);
            StageController.Instance.GoNextStage();
        }    
    }
}
