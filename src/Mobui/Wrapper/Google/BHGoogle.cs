/*
 * Singleton facade for in-app billing. It forwards initialization, product lookup, purchase and
 * the Update tick to the single IABAndroidManagerWrapper instance, so every caller shares its
 * state.
 */
using System;
using BHPlugins.GooglePlay;

namespace MobUI.IAP
{
	public class BHGoogle
	{
		private static BHGoogle   singleton;

		public BHGoogle ()
		{
		}


		public static BHGoogle  Singleton {
			get { if (singleton == null) {
					singleton = new BHGoogle ();
				}

				return singleton; }
		}

		public void Initialize()
		{
			IABAndroidManagerWrapper.Singleton.Initialize();
		}

		public void RequestProductData(string productIdentifier,Action<GoogleSkuInfo> productReceived,Action<string> productRequestFailed)
		{
			IABAndroidManagerWrapper.Singleton.RequestProductData( productIdentifier, productReceived, productRequestFailed);
		}

		public void BuyProduct ( 
			string id,
			bool isConsumable,
			Action success,
			Action<string> fail)
		{
			IABAndroidManagerWrapper.Singleton.BuyProduct(id,isConsumable,success,fail);
		}

		/// <summary>
		/// Must be called repeatedly. Queued product lookups only reach the store from inside this
		/// tick.
		/// </summary>
		public void Update() 
		{
			 IABAndroidManagerWrapper.Singleton.Update();
		}
	}
}
