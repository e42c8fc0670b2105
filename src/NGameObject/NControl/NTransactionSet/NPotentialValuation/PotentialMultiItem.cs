/*
 * Holds several Item variants in one list row. Initialize hides all of them so the caller can show
 * one and record it as ActiveItem.
 */
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet.NPotentialValuation
{
	public class PotentialMultiItem : UIBase.NObject.NList.UIListItem
	{
		public System.Collections.Generic.List< Item > listItem = new System.Collections.Generic.List<Item>();

		[HideInInspector]
		public UIBase.NObject.NList.UIListItem ActiveItem;
		
		public void Initialize()
		{
			foreach(Item cell in listItem)
			{
				cell.gameObject.SetActive(false);
				
			}
			
		}

		
	}
}
