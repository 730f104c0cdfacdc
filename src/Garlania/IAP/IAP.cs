/*
 * Callback delegate types for in-app purchase steps; each receives a Result, and product lookup
 * also receives the product list.
 */
using System.Collections.Generic;

namespace Garlania.IAP
{
	public class IAP
	{
		public delegate void OnRemain(Result result);

		public delegate void OnGetProducts(Result result, List<Product> lstProduct);

		public delegate void OnInitialize(Result result);

		public delegate void OnPurchase(Result result);
	}
}
