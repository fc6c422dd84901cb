/*
 * Hides panelplay while this panel pops in, and restores it with time running again when tab1 is
 * called.
 */
using UnityEngine;
public class tutorial : MonoBehaviour {
    public GameObject panelplay;
	void OnEnable () {
        panelplay.SetActive(false);
        transform.localScale = new Vector2(0, 0);
        // setIgnoreTimeScale lets the pop-in play even while timeScale is 0.
        LeanTween.scale(gameObject, new Vector2(1, 1), 0.3f).setEase(LeanTweenType.easeOutElastic).setIgnoreTimeScale(true);
        
	}
	
	public void tab1 () {
        gameObject.SetActive(false);
        panelplay.SetActive(true);
        Time.timeScale = 1;
	}
}
