// Stand-in for the in-app billing plug-in (purchases through the app store, not available here):
// the store always answers that the purchase was not paid, so nothing is ever bought.

using UnityEngine;

public class BillingManager
{
    private static BillingManager instance;

    public static BillingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BillingManager();
            }
            return instance;
        }
    }

    private BillingManager()
    {
    }

    /// <summary>
    /// Asks the store for product id. The answer is always "not paid": it is logged, nothing is
    /// bought and no purchase is ever reported.
    /// </summary>
    public void Purchase(string id)
    {
        Debug.Log("Billing: purchase of " + id + " not paid, nothing bought");
    }
}
