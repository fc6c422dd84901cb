/*
 * Each time the object is enabled, it pops from zero to full scale over 0.3 seconds with an
 * overshoot ease.
 */
using UnityEngine;

public class lbeffgift : MonoBehaviour
{
    void OnEnable()
    {
        transform.localScale = new Vector2(0, 0);
        LeanTween.scale(gameObject, new Vector2(1, 1), 0.3f).setEase(LeanTweenType.easeOutBack);
    }
}
