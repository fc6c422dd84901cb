using UnityEngine;

public class bossbarcontrol : MonoBehaviour
{
    float maxvlue;
    float vlue;

    void Update ()
    {
        vlue = ManualSingletonMono<GamePlayUIMananger>.Instance.hpBarBoss.value;
        if (vlue <= 0)
        {
            transform.parent.gameObject.SetActive(false);
            ManualSingletonMonoDontDestroyOnLoad<StageController>.Instance.UnlockNextStageOnList(ManualSingletonMonoDontDestroyOnLoad<StageController>.Instance.currentPlanet, ManualSingletonMonoDontDestroyOnLoad<StageController>.Instance.currentStage);
            ManualSingletonMonoDontDestroyOnLoad<StageController>.Instance.GoNextStage();
        }    
    }
}
