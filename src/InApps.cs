using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buys consumable products (cash packs) from the app store. Lives on the SDK object, which
/// keeps one copy through scene loads.
/// </summary>
public class InApps : MonoBehaviour
{
    public static InApps Instance;

    /// <summary>
    /// Raised with the product's value once the store reports it paid.
    /// </summary>
    public static event onReward Rewarded;

    /// <summary>
    /// Store product ids; an InAppButton's inappNumber indexes this array.
    /// </summary>
    public string[] productIds = { "cash_pack_small", "cash_pack_medium", "cash_pack_big" };

    /// <summary>
    /// A copy of the SDK object is destroyed by SDK before this runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    #region Purchases
    /// <summary>
    /// Buys product number inappNumber; when it is paid, Rewarded carries value.
    /// </summary>
    public void BuyConsumable(int inappNumber, int value)
    {
        string productId = productIds[inappNumber];
        sendEvent(GameEvent.onInAppPress, productId);

        Store.AppStore.Purchase(productId, (id, paid) =>
        {
            if (paid)
            {
                Debug.Log("In-app '" + id + "' paid");
                sendRewarded(value);
                sendEvent(GameEvent.onInAppSuccess, id);
            }
            else
            {
                Debug.LogWarning("In-app '" + id + "' not paid");
                sendEvent(GameEvent.onInAppError, id);
            }
        });
    }
    #endregion

    #region Events
    private void sendRewarded(int value)
    {
        if (Rewarded != null)
        {
            Rewarded(value);
        }
        else
        {
            Debug.LogWarning("No listeners found for event 'Rewarded'");
        }
    }

    /// <summary>
    /// Reports the purchase step to analytics with the product it is about.
    /// </summary>
    private void sendEvent(GameEvent gameEvent, string productId)
    {
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        eventData.Add("product", productId);
        SDK.Instance.SendEvent(gameEvent, eventData);
    }
    #endregion
}
