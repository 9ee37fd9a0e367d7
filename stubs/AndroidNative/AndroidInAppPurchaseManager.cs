// Stand-in for the Android plugin's billing service: a device's service, not rebuilt, and no real
// store. It answers each call on a later frame, as the service does, and answers unpaid: a
// purchase fails as cancelled unless a test's own call to approve() allowed that SKU, and as
// already owned while the SKU is owned. A consume takes the SKU out of the inventory when answered.
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

public class GoogleProductTemplate {
	public string SKU;
	public string price;
}

public class GooglePurchaseTemplate {
	public string SKU;
}

public class BillingResult {
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;
}

public class AndroidInventory {
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	internal readonly List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string SKU) { return purchases.Exists(p => p.SKU == SKU); }
}

public class AndroidInAppPurchaseManager : EventDispatcher {
	private const int response_ok = 0;
	private const int response_user_cancelled = 1;
	private const int response_item_already_owned = 7;
	private const int response_item_not_owned = 8;

	private static AndroidInAppPurchaseManager _instance;
	private readonly List<string> skus = new List<string>();
	private readonly HashSet<string> approved = new HashSet<string>();
	private readonly List<(int frame, string name, BillingResult result)> answers = new List<(int, string, BillingResult)>();

	public AndroidInventory inventory = new AndroidInventory();

	/// <summary>Made on first use, on a GameObject of its own so that it answers in its Update.</summary>
	public static AndroidInAppPurchaseManager instance {
		get {
			if (!_instance) _instance = new GameObject("AndroidInAppPurchaseManager").AddComponent<AndroidInAppPurchaseManager>();
			return _instance;
		}
	}

	/// <summary>For tests only: the store will sell this SKU. Nothing else approves.</summary>
	public void approve(string SKU) { approved.Add(SKU); }

	public void addProduct(string SKU) { skus.Add(SKU); }

	public void loadStore() { answer("on_billing_setup_finished", true, response_ok, null); }

	public void retrieveProducDetails() {
		inventory.products = skus.ConvertAll(s => new GoogleProductTemplate { SKU = s, price = string.Empty });
		answer("on_retrieve_produc_finished", true, response_ok, null);
	}

	public void purchase(string SKU) {
		if (!approved.Contains(SKU) || inventory.IsProductPurchased(SKU)) {
			answer("on_product_purchased", false, approved.Contains(SKU) ? response_item_already_owned : response_user_cancelled, null);
			return;
		}
		var p = new GooglePurchaseTemplate { SKU = SKU };
		inventory.purchases.Add(p);
		answer("on_product_purchased", true, response_ok, p);
	}

	public void consume(string SKU) {
		var p = inventory.purchases.Find(x => x.SKU == SKU);
		answer("on_product_consumed", p != null, p != null ? response_ok : response_item_not_owned, p);
	}

	private void answer(string name, bool success, int response, GooglePurchaseTemplate p) {
		string message = success ? "OK" : response == response_user_cancelled ? "User cancelled" : response == response_item_already_owned ? "Item already owned" : "Item not owned";
		answers.Add((Time.frameCount, name, new BillingResult { isSuccess = success, response = response, message = message, purchase = p }));
	}

	/// <summary>Answers the calls made before this frame.</summary>
	void Update() {
		var now = answers.FindAll(a => a.frame < Time.frameCount);
		answers.RemoveAll(a => a.frame < Time.frameCount);
		foreach (var a in now) {
			if (a.name == "on_product_consumed") inventory.purchases.Remove(a.result.purchase);
			dispatch(a.name, a.result);
		}
	}
}
