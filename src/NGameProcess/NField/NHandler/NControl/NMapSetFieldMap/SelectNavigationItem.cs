/*
 * Reacts to an entry being picked from the field map's navigation list, reading the chosen entry
 * from the shared UI component's Temp.Key. On the party tab it selects a party group and opens the
 * party list popup for its leader. It also records that leader for PartyRequest. On other tabs it
 * marks the chosen dummy entry and makes it the map's focus. It then updates the star-force state
 * and may show the auto-move button.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl.NFieldMap;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using Logic.NTable.NFlyweight.NWorld;
using UIBase.NComponent.NList;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NPerform.NGame.NParty;
using Logic.NPerform.NGame.NUser;

namespace NGameProcess.NField.NHandler.NControl.NMapSetFieldMap
{
	public class SelectNavigationItem : IHandler
	{
		public SelectNavigationItem()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NavigationListItem item = UIBase.NComponent.Static.Instance.Temp.Key as NavigationListItem;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            
            // On the party tab, the leader data and request button are reset first, so pressing a
            // non-group entry leaves no earlier leader behind.
            if (field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party)
            {
                field.FieldMap.Control.PartyRequest.SetActive(false);
                field.FieldMap.GroupLeaderCharNo = 0;//항상 초기화해줌.
                field.FieldMap.GroupLeaderName = string.Empty;

                if (item.PartyGroupItem)
                {
                    // Every list entry is visited so that only the pressed one ends up selected.
                    // Entries are matched by reference.
                    foreach (ListItem listItem in field.FieldMap.Control.NavigationList.ListItem)
                    {
                        NavigationListItem castedItem = listItem.Item as NavigationListItem;

                        if (castedItem == item)
                        {
                            castedItem.SetSelect(true);
                            // The party request button is shown again only when the pressed
                            // entry's LeaderPartyRequest flag is set.
                            if (item.LeaderPartyRequest)
                                field.FieldMap.Control.PartyRequest.SetActive(true);

                            // The popup is cleared before the list for this leader is requested,
                            // and only then opened and shown.
                            field.FieldMap.Control.PartyListPopup.PartyListClear();
                            NField.NFunction.Party.Request_PartyList(item.LeaderCharNo);
                            field.FieldMap.Control.PartyListPopup.open();
                            field.FieldMap.Control.PartyListPopupObject.SetActive(true);
                            field.FieldMap.GroupLeaderCharNo = item.LeaderCharNo;
                            field.FieldMap.GroupLeaderName = item.LeaderName;
                        }
                        else
                        {
                            castedItem.SetSelect(false);
                        }
                    }
                }
                else
                {
                    // A non-group entry clears every selection and closes the party list.
                    foreach (ListItem listItem in field.FieldMap.Control.NavigationList.ListItem)
                    {
                        NavigationListItem castedItem = listItem.Item as NavigationListItem;

                        castedItem.SetSelect(false);
                    }

                    NGameProcess.NField.NFunction.RoadMap.PartyListClose();
                    field.FieldMap.Control.PartyListPopupObject.SetActive(false);
                }
            }
            else
            {
            foreach (ListItem listItem in field.FieldMap.Control.NavigationList.ListItem)
            {
                NavigationListItem castedItem = listItem.Item as NavigationListItem;
                // An entry without a dummy flyweight only clears selections. With one, the pressed
                // entry becomes the focus dummy and the others are deselected.
                if (item.DummyFlyweight == null)
                {
                    castedItem.SetSelect(false);
                }
                else
                {
                    if (castedItem != item)
                    {
                        castedItem.SetSelect(false);
                    }
                    else
                    {
                        castedItem.SetSelect(true);
                        field.FieldMap.FocusDummy = item.DummyFlyweight;

                        // The point goal is reset to null before the point icons are re-sorted.
                        NGameProcess.NField.NFunction.RoadMap.SetPointGoal(null);
                        NGameProcess.NField.NFunction.RoadMap.SortPointIcon();

                         

                        // Star-force state is always overwritten, so an earlier star-force pick
                        // does not carry over to a plain entry.
                        if (item.isStarForce)
                        {
                            field.FieldMap.IsStarForce = item.isStarForce;
                            field.FieldMap.StarForcePortalName = item.StarForcePortalName;
                        }
                        else
                        {
                            field.FieldMap.IsStarForce = false;
                            field.FieldMap.StarForcePortalName = string.Empty;
                        }


                        // When the focused world differs from the user's world and the auto-move
                        // button is hidden, continue moves to the next entry and leaves both
                        // buttons as they are. In every other case the auto-move button is shown
                        // and its dummy counterpart is hidden.
                        if ((field.FieldMap.FocusPoint.WorldFlyweight != Logic.Static.Entity.User.Property.World.Flyweight) &&
                            (field.FieldMap.Control.AutoMoveButton.gameObject.activeInHierarchy == false))
                        {
                            continue;
                        }

                        field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(true);
                        field.FieldMap.Control.AutoMoveButtonDummy.gameObject.SetActive(false);
                    }
                }
					}
            }
        }
	}
}
