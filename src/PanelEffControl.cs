using UnityEngine;

public class PanelEffControl : MonoBehaviour {
    public Vector2 _startPoint;
    public Vector2 _targetPoint;
    public Vector2 _endPoint;
    public GameObject efff;
    int a;
    bool _checka = false;
    // Use this for initialization
    private void OnEnable()
    {
        transform.position = _startPoint;
        // Ignores time scale, since the game is paused just below; lasts about 15 frames at the
        // current rate.
        LeanTween.move(gameObject, _targetPoint, Time.unscaledDeltaTime * 15).setIgnoreTimeScale(true);
        a = 0;
        Time.timeScale = 0;
        _checka = true;
    }
    /// <summary>
    /// Counts frames, not seconds: effect shows at frame 15, panel slides out at 70, and play
    /// resumes after 110.
    /// </summary>
    private void Update()
    {
        if(_checka)
        {
            if (a == 15)
            {
                efff.SetActive(true);
            }
            a++;
            if (a > 110)
            {
                transform.parent.gameObject.SetActive(false);
                Time.timeScale = 1;
                _checka = false;
            }
            else if (a == 70)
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
