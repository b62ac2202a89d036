/*
 * Structs that bundle success and failure callbacks for buy, consume and product-request calls,
 * where each failure callback receives a string.
 */
using System;

namespace BHPlugins.GooglePlay
{
	public struct BuyProductHandler
	{
		public Action Success;
		public Action<string> Fail;
		public bool isConsumable;
	}

	public struct ConsumeProductHandler
	{
		public Action Success;
		public Action<string> Fail;
	}

	public struct RequestProductHandler
	{
		public Action<GoogleSkuInfo> Success;
		public Action<string> Fail;
	}
}
