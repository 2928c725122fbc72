// Stand-in for the mobile billing plug-in. Billing is not rebuilt: there is no store here, so the
// connection fails and every purchase is answered unpaid. Only a test's own call to AnswerPaid makes
// it answer paid.
using System;

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_InAppProduct
{
    public string id;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();

    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    public void Connect()
    {
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = false });
    }

    public void Purchase(string productId)
    {
        Finish(productId, false);
    }

    /// <summary>For tests only: answers a purchase of productId as paid.</summary>
    public void AnswerPaid(string productId)
    {
        Finish(productId, true);
    }

    void Finish(string productId, bool paid)
    {
        OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = productId } });
    }

    public void Consume(string productId) { }
}
