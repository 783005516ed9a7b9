// Stand-in for the billing plugin's purchase: the store's purchase data (receipt), the same as Base64 (encodedReceipt)
// and the store's signature over the purchase data.
public class PurchasedItemData
{
    public string receipt;
    public string encodedReceipt;
    public string signature;
}
