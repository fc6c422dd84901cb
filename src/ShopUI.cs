/*
 * Each time the shop view is enabled, ShopManager redraws the shop and the coin counts.
 */
using UnityEngine;

public class ShopUI : MonoBehaviour
{
    private void OnEnable()
    {
        ShopManager.Instance.ShowShop();
        ShopManager.Instance.UpdateAllCoin();
    }
}
