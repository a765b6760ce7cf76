// Stands in for the TalkingData analytics SDK: the events are only logged.
using UnityEngine;

public class TalkingDataManager
{
    static TalkingDataManager sInstance;

    public static TalkingDataManager GetInstance() { return sInstance ?? (sInstance = new TalkingDataManager()); }

    public void TDOnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TD charge request: " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public void TDOnChargeSuccess(string orderId) { Debug.Log("TD charge success: " + orderId); }
}
