/*
 * Opens the star force upgrade menu for the item shown in the item info popup, after a chain of
 * checks that each end with a system message. The user's battler must be enabled and the focused
 * item must be upgradable equipment. One specific item index is refused. A period item must be
 * neither term-dated nor expired.
 */
using NGameObject.NControl;
using UnityEngine;

using NGameObject.NObject;
using NGameProcess.NStatic;

using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using Logic.NFeature;
using Logic.NFeature.NItem;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;
using Logic.NPerform.NGame.NDevelop;

using System;
using StarforceUpgrade = NGameProcess.NField.NFunction.StarforceUpgrade;

namespace NGameProcess.NField.NHandler.NControl.NOption
{
    public class OpenUpgrade : NBase.NObject.IHandler
	{
		#region IHandler implements
		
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
			// A disabled battler stops here with the 'CannotUseAutoMove' message, before the item
			// is looked at.
			if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
			{
				SystemMessage.Notify("CannotUseAutoMove");
				return;
			}
			bool itemEnalbe = true;
            // With no item info popup open, itemEnalbe becomes false and the method returns
            // before ItemInfoPopup is read.
            if (Static.Instance.Field.ItemInfoPopup == null)
                itemEnalbe = false;
            else
            {
                Logic.NFeature.Item item = Static.Instance.Field.ItemInfoPopup.FocusItem;
                // A missing item, equip part or default flyweight, or an equip upgrade entry that
                // is Null, each make the item ineligible.
                if (item == null || item.Equip == null || item.Equip.DefaultFlyweight == null || item.Base.Flyweight.Equip.Upgrade.Null)
                    itemEnalbe = false;

            }
			if( itemEnalbe == false )
			{
				SystemMessage.Notify("Upgrade_ImpossibleItem");
				return;
			}
			DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
		

			Period period = Static.Instance.Field.ItemInfoPopup.FocusItem.Period;
            // This index check runs after the period is read but before any period test, so that
            // item is refused whatever its period.
            if (Static.Instance.Field.ItemInfoPopup.FocusItem.Base.Flyweight.Index == 11873)
            {
                SystemMessage.Notify("EventRing_NotUpgrade");
                return;
            }

			// Infinite items open the menu directly. Otherwise a non-zero TermDate blocks, then an
			// EndTime before the server's current time blocks, and an item that passes both opens
			// the menu.
			if (period.IsInfinite)
			{
			   StarforceUpgrade.OpenMenu();
			}
		   else if (period.TermDate != 0)
			{	
				SystemMessage.Notify("Upgrade_Not_Enable_Period_Item");
				return;
			}
			else if ( period.EndTime < now)
			{ 
				SystemMessage.Notify("Upgrade_Expire_Period_Item");
				return;
			}
			else
			StarforceUpgrade.OpenMenu();
      }

		#endregion
    }
}
