// Stand-in for the billing plugin's product details: a product the store sells.
public class StoreItemDetailData
{
    public string productId;
}
