/*
 * Links a store screen to the PlayJamServices component on the same object. PurchaseItem logs
 * analytics and passes the item id on, and the success and cancel handlers show their popup. Quit
 * first closes any open popup, and only when none is open asks the object to leave the store.
 */
using UnityEngine;

public class OuyaHandler : MonoBehaviour {

    public GameObject Popup;
    public GameObject PopupFailed;

    private PlayJamServices services;

	void Start () {
		services = GetComponent<PlayJamServices>();
		Analytics.PizzaStoreOpen();
	}

    public void PurchaseItem( string id ) {
        Analytics.PurchaseStarted(id);
        
        services.InAppPurchase_PurchaseItem(id);
    }

    public void OnPurchaseSuccess()
    {
        Analytics.PurchaseCompleted();

        Debug.Log("OnPurchaseSuccess");

        if (Popup != null) {
            Popup.SetActive(true);
        }
    }

    public void OnPurchaseCancelled()
    {
        Analytics.PurchaseCancelled();

        Debug.Log("OnPurchaseCancelled");

        if (PopupFailed != null) {
            PopupFailed.SetActive(true);
        }
    }

    void Update () {
        bool popup = (Popup != null && Popup.activeSelf) || (PopupFailed != null && PopupFailed.activeSelf);
        
        if (GUIInputHelper.Pressed( GUIButtons.Quit )) {
            if (popup) {
                if (Popup != null) {
                    Popup.SetActive ( false );
                }
                if (PopupFailed != null) {
                    PopupFailed.SetActive ( false );
                }
            } else {
		        // SendMessage reaches every component on this object that has a QuitStore method.
		        SendMessage("QuitStore");
            }
        }
	}
}
