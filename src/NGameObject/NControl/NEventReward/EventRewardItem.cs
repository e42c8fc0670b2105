/*
 * A list item type adding no members to UIListItem.
 */
using UIBase.NObject.NList;
using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEventReward
{
	public class EventRewardItem : UIListItem
	{
	}
}
