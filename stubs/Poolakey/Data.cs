// Stand-in for the store's payment SDK: the answers and records it hands the shop.
namespace Bazaar.Data
{
    public enum Status { Success, Failure }

    public class Result<T>
    {
        public readonly Status status;
        public readonly string message;
        public readonly T data;

        public Result(Status status, string message, T data)
        {
            this.status = status;
            this.message = message;
            this.data = data;
        }

        public override string ToString() => $"status: {status}, message: {message}, data: {data}";
    }
}

namespace Bazaar.Poolakey.Data
{
    public class SKUDetails
    {
        public enum Type { all, inApp }

        public string sku;
        public Type type;
        public string title;
        public string price;

        public override string ToString() => sku;
    }

    public class PurchaseInfo
    {
        public enum State { Purchased, Consumed }

        public string productId;
        public string purchaseToken;
        public State purchaseState;

        public override string ToString() => productId;
    }
}
