// Stand-in for the ad-tracking SDK: records each conversion sent, as "point user" or "point user product price".
using System.Collections.Generic;

public class FoxManager
{
    private static FoxManager _instance;

    public static FoxManager Instance
    {
        get { return _instance ?? (_instance = new FoxManager()); }
    }

    public readonly List<string> sent = new List<string>();

    public void SendFoxInformation(int ltvPoint, string userId)
    {
        sent.Add(ltvPoint + " " + userId);
    }

    public void SendFoxInformationPurchase(int ltvPoint, string userId, string productId, string price)
    {
        sent.Add(ltvPoint + " " + userId + " " + productId + " " + price);
    }
}
