/*
 * Exposes the item shop component and overrides SetBackButton and SetTutorial with empty bodies.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class Shop : IControl
    {
        // Component
        public NTransactionSet.ItemShop ItemShop;

		#region Method
		public override void SetBackButton() { }
		public override void SetTutorial()
		{
		}
		#endregion
	}
}
