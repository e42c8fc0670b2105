/*
 * A list row for the shop display that exposes the Card components it contains through CardList.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NObject;
using UIBase.NObject.NList;
using UIBase;
using UIBase.NComponent;
using UIBase.NComponent.NList;

using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl.NCristalShop.NDisplay
{
	public class CristalShopListItem : UIListItem
	{
		public List<Card> CardList;
	}
}
