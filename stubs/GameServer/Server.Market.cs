// Game server stand-in: the purchase agreement (the adult flag kept per user) and Google Play purchases. A purchase
// carries the store's receipt (purchase JSON, Base64) and its signature: Base64 of HMAC-SHA256 over the receipt JSON
// with the key the billing stand-in (GooglePlayIABInterface) signs with. A verified receipt adds its product's gold
// from the server's own product list, held up to GOLD_LIMIT; a receipt's order is accepted only once.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        public const int ERROR_RECEIPT = 2001;
        public const int ERROR_RECEIPT_USED = 2002;
        public const int GOLD_LIMIT = 99999;
        private const string RECEIPT_KEY = "iab-receipt-signing-key";

        /// <summary>Store product id to its market item id and gold.</summary>
        private static readonly Dictionary<string, KeyValuePair<int, int>> Products = new Dictionary<string, KeyValuePair<int, int>>
        {
            ["gold pack 100"] = new KeyValuePair<int, int>(1, 100),
            ["gold pack 500"] = new KeyValuePair<int, int>(2, 500),
            ["gold pack 1200"] = new KeyValuePair<int, int>(3, 1200),
            ["gold pack 3000"] = new KeyValuePair<int, int>(4, 3000),
        };

        /// <summary>User id to the adult flag of its purchase agreement.</summary>
        public readonly Dictionary<long, bool> purchaseAgreements = new Dictionary<long, bool>();

        private readonly HashSet<string> _usedOrderIds = new HashSet<string>();

        private void ResetMarket()
        {
            purchaseAgreements.Clear();
            _usedOrderIds.Clear();
        }

        [Endpoint("market/agreement", Needs.Session)]
        private object MarketAgreement(Call call)
        {
            purchaseAgreements[call.user.id] = call.Int("is_adult") != 0;
            return new JObject();
        }

        [Endpoint("market/purchase/googleplay", Needs.Session)]
        private object MarketPurchaseGoogleplay(Call call)
        {
            JObject purchase;
            try
            {
                string receipt = Encoding.UTF8.GetString(Convert.FromBase64String(call.Text("receipt")));
                if (Convert.ToBase64String(Hmac(Encoding.UTF8.GetBytes(RECEIPT_KEY), receipt)) != call.Text("signature"))
                {
                    throw new ApiError(ERROR_RECEIPT, 0, "the receipt's signature does not match");
                }
                purchase = JObject.Parse(receipt);
            }
            catch (Exception e) when (e is FormatException || e is JsonException)
            {
                throw new ApiError(ERROR_RECEIPT, 0, "the receipt cannot be read");
            }
            KeyValuePair<int, int> product;
            if (!Products.TryGetValue((string)purchase["productId"] ?? string.Empty, out product))
            {
                throw new ApiError(ERROR_RECEIPT, 0, "no product " + purchase["productId"]);
            }
            if (!_usedOrderIds.Add((string)purchase["orderId"] ?? string.Empty))
            {
                throw new ApiError(ERROR_RECEIPT_USED, 0, "the receipt was used already");
            }
            int gold = call.user.gold + product.Value;
            call.user.gold = Math.Min(gold, GOLD_LIMIT);
            return new JObject
            {
                ["gold"] = call.user.gold,
                ["market_item_id"] = product.Key,
                ["overflow_message"] = gold > GOLD_LIMIT ? (gold - GOLD_LIMIT) + " gold over the limit of " + GOLD_LIMIT + " was not added." : null,
            };
        }
    }
}
