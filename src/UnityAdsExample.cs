/*
 * Starts ad initialization through UnityAdsHelper when the object starts.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{
    void Start()
    {
        UnityAdsHelper.Initialize();
    }
}
