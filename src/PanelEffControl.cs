/*
 * Plays a panel animation while the game is frozen: enabling it sets timeScale to 0 and slides the
 * panel in, then shows efff for a while. It then slides the panel out, hides the parent and
 * restores timeScale.
 */
using UnityEngine;

public class PanelEffControl : MonoBehaviour {
    public Vector2 _startPoint;
    public Vector2 _targetPoint;
    public Vector2 _endPoint;
    public GameObject efff;
    int frame;
    bool _running = false;
    // Use this for initialization
    private void OnEnable()
    {
        transform.position = _startPoint;
        // The tween ignores time scale so it still runs while timeScale is 0.
        LeanTween.move(gameObject, _targetPoint, Time.unscaledDeltaTime * 15).setIgnoreTimeScale(true);
        frame = 0;
        Time.timeScale = 0;
        _running = true;
    }
    private void Update()
    {
        // Update still runs at timeScale 0, so the animation counts frames instead of seconds.
        if(_running)
        {
            if (frame == 15)
            {
                efff.SetActive(true);
            }
            frame++;
            if (frame > 110)
            {
                transform.parent.gameObject.SetActive(false);
                Time.timeScale = 1;
                _running = false;
            }
            else if (frame == 70)
            {
                Backtotop();
                efff.SetActive(false);
            }
        }    
    }
    public void Backtotop()
    {
        LeanTween.move(gameObject, _endPoint, Time.unscaledDeltaTime * 40).setIgnoreTimeScale(true);
    }

}
