/*
 * A list row holding a single description text label.
 */
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NExpedition
{
	public class BossDescItem : UIListItem
	{
		public UBNC.CUIText TextDesc;
	}
}
