using UnityEngine;

public class bossbarcontrol : MonoBehaviour
{
    float maxvlue;
    float vlue;

    void Update ()
    {
        vlue = GamePlayUIMananger.Instance.hpBarBoss.value;
        if (vlue <= 0)
        {
            transform.parent.gameObject.SetActive(false);
            StageController.Instance.UnlockNextStageOnList(StageController.Instance.currentPlanet, StageController.Instance.currentStage);
            StageController.Instance.GoNextStage();
        }    
    }
}
