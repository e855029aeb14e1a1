/*
 * Registers consumable products with Unity IAP and starts store initialization. Once OnInitialized
 * stores the controller in static fields, it copies localized prices back onto the matching items.
 * Buy depends on that stored controller, so it only works after _Setup and a successful
 * initialization. Every processed purchase is announced as the BOUGHT action.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class IAP : Controller, IStoreListener {
	/// <summary>
	/// Item being bought; ProcessPurchase reads its id, so it must be set before a purchase
	/// completes.
	/// </summary>
	public static BankItem CRR_ITEM;
	public static string BOUGHT = "IAP.BOUGHT";
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;
	private ConfigurationBuilder builder;

	private static IAP instance;

	private List<BankItem> products;

	/// <summary>
	/// Items are added in the order ci, gi, ep, then sl, and products keeps that order so
	/// OnInitialized can index it. Items with an empty android_id still go into products but are
	/// not registered with the builder.
	/// </summary>
	public static void _Setup(BankItem[] ci, BankItem[] gi, BankItem[] ep, BankItem sl) {
		instance = new IAP ();
		instance.builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		instance.products = new List<BankItem> ();
		for (int i = 0; i < ci.Length; i++) {
			instance.AddProduct (ci[i].android_id);
			instance.products.Add (ci[i]);
		}

		for (int i = 0; i < gi.Length; i++) {
			instance.AddProduct (gi[i].android_id);
			instance.products.Add (gi[i]);
		}

		for (int i = 0; i < ep.Length; i++) {
			instance.AddProduct (ep[i].android_id);
			instance.products.Add (ep[i]);
		}
		
		instance.AddProduct (sl.android_id);
		instance.products.Add (sl);

		// Initialization is asynchronous; the result arrives through OnInitialized or
		// OnInitializeFailed on the same instance.
		UnityPurchasing.Initialize (instance, instance.builder);
	}

	public void AddProduct(string ID) {
		if (ID != string.Empty) {
			Utils.Print ("iap add " + ID);
			builder.AddProduct (ID, ProductType.Consumable);
		}
	}

	public static void Buy(string productId) {
		Debug.Log ("IAP Buy: " + productId);
		Product product = m_StoreController.products.WithID(productId);
		m_StoreController.InitiatePurchase (product);
	}

    public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
        Debug.Log ("IAP OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

		for (int i = 0; i < products.Count; i++) {
			Product product = m_StoreController.products.WithID (products[i].android_id);

			// Only items with a non-empty id receive the store's localized price string.
			if (products[i].android_id != string.Empty) {
				instance.products [i].price = product.metadata.localizedPriceString;
			}
		}
    }
    
    public void OnInitializeFailed (InitializationFailureReason error) {
        Debug.Log ("IAP OnInitializeFailed InitializationFailureReason:" + error);
    }

	/// <summary>
	/// Reports every purchase as complete right away and broadcasts BOUGHT, whatever product args
	/// names.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
        Debug.Log ("IAP Bought :" + CRR_ITEM.android_id);
		instance.SendAction (IAP.BOUGHT);
        return PurchaseProcessingResult.Complete;
    }

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
