/*
 * When the panel is enabled, shows the battle score and the coins earned since the scene began.
 */
using UnityEngine;
using UnityEngine.UI;
using SgLib;

public class WinningPnl : MonoBehaviour
{
    public Text scoreTxt;
    public Text bestTxt;
    public Text coinTxt;

    private void OnEnable()
    {
        scoreTxt.text = PlayerControl.Instance.score.ToString();
        coinTxt.text = (CoinManager.Instance.Coins - GamePlayUIMananger.Instance.coin).ToString();
    }
}
