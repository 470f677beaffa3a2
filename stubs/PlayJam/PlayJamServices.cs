// Stand-in for the PlayJam billing SDK: no store is reached and nothing is charged. A purchase answers
// unpaid, sending OnPurchaseCancelled to this object; only a test's own call to AnswerPaid makes it answer
// OnPurchaseSuccess.
using UnityEngine;

public class PlayJamServices : MonoBehaviour
{
    bool paid;

    public void AnswerPaid() { paid = true; }

    public void InAppPurchase_PurchaseItem(string id)
    {
        SendMessage(paid ? "OnPurchaseSuccess" : "OnPurchaseCancelled");
    }
}
