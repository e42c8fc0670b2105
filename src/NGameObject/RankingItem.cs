/*
 * List row for a ranking entry: rank, name and value labels, a user-info button, a box object and
 * the character number of that row's player.
 */
using UnityEngine;

namespace NGameObject
{
	namespace NControl
	{
		namespace NExpedition
		{
			namespace NRanking
			{
				public class RankingItem : UIBase.NObject.NList.UIListItem
				{
					public UIBase.NComponent.CUIText TextRanking;
					public UIBase.NComponent.CUIText TextName;
					public UIBase.NComponent.CUIText TextValue;
					public UIBase.NComponent.CUIButton BtnUserInfo;					
					public GameObject BoxObject;

					#region PROPERTY
					public long CharNo { set; get; }
					#endregion
				}
			}
		}
	}
}
