/*
 * Wraps the Android in-app billing manager and a rate-us popup, and reports results to the
 * components on this GameObject and its children by BroadcastMessage with fixed message names.
 * init_store attaches purchase and consume listeners and loads the store. The setup handler then
 * requests product details, and a successful product load sets isInited and broadcasts the product
 * list. purchase pauses scaled time until the purchase result arrives. A consumable re-buy is held
 * in purchase_after_consume, and the consume result handler starts that purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public class ad_billing : MonoBehaviour {
    private static string[] strings;
    private static bool _isInited = false;
    private static Dictionary<string, int> su;
    private string purchase_after_consume;
	void Awake () {
	}
	
	/// <summary>
	/// The array needs at least six strings, passed in order to AndroidRateUsPopUp.Create; a
	/// shorter array throws IndexOutOfRangeException.
	/// </summary>
	public void ask_rating( string[] strs ) { // dialog
        AndroidRateUsPopUp popUp = AndroidRateUsPopUp.Create(strs[0], strs[1], strs[2], strs[3], strs[4], strs[5]);
        popUp.addEventListener ("complete", OnRatePopUpClose);
    }
    
    void OnRatePopUpClose(CEvent e) {
        (e.dispatcher as AndroidRateUsPopUp).removeEventListener ("complete", OnRatePopUpClose);		
        String buttonId = e.data.ToString();
		// Any result other than these three strings broadcasts nothing.
		switch (buttonId) {
			case "RATED":
                BroadcastMessage( "rate_rated" );
				break;
			
			case "REMIND":
                BroadcastMessage( "rate_remind" );
				break;
			
			case "DECLINED":
                BroadcastMessage( "rate_declined" );
				break;
			}
	}
    
    
    public static bool isInited {
		get {
			return _isInited;
	  	}
	}
    
    public void addProduct(string SKU) {
        AndroidInAppPurchaseManager.instance.addProduct (SKU);
    }
    
    public void init_store() {
        // The purchase and consume listeners stay attached; only the setup listener is removed, in
        // OnBillingConnected, after it fires once.
        AndroidInAppPurchaseManager.instance.addEventListener ("on_product_purchased", OnProductPurchased);
        AndroidInAppPurchaseManager.instance.addEventListener ("on_product_consumed", OnProductConsumed);
		AndroidInAppPurchaseManager.instance.addEventListener ("on_billing_setup_finished", OnBillingConnected);
		AndroidInAppPurchaseManager.instance.loadStore();
    }

    public void set_strings( string[] strs ) {

    }
    public void is_purchased( string SKU ) {
        if( IsProductPurchased(SKU) ) {
            BroadcastMessage( "purchased_true",SKU );
        } else {
            BroadcastMessage( "purchased_false",SKU );
        }
            
    }
    /// <summary>
    /// Setting timeScale to 0 freezes scaled time while the store is busy; OnProductPurchased sets
    /// it back to 1 on both success and failure.
    /// </summary>
    public void purchase( string SKU ) {
        Time.timeScale = 0;
        AndroidInAppPurchaseManager.instance.purchase( SKU );
    }
    
    public void purchase_consumable( string SKU ) {
        // we can only purchase once, so consume before possible re-buy; the purchase waits for the consume's answer
       	if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(SKU)) {
			// OnProductConsumed clears this field before it issues the purchase, so one consume
			// result triggers at most one re-buy.
			purchase_after_consume = SKU;
			consume(SKU);
		}
		else AndroidInAppPurchaseManager.instance.purchase( SKU );
	}
    
    public void consume( string SKU ) {
        // can't consume what we don't own
       	if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(SKU)) {
			AndroidInAppPurchaseManager.instance.consume (SKU);
		}
        Debug.Log("consumed " + SKU );
    }
    void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		Debug.Log("purchased " + purchase.SKU);
        BroadcastMessage( "purchased",purchase.SKU );
	}
    
    void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
         BroadcastMessage( "consumed",purchase.SKU );
	}
    
    public bool IsProductPurchased(string SKU) {
        return AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(SKU);
    }
        
    private void OnProductPurchased (CEvent e) {
		BillingResult result = e.data as BillingResult;
		Time.timeScale = 1;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct (result.purchase); 
		} else {
			BroadcastMessage( "purchase_failed" );
		}
	}
		
	private void OnProductConsumed (CEvent e) {
		BillingResult result = e.data as BillingResult;		
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		} else {
            
            BroadcastMessage( "consume_failed" );
        }
        Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
        // The pending purchase runs whether the consume succeeded or failed, after the consumed or
        // consume_failed broadcast.
        if (purchase_after_consume != null) {
            string SKU = purchase_after_consume;
            purchase_after_consume = null;
            AndroidInAppPurchaseManager.instance.purchase( SKU );
        }
	}
	
	private void OnBillingConnected (CEvent e) {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_billing_setup_finished", OnBillingConnected);
		
		// On a failed setup no product request is made, nothing is broadcast and isInited stays
		// false.
		if(result.isSuccess) {
			AndroidInAppPurchaseManager.instance.retrieveProducDetails();
			AndroidInAppPurchaseManager.instance.addEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinished);
			Debug.Log("OnBillingConnected, success");
		}
	}
	
	private void OnRetriveProductsFinished(CEvent e) {
		BillingResult result = e.data as BillingResult;
		AndroidInAppPurchaseManager.instance.removeEventListener ("on_retrieve_produc_finished", OnRetriveProductsFinished);
		
		if(result.isSuccess) {
			UpdateStoreData();
            // The flag is static, so once any instance loads products it reads true for every
            // instance.
            _isInited = true;
		} else {
			BroadcastMessage("store_failed");
		}		
	}
    
    
	private void UpdateStoreData() {
		List<GoogleProductTemplate> products = AndroidInAppPurchaseManager.instance.inventory.products;     
        // The list goes out as the message argument, so a receiver's store_loaded method must
        // accept it.
        BroadcastMessage("store_loaded" , products );
	}
    
    
}
