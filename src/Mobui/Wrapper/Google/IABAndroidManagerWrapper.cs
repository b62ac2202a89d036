/*
 * Wraps the Google Play in-app billing plugin with callback-based lookup, purchase and consume
 * calls keyed by product id. Construction builds a product-id-to-store-item map from the
 * configured store and subscribes to the plugin's events. The handler dictionaries pair each
 * outgoing request with the event that answers it. Lookups are not sent at once:
 * RequestProductData marks a pending request, and Update sends one inventory query once billing is
 * supported and no query is in flight. That query's result fills the SKU cache BuyProduct depends
 * on and settles purchases the store still holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using GALBENO.Wrapper;
using UnityEngine;
using MobUI;
using MobUI.IAP;
using MobUI.Manager;
using MobUI.Manager.Data;

namespace BHPlugins.GooglePlay
{
	public class IABAndroidManagerWrapper
	{
		
		private static IABAndroidManagerWrapper   singleton;
		private Hashtable requestProductDataHandlers;
		private Hashtable buyProductHandlers;

		/// <summary>
		/// Set when the plugin reports billing support; Update sends nothing before that.
		/// </summary>
		private bool enableActive;

		/// <summary>
		/// Set by lookups and by billing support, and cleared when Update sends the query, so
		/// several requests made before one tick share one query.
		/// </summary>
		private bool pendingBillingRequest;

		/// <summary>
		/// True while an inventory query is in flight; only the query result handlers clear it.
		/// </summary>
		private bool processingBilling;


		/// <summary>
		/// SKU details cached from inventory results. A product must be here before BuyProduct will
		/// purchase it.
		/// </summary>
		private Dictionary<string,GoogleSkuInfo> skuDataMap;
		/// <summary>
		/// Store items keyed by store id, built once in the constructor. Used to finish
		/// transactions for purchases that arrive without a caller handler.
		/// </summary>
		public Dictionary<string,MobUIStoreItem> storeItemMap;
		
		/// <summary>
		/// One waiting lookup per product id. A second request for the same id before the result
		/// arrives replaces the first handler.
		/// </summary>
		private Dictionary<string,RequestProductHandler> requestData;
		private Dictionary<string,ConsumeProductHandler> consumeData;
		
		public IABAndroidManagerWrapper ()
		{
			skuDataMap = new Dictionary<string, GoogleSkuInfo> ();
			requestData= new Dictionary<string, RequestProductHandler> ();

			consumeData= new Dictionary<string, ConsumeProductHandler> ();

			storeItemMap = new Dictionary<string, MobUIStoreItem> ();
			// StoreItems rebuilds its list from configuration on every read. A later duplicate
			// store id overwrites an earlier entry.
			if (StoreItems != null) {
				foreach (MobUIStoreItem item in StoreItems) {
					storeItemMap [item.StoreID] = item;
				}
			}

			buyProductHandlers = new Hashtable ();

			// These subscriptions are not removed anywhere in this class, so the singleton
			// receives every plugin billing event.
			GoogleIABManager.billingSupportedEvent += HandleIABAndroidManagerbillingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += HandleIABAndroidManagerbillingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += HandleQueryBillingSuccess;
			GoogleIABManager.queryInventoryFailedEvent += HandleQueryBillingFail;
			GoogleIABManager.purchaseSucceededEvent += ProductPurchasedSuccessEvent;
			GoogleIABManager.purchaseFailedEvent += ProductPurchasedFailEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += HandleConsumeProductSuccessEvent;
			GoogleIABManager.consumePurchaseFailedEvent += HandleConsumeProductFailEvent;

		}

		public static IABAndroidManagerWrapper  Singleton {
			get { if (singleton == null) {
					singleton = new IABAndroidManagerWrapper ();
				}
				
				return singleton; }
		}
		
		/// <summary>
		/// Walks store.groups[*].items in configuration order. It keeps each name the store manager
		/// reports available whose local data has a store id. Returns an empty list when there is
		/// no store section.
		/// </summary>
		public List<MobUIStoreItem> StoreItems {
			get {
				List<MobUIStoreItem> storeItems = new List<MobUIStoreItem>();
				
				Hashtable storeHash = MobUIConstantsManager.Singleton.GetElement<Hashtable> ("store");
				if(storeHash==null)
					return storeItems;
				ArrayList storeGroupsArray = storeHash ["groups"] as ArrayList;
				
				List<string> storeItemNames=new List<string>();
				foreach(Hashtable storeGroup in storeGroupsArray)
				{
					foreach(string itemName in storeGroup.GetElement<ArrayList>("items"))
					{
						storeItemNames.Add(itemName);
					}
				}
				
				foreach(string storeItemName in storeItemNames)
				{
					if(MobUIStoreManager.Singleton.CheckAvaibleItem(storeItemName)){
						MobUIStoreItem localStoreItem= MobUIStoreManager.Singleton.GetItemLocalData(storeItemName);
						if( localStoreItem.StoreID != null)
						{
							storeItems.Add( localStoreItem );
						}
					}
				}
				
				return storeItems;
			}
		}

		public void Initialize ()
		{
			GoogleIAB.init (MobUIConstantsManager.Singleton.GetElement<string> ("BHIAPGoogle", "publickey"));
		}
		
		/// <summary>
		/// Example: two RequestProductData calls before billing is supported leave
		/// pendingBillingRequest true. The first Update after the supported event sends one query
		/// and clears the flag. No further query goes out until a result resets processingBilling.
		/// </summary>
		public void Update() {
			if (enableActive && pendingBillingRequest && !processingBilling) {
				processingBilling = true;
				QueryBilling();
				pendingBillingRequest = false;
			}
		}
		
		/// <summary>
		/// Queries every configured product, not just the requested ones, so one answer fills the
		/// cache for all of them.
		/// </summary>
		public void QueryBilling() {
			List<string> skus = new List<string>();
			foreach (MobUIStoreItem storeItem in StoreItems) {
				if(storeItem.StoreID!=null)
					skus.Add(storeItem.StoreID);
			}
			GoogleIAB.queryInventory(skus.ToArray());
		}

		public void RequestProductData(string id,Action<GoogleSkuInfo> success,Action<string> fail)
		{
			// Cached products are answered synchronously; otherwise the handler waits for the next
			// inventory result.
			if (skuDataMap.ContainsKey( id))
			{
				if( success != null)
				{
					success.Invoke(skuDataMap[id]);	
				}
			}
			else
			{
				RequestProductHandler handler = new RequestProductHandler();
				handler.Success  = success;
				handler.Fail = fail;
				requestData[id] = handler;
				pendingBillingRequest = true;
			}
		}

		public void BuyProduct ( 
			string id,
			bool isConsumable,
			Action success,
			Action<string> fail)
		{
			// Purchases only SKUs already cached from an inventory result; otherwise billing is
			// initialized again.
			if(skuDataMap.ContainsKey(id))
			{
				BuyProductHandler handler= new BuyProductHandler();
				handler.Success = success;
				handler.Fail = fail;
				handler.isConsumable = isConsumable;
				// Keyed by product id, so a second purchase of the same id replaces the earlier
				// handler.
				buyProductHandlers[id]= handler;
				GoogleIAB.purchaseProduct(id);
			}
			else
			{
				Initialize();
			}
		}


		public void ConsumeProduct(string id,Action success,Action<string> fail)
		{
			ConsumeProductHandler handler = new ConsumeProductHandler ();
			handler.Success = success;
			handler.Fail = fail;
			consumeData [id] = handler;
			GoogleIAB.consumeProduct (id);
		}

		/// <summary>
		/// First resolves the waiting lookup for each returned SKU. Then it settles owned
		/// purchases: consumables are consumed and finished once consumption succeeds, while other
		/// items are finished directly.
		/// </summary>
		public void HandleQueryBillingSuccess (List<GooglePurchase> purchases,List<GoogleSkuInfo> skuInfo)
		{
			Debug.Log("HandleQueryBillingSuccess");
			processingBilling = false;
			
			foreach (GoogleSkuInfo info in skuInfo)
			{
				Debug.Log( "HandleQueryBillingSuccess " + info.productId); 
				skuDataMap[info.productId]= info;
				if (requestData.ContainsKey( info.productId))
				{
					RequestProductHandler handler = requestData[info.productId];
					handler.Success( info);
					requestData.Remove(info.productId);
				}
			}


				foreach (GooglePurchase purchase in purchases)
				{
					MobUIStoreItem item = storeItemMap[ purchase.productId];
				
						if( item.Type == "consumable")
						{

						ConsumeProduct(purchase.productId,()=>{
							Debug.Log( "Anonymous Consume Success " + purchase.productId);
							MobUIStoreManager.Singleton.FinishTransaction(item);
						},(message)=>{
							Debug.Log( "Anonymous Consume Fail " + purchase.productId + " " + message);
						});

						}
						else
						{
							MobUIStoreManager.Singleton.FinishTransaction(item);
						}
				}


		}
		
		public void HandleQueryBillingFail (string message)
		{
			// Copies the keys first because entries are removed while iterating. Every waiting
			// lookup fails with the same message.
			foreach( string key in new List<string>( requestData.Keys))
			{
				requestData[key].Fail( message);
				requestData.Remove(key);
			}
			
			processingBilling = false;
		}

		
		/// <summary>
		/// Queues an initial inventory query, so owned purchases and SKU data arrive without an
		/// explicit lookup.
		/// </summary>
		public void HandleIABAndroidManagerbillingSupportedEvent()
		{
			enableActive = true;
			pendingBillingRequest = true;
		}
		
		public void HandleIABAndroidManagerbillingNotSupportedEvent (string message)
		{
			Debug.LogWarning( "Billing not supported. \n" + message);
		}
		
		
		/// <summary>
		/// With a registered handler, a consumable succeeds only after consumption and any other
		/// item succeeds at once. A purchase with no handler is consumed anyway, and finished
		/// against its store item if one is mapped.
		/// </summary>
		public void ProductPurchasedSuccessEvent (GooglePurchase purchase)
		{
			Debug.Log ("Purchase Success " + purchase.productId);
			if( buyProductHandlers.ContainsKey(purchase.productId))
			{
				BuyProductHandler handler = (BuyProductHandler) buyProductHandlers[purchase.productId];
				if(  handler.isConsumable)
				{
					ConsumeProduct( purchase.productId, handler.Success,handler.Fail);
				}else{
					handler.Success();
				}
				buyProductHandlers.Remove( purchase.productId);
			}else{
				ConsumeProduct(purchase.productId,()=>{
					Debug.Log( "Anonymous Consume Success " + purchase.productId);
					if( storeItemMap.ContainsKey(purchase.productId))
					{
						MobUIStoreItem item = storeItemMap[ purchase.productId];
						MobUIStoreManager.Singleton.FinishTransaction( item );
					}
				},(message)=>{
					Debug.Log( "Anonymous Consume Fail " + purchase.productId + " " + message);
				});
			}
		}


		/// <summary>
		/// The failure carries no product id, so every pending purchase handler fails and is
		/// dropped. An inventory query then runs, and its result settles any purchases the store
		/// still holds.
		/// </summary>
		public void ProductPurchasedFailEvent (string error)
		{
			Debug.Log ("Purchase Error " + error);
			foreach( BuyProductHandler handler in buyProductHandlers.Values)
			{
					handler.Fail(error);
			}
			buyProductHandlers.Clear();
			QueryBilling();
		}


		/// <summary>
		/// Without a waiting handler, a consumed item found in storeItemMap is finished directly.
		/// </summary>
		public void HandleConsumeProductSuccessEvent (GooglePurchase sku)
		{
			Debug.Log ("Consume Product " + sku.productId);
			if (consumeData.ContainsKey (sku.productId)) {
				consumeData [sku.productId].Success ();
				consumeData.Remove (sku.productId);
			}
			else if( storeItemMap.ContainsKey (sku.productId)) {
				MobUIStoreItem item = storeItemMap [sku.productId];
				MobUIStoreManager.Singleton.FinishTransaction (item);
			}      
		}

		public void HandleConsumeProductFailEvent (string message)
		{
			Debug.Log ("Consume Error " + message);
			// The failure carries no product id, so every waiting consume handler receives the
			// message.
			foreach (ConsumeProductHandler handler in consumeData.Values) {
				handler.Fail (message);
			}
		}
	}
}
