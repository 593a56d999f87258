using Bazaar.Poolakey.Data;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen entry of one product. PoolakeyExample fills it from the store's SKU details.
/// </summary>
public class ShopItem : MonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private Text priceText;

    public void CommitData(SKUDetails skuDetails, PurchaseInfo purchaseInfo)
    {
        titleText.text = skuDetails.title;
        priceText.text = skuDetails.price;
    }
}
