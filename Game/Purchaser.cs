/*
 * Sells five car unlocks and an ad removal through Unity IAP as non-consumable products, and
 * records ownership in PlayerPrefs. Start builds the product catalog only while the static
 * controller is unset. The store then hands over its controller in OnInitialized, and it calls
 * ProcessPurchase when a purchase started by BuyCar or removeAd completes. Ownership is stored as
 * "truckPur" plus a car number 2–6 set to "yes", and as "removeAd" set to "yes". TruckScript reads
 * the same "truckPur" keys to decide which cars are unlocked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;


public class Purchaser : MonoBehaviour, IStoreListener
{
	public static string car2Key = "com.fo.b1";
	public static string car3Key = "com.fo.b2";
	public static string car4Key = "com.fo.b3";
	public static string car5Key = "com.fo.b4";
	public static string car6Key = "com.fo.b5";
    public static string removeAdKey = "com.fo.removeads";

    /// <summary>
    /// Static, so the handles outlive this component; Start skips initialization once the
    /// controller is set.
    /// </summary>
    private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// The same IDs as car2Key to car6Key, in order, so index i maps to car number i + 2 and index
	/// 0 is car 2.
	/// </summary>
	private string[] keysList = new string[] {"com.fo.b1", "com.fo.b2", "com.fo.b3", "com.fo.b4","com.fo.b5"};

	public int carIndex;
	public GameObject carLockImage ;
	public GameObject pricePanel ;

	void Start ()
	{
		if (m_StoreController == null) {
			InitializePurchasing ();
			checkProductPurchase ();
		}

	}

	/// <summary>
	/// A missing flag reads as "no", so a car with no saved flag shows as locked with its price
	/// panel visible.
	/// </summary>
	void lockCode (int selectedCar)
	{
		if (PlayerPrefs.GetString ("truckPur" + selectedCar, "no").Equals ("yes")) {
			carLockImage.SetActive (false);
			pricePanel.SetActive (false);
		} else {
			carLockImage.SetActive (true);
			pricePanel.SetActive (true);
		}
	}

	public void InitializePurchasing ()
	{
		// Returns early once both store handles are set, so repeated calls don't register the
		// catalog again.
		if (IsInitialized ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance()); 
		builder.Configure<IGooglePlayConfiguration> ().SetPublicKey ("GOOGLE_PLAY_PUBLIC_KEY");

		builder.AddProduct (car2Key, ProductType.NonConsumable);
		builder.AddProduct (car3Key, ProductType.NonConsumable);
		builder.AddProduct (car4Key, ProductType.NonConsumable);
		builder.AddProduct (car5Key, ProductType.NonConsumable);
		builder.AddProduct (car6Key, ProductType.NonConsumable);

        builder.AddProduct(removeAdKey, ProductType.NonConsumable);

				// Initialization is asynchronous, and its result comes back through OnInitialized
				// or OnInitializeFailed on this listener.
				UnityPurchasing.Initialize (this, builder);
	}


	private bool IsInitialized ()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

		/// <summary>
		/// Maps car numbers 2–6 to their product IDs; any other number starts no purchase.
		/// </summary>
		public void BuyCar (int carIndex)
	{
		if (carIndex == 2) {
			BuyProductID (car2Key);
		}
		if (carIndex == 3) {
			BuyProductID (car3Key);
		}
		if (carIndex == 4) {
			BuyProductID (car4Key);
		}
		if (carIndex == 5) {
			BuyProductID (car5Key);
		}
		if (carIndex == 6) {
			BuyProductID (car6Key);
		}
	}

    public void removeAd()
    {
        BuyProductID(removeAdKey);
    }



	/// <summary>
	/// Rebuilds ownership flags from store receipts, so keysList[3] with a receipt sets
	/// "truckPur5". While the store is not initialized it does nothing.
	/// </summary>
	private void checkProductPurchase ()
	{
		if (IsInitialized ()) {
			for (int i = 0; i < keysList.Length; i++) {
				Product product = m_StoreController.products.WithID (keysList [i]);
				if (product.hasReceipt) {
					PlayerPrefs.SetString ("truckPur" + (i + 2), "yes");
				}
			}

            Product product1 = m_StoreController.products.WithID(removeAdKey);
            if (product1.hasReceipt)
            {
                PlayerPrefs.SetString("removeAd", "yes");
            }

        }
	}

	/// <summary>
	/// Success arrives later through ProcessPurchase and failure through OnPurchaseFailed. An
	/// unknown or unavailable ID, or an uninitialized store, only logs a message.
	/// </summary>
	void BuyProductID (string productId)
	{
		if (IsInitialized ()) {
			Product product = m_StoreController.products.WithID (productId);

			if (product != null && product.availableToPurchase) {
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase (product);


			} else {
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");



			}
		} else {
			Debug.Log ("BuyProductID FAIL. Not initialized.");
		}
	}


	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");

		// Setting both handles is what makes IsInitialized return true.
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;


	}


	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log ("OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Each product ID is compared ordinally against every key, and each match sets its flag.
	/// Returning Complete tells the store that the purchase is handled and need not be delivered
	/// again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{

		if (String.Equals (args.purchasedProduct.definition.id, car2Key, StringComparison.Ordinal)) {
			// The flag is written before lockCode runs, so the refresh already sees "yes" and
			// hides the lock.
			PlayerPrefs.SetString ("truckPur" + 2, "yes");
			lockCode (2);
		}

		if (String.Equals (args.purchasedProduct.definition.id, car3Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetString ("truckPur" + 3, "yes");
			lockCode (3);
		}
		if (String.Equals (args.purchasedProduct.definition.id, car4Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetString ("truckPur" + 4, "yes");
			lockCode (4);
		}
		if (String.Equals (args.purchasedProduct.definition.id, car5Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetString ("truckPur" + 5, "yes");
			lockCode (5);
		}
		if (String.Equals (args.purchasedProduct.definition.id, car6Key, StringComparison.Ordinal)) {
			PlayerPrefs.SetString ("truckPur" + 6, "yes");
			lockCode (6);
		}

        if (String.Equals(args.purchasedProduct.definition.id, removeAdKey, StringComparison.Ordinal))
        {
            PlayerPrefs.SetString("removeAd", "yes");
        }


        return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail.
		Debug.Log (string.Format ("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

}
