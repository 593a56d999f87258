// Stand-in for the store's payment SDK, a billing service that is not rebuilt. It answers unpaid:
// Purchase fails unless a test's own call to AcceptPurchases says otherwise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Bazaar.Data;
using Bazaar.Poolakey.Data;

namespace Bazaar.Poolakey
{
    public class SecurityCheck
    {
        public readonly string rsaPublicKey;
        SecurityCheck(string rsaPublicKey) => this.rsaPublicKey = rsaPublicKey;
        public static SecurityCheck Enable(string rsaPublicKey) => new SecurityCheck(rsaPublicKey);
    }

    public class PaymentConfiguration
    {
        public readonly SecurityCheck securityCheck;
        public PaymentConfiguration(SecurityCheck securityCheck) => this.securityCheck = securityCheck;
    }

    public class Payment
    {
        // The store's side: what it holds outlives any one Payment.
        static readonly List<PurchaseInfo> held = new List<PurchaseInfo>();
        static bool accepting;

        public readonly string version = "stand-in";
        public static bool connected { get; private set; }

        public Payment(PaymentConfiguration configuration) { }

        /// <summary>Stand-in only, for a test's own call: purchases succeed from now on.</summary>
        public static void AcceptPurchases(bool accept) => accepting = accept;

        public Task<Result<bool>> Connect()
        {
            connected = true;
            return Answer(Status.Success, "Connected", true);
        }

        public void Disconnect() => connected = false;

        /// <summary>One SKU for each id of the comma-separated list, titled by its id.</summary>
        public Task<Result<List<SKUDetails>>> GetSkuDetails(string productIds, SKUDetails.Type type) =>
            Answer(Status.Success, "", productIds.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(id => new SKUDetails { sku = id, type = type, title = id }).ToList());

        public Task<Result<List<PurchaseInfo>>> GetPurchases(SKUDetails.Type type) => Answer(Status.Success, "", held.ToList());

        public Task<Result<PurchaseInfo>> Purchase(string productId, SKUDetails.Type type, Action onStart, Action onCancel,
            string payload, string dynamicPriceToken)
        {
            if (!accepting) return Answer<PurchaseInfo>(Status.Failure, "Payment failed", null);
            var purchase = new PurchaseInfo { productId = productId, purchaseToken = Guid.NewGuid().ToString() };
            held.Add(purchase);
            return Answer(Status.Success, "Purchased", purchase);
        }

        /// <summary>Removes the held purchase; a token it doesn't hold fails.</summary>
        public Task<Result<bool>> Consume(string purchaseToken)
        {
            bool consumed = held.RemoveAll(p => p.purchaseToken == purchaseToken) > 0;
            return Answer(consumed ? Status.Success : Status.Failure, consumed ? "Consumed" : "No such purchase", consumed);
        }

        static Task<Result<T>> Answer<T>(Status status, string message, T data) => Task.FromResult(new Result<T>(status, message, data));
    }
}
