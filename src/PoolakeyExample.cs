/*
 * Uses Poolakey to connect to Bazaar billing at startup, then requests SKU details for every
 * configured product and matches them against the user's existing purchases. Each SKU's details
 * and any matching purchase are handed to that product's ShopItem. BuyItemByIndex starts a
 * purchase; consumable items are consumed before being credited through UpdateStats, and a
 * successful consume re-runs the SKU details and purchases pass. Heart and ball counts live in
 * PlayerPrefs and are shown by UpdateUI. The payment field is created in Start, so every billing
 * call depends on Start having run first.
 */
using System.Collections.Generic;
using Bazaar.Data;
using Bazaar.Poolakey;
using Bazaar.Poolakey.Data;
using UnityEngine;
using UnityEngine.UI;

public class PoolakeyExample : MonoBehaviour
{
    [SerializeField] private GameObject successPanel;
    [SerializeField] private GameObject failurePanel;
    [SerializeField] private GameObject waitingPanel;
    [SerializeField] private Text consoleText;
    /// <summary>
    /// Inspector-assigned catalogue; each id is used as the SKU for queries and as the key into
    /// shopItems.
    /// </summary>
    [SerializeField] private List<Product> products;
    [SerializeField] private Text failureMessageText;
    [SerializeField] private Text heartCountText;
    [SerializeField] private Text ballCountText;
    /// <summary>
    /// Shared billing client, set in Start and used by every connect, query, purchase and consume
    /// call until Disconnect on quit.
    /// </summary>
    private Payment payment;
    /// <summary>
    /// Maps SKU id to its ShopItem; a later duplicate id in products overwrites the earlier entry.
    /// </summary>
    private Dictionary<string, ShopItem> shopItems;

    private void Start()
    {
        SecurityCheck securityCheck = SecurityCheck.Enable(
            "YOUR_BAZAAR_RSA_PUBLIC_KEY");

        PaymentConfiguration paymentConfiguration = new PaymentConfiguration(securityCheck);
        payment = new Payment(paymentConfiguration);
        shopItems = new Dictionary<string, ShopItem>();
        // The map must be filled before Connect, because the chain that Connect starts indexes
        // shopItems by SKU.
        products.ForEach(product => shopItems[product.id] = product.shopItem);
        // Version of Plugin
        Log("Poolakey Plugin Version: " + payment.version);
        // Connect is async void, so Start carries on and hides the panels without waiting for the
        // connection result.
        Connect();
        successPanel.SetActive(false);
        failurePanel.SetActive(false);
    }

    // UI Update method
    private void UpdateUI()
    {
        int heartCount = PlayerPrefs.GetInt("Heart", 0);
        int ballCount = PlayerPrefs.GetInt("Bally", 0);
        heartCountText.text = $":ﺐﻠﻗ {heartCount}";
        ballCountText.text = $":ﭖﻮﺗ {ballCount}";
    }

    /// <summary>
    /// Only a successful connection goes on to GetSkuDetails; on failure nothing retries.
    /// </summary>
    private async void Connect()
    {
        var connectionResult = await payment.Connect();
        Log(connectionResult.ToString());
        if (connectionResult.status == Status.Success)
        {
            Log("Connection established successfully.");
            GetSkuDetails();
        }
        else
        {
            Log($"Failed to connect: {connectionResult.status}, message: {connectionResult.message}");
        }
    }

    private async void GetSkuDetails()
    {
        Log("BuyFiveHearts11");
        waitingPanel.SetActive(true);
        try
        {
            // The ids are joined with a trailing comma, e.g. Heart_1 and Ball_1 give
            // "Heart_1,Ball_1,".
            var productIds = "";
            foreach (var item in products)
            {
                productIds += item.id + ",";
            }

            var skuDetailsResult = await payment.GetSkuDetails(productIds, SKUDetails.Type.all);
            Log(skuDetailsResult.ToString());
            if (skuDetailsResult.status == Status.Success)
            {
                // Purchases are looked up only after SKU details succeed, because reconciliation
                // walks the returned SKU list.
                GetPurchases(skuDetailsResult.data);
            }
            else
            {
                Log($"Failed to fetch SKU details: {skuDetailsResult.status}, message: {skuDetailsResult.message}");
            }
        }
        catch (System.Exception ex)
        {
            Log("Exception in GetSkuDetails: " + ex.Message);
        }
        finally
        {
            waitingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// For each returned SKU, finds the first purchase with the same product id, then consumes it
    /// or credits it, and commits both to the ShopItem.
    /// </summary>
    private async void GetPurchases(List<SKUDetails> skuDetailsList)
    {
        try
        {
            var purchasesResult = await payment.GetPurchases(SKUDetails.Type.all);
            Log(purchasesResult.ToString());
            if (purchasesResult.status == Status.Success)
            {
                var purchases = purchasesResult.data;
                foreach (var skuDetails in skuDetailsList)
                {
                    var purchasedProduct = purchases.Find(pi => pi.productId == skuDetails.sku);
                    if (purchasedProduct != null)
                    {
                        // A consumable found here is a past purchase that was never consumed;
                        // consuming it now credits it once and triggers a fresh query.
                        if (IsConsumable(purchasedProduct.productId))
                        {
                            Consume(purchasedProduct);
                        }
                        else
                        {
                            UpdateStats(purchasedProduct);
                        }
                    }

                    // A null purchasedProduct is passed when the SKU has no purchase. A SKU
                    // missing from shopItems throws, and the catch logs it.
                    shopItems[skuDetails.sku].CommitData(skuDetails, purchasedProduct);
                }
            }
            else
            {
                Log($"Failed to fetch purchases: {purchasesResult.status}, message: {purchasesResult.message}");
            }
        }
        catch (System.Exception ex)
        {
            Log("Exception in GetPurchases: " + ex.Message);
        }
        finally
        {
            waitingPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the fixed amount for the product id; for example, Heart_2 raises the stored Heart count
    /// from 3 to 13.
    /// </summary>
    private void UpdateStats(PurchaseInfo purchaseInfo)
    {
        switch (purchaseInfo.productId)
        {
            case "Heart_1":
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 5);
                break;
            case "Heart_2":
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 10);
                break;
            case "Heart_3":
                PlayerPrefs.SetInt("Heart", PlayerPrefs.GetInt("Heart") + 20);
                break;
            case "Ball_1":
                PlayerPrefs.SetInt("Bally", PlayerPrefs.GetInt("Bally") + 100);
                break;
            case "Ball_2":
                PlayerPrefs.SetInt("Bally", PlayerPrefs.GetInt("Bally") + 250);
                break;
            // Any other id returns here without saving or refreshing the UI.
            default:
                return;
        }

        PlayerPrefs.Save(); // Don't forget to save the changes
        UpdateUI(); // Update the UI after saving the changes
    }

    /// <summary>
    /// Shows the success or failure panel for two seconds. The success path either consumes the
    /// item or credits it and re-queries.
    /// </summary>
    private async void Purchase(SKUDetails skuDetails, string dynamicPriceToken)
    {
        try
        {
            // Only the SKU, its type and the optional dynamic price token are supplied; the other
            // arguments are left null or empty.
            var purchaseResult = await payment.Purchase(skuDetails.sku, skuDetails.type, null, null, "",
                dynamicPriceToken);
            Log(purchaseResult.ToString());
            if (purchaseResult.status == Status.Success)
            {
                successPanel.SetActive(true);
                failurePanel.SetActive(false);
                StartCoroutine(HidePanelAfterDelay(successPanel, 2f));
                if (IsConsumable(purchaseResult.data.productId))
                {
                    Consume(purchaseResult.data);
                }
                else
                {
                    UpdateStats(purchaseResult.data);
                    GetSkuDetails(); // Re-fetch SKU details to update the UI
                }
            }
            else
            {
                // The status text from the library is mapped to a local message by
                // TranslateErrorMessage.
                failureMessageText.text = 
                    ":ﻖﻓﻮﻣﺎﻧ ﺪﯾﺮﺧ " + TranslateErrorMessage(purchaseResult.message);
                successPanel.SetActive(false);
                failurePanel.SetActive(true);
                StartCoroutine(HidePanelAfterDelay(failurePanel, 2f));
                Log($"Purchase failed with status: {purchaseResult.status}, message: {purchaseResult.message}");
            }
        }
        catch (System.Exception ex)
        {
            // Exceptions show the raw exception message rather than a translated one, and also
            // clear the waiting panel.
            failureMessageText.text = ":ﯽﻤﺘﺴﯿﺳ ﯼﺎﻄﺧ " + ex.Message;
            waitingPanel.SetActive(false);
            successPanel.SetActive(false);
            failurePanel.SetActive(true);
            StartCoroutine(HidePanelAfterDelay(failurePanel, 2f));
            Log("Purchase exception: " + ex.Message);
        }
    }

    /// <summary>
    /// Matches the library's message text exactly; any other text, including null, falls to the
    /// default message.
    /// </summary>
    private string TranslateErrorMessage(string errorMessage)
    {
        switch (errorMessage)
        {
            case "Network error":
                return ".ﺪﯿﻨﮐ ﯽﺳﺭﺮﺑ ﺍﺭ ﺖﻧﺮﺘﻨﯾﺍ ﻝﺎﺼﺗﺍ ﺎﻔﻄﻟ .ﻪﮑﺒﺷ ﯼﺎﻄﺧ";
            case "User canceled":
                return ".ﺩﺮﮐ ﻮﻐﻟ ﺍﺭ ﺪﯾﺮﺧ ﺮﺑﺭﺎﮐ";
            case "Item unavailable":
                return ".ﺖﺴﯿﻧ ﺱﺮﺘﺳﺩ ﺭﺩ ﻝﻮﺼﺤﻣ";
            case "Payment failed":
                return ".ﺪﯿﻨﮐ ﺵﻼﺗ ﻩﺭﺎﺑﻭﺩ ﺎﻔﻄﻟ .ﺪﺸﻧ ﻡﺎﺠﻧﺍ ﺖﺧﺍﺩﺮﭘ";
            default:
                return ".ﺪﯿﻨﮐ ﺵﻼﺗ ﻩﺭﺎﺑﻭﺩ ﺎﻔﻄﻟ .ﺺﺨﺸﻣﺎﻧ ﯼﺎﻄﺧ";
        }
    }

    private async void Consume(PurchaseInfo purchaseInfo)
    {
        // Guards the reconciliation path, where a purchase may be missing.
        if (purchaseInfo == null)
        {
            Log("You must purchase an item before!");
            return;
        }

        // Stats are credited only after the consume call reports success, so a failed consume
        // leaves the counts unchanged.
        var consumeResult = await payment.Consume(purchaseInfo.purchaseToken);
        Log(consumeResult.ToString());
        if (consumeResult.status == Status.Success)
        {
            Log("==" + purchaseInfo.productId);
            purchaseInfo.purchaseState = PurchaseInfo.State.Consumed;
            UpdateStats(purchaseInfo);
            GetSkuDetails(); // Re-fetch SKU details to update the UI
        }
    }

    /// <summary>
    /// The same five ids appear in UpdateStats and BuyItemByIndex, so all three lists must change
    /// together.
    /// </summary>
    private bool IsConsumable(string productId)
    {
        return productId == "Heart_1" || productId == "Heart_2" || productId == "Heart_3" || productId == "Ball_1" ||
               productId == "Ball_2";
    }

    public void Log(string message)
    {
        // Appends to the on-screen console, which keeps growing for the whole session, and mirrors
        // the line to the Unity log.
        consoleText.text += message + "\n";
        Debug.Log(message);
    }

    /// <summary>
    /// Coroutine used by Purchase; a second call during the delay starts its own timer, and each
    /// timer hides its panel when it ends.
    /// </summary>
    private System.Collections.IEnumerator HidePanelAfterDelay(GameObject panel, float delay)
    {
        yield return new WaitForSeconds(delay);
        panel.SetActive(false);
    }

    /// <summary>
    /// Entry point for UI buttons: index 0 to 4 selects Heart_1 through Ball_2 in the order of the
    /// array below.
    /// </summary>
    public void BuyItemByIndex(int index)
    {
        Log($"BuyItemByIndex called with index: {index}");
        string[] productIds = { "Heart_1", "Heart_2", "Heart_3", "Ball_1", "Ball_2" };
        if (index < 0 || index >= productIds.Length)
        {
            Log($"Invalid index: {index}. Please use a value between 0 and {productIds.Length - 1}.");
            return;
        }

        var productId = productIds[index];
        // The id must also exist in the inspector products list, or the purchase is not attempted.
        var product = products.Find(p => p.id == productId);
        if (product != null)
        {
            Log("Product found: " + productId);
            // Only sku and type are filled in, with type always inApp, because Purchase reads
            // nothing else from this object.
            var skuDetails = new SKUDetails
            {
                sku = product.id,
                type = SKUDetails.Type.inApp
            };
            Purchase(skuDetails, null);
        }
        else
        {
            Log("Product with ID '" + productId + "' not found.");
        }
    }

    /// <summary>
    /// Closes the billing connection opened in Start.
    /// </summary>
    private void OnApplicationQuit()
    {
        payment.Disconnect();
    }
}

/// <summary>
/// Serializable so Unity can edit the list entries in the inspector, pairing a SKU id with the
/// ShopItem that displays it.
/// </summary>
[System.Serializable]
public class Product
{
    public string id;
    public ShopItem shopItem;
}
