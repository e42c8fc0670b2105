/*
 * Exposes the package popup control and keeps a table of PurchaseInfo entries keyed by int, where
 * each entry links a purchase with its product data.
 */
using System.Collections.Generic;
using Logic.NConfig;
using Logic.NTable.NDynamic;
using EventPackage = Logic.NTable.NDynamic.EventPackage;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		public class NormalPackagePopup : AObjectControl
		{
			/// <summary>
			/// Created with the object and returned as-is by PurchaseTree, so callers add and
			/// remove entries on this same instance.
			/// </summary>
			private Dictionary<int, PurchaseInfo> purchaseTree = new Dictionary<int, PurchaseInfo>();
			
			public NGameObject.NControl.NormalPackagePopup Control {
                get {
                    return this.GetControl() as NGameObject.NControl.NormalPackagePopup;
                }
            }
			
			public Dictionary<int, PurchaseInfo> PurchaseTree
			{
				get {
					return this.purchaseTree;
				}
			}
			
			/// <summary>
			/// Groups a purchase with its event product, its localized store product and a linked
			/// product.
			/// </summary>
			public class PurchaseInfo
			{
				public Purchase purchase;
				public EventPackage.Product product;
				public NGameObject.NPurchase.LocalizedProduct localProduct;
				public EventPackage.Product linkProduct;
			}
		}
	}
}
