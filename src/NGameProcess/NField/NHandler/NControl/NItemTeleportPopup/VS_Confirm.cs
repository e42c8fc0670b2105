/*
 * Handles taps on the item-teleport popup. Confirm checks a pending teleport and then either shows
 * a refusal popup or sends the use request. PeriodCancel and PeriodConfirm only close the popup.
 * Confirm reads the item, the target world and an optional dummy from the field's
 * ItemTeleportPopup, so that popup must be loaded when OnUp runs. The checks run in a fixed order:
 * the item is still in the bag, the current world allows item teleport, the world groups match,
 * the destination's portal condition passes, and then the dummy and same-world cases are decided.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemTeleportPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            var item          = field.ItemTeleportPopup.logicItem;
            var                  toWorld           = field.ItemTeleportPopup.ToWorld;
            var                  toDummy           = field.ItemTeleportPopup.ToDummy;

            // Only the item and the target world are asserted. ToDummy may be null, and its
            // presence decides which form of the request is sent further down.
            Swift.Infra.Trace.Assert(null != field.ItemTeleportPopup.logicItem);
            Swift.Infra.Trace.Assert(null != field.ItemTeleportPopup.ToWorld);

            var bag = Logic.Static.Entity.User.Bag;
            // The item is looked up in the bag by its ItemNo. If it is gone, the notice and chat
            // line are shown, and the popup and any open field or world map are unloaded.
            var exist = bag.ItemTree.ContainsKey(item.Base.ItemNo);
            if (!exist)
            {
                var SystemMessageBinaryFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ItemTeleportPopup_ExpirePeriod_Item_Delete");
                var languageBinaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ItemTeleportPopup_ExpirePeriod_Item_Delete");

                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageBinaryFlyweight.Msg.Value, SystemMessageBinaryFlyweight.MessageType.Flyweight);
                NGameProcess.NField.NFunction.NChat.Chat.AddSystem(languageBinaryFlyweight.Msg.Value);

                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemTeleportPopup>.Unload(field.ItemTeleportPopup);
                // The reference is nulled after unloading so that later code does not see the
                // unloaded popup as still open.
                field.ItemTeleportPopup = null;

                // Each map is unloaded only if it is currently loaded, and its reference is then
                // cleared the same way.
                if (null != field.FieldMap)
                {
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
                    field.FieldMap = null;
                }

                if (null != field.WorldMap)
                {
                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);
                    field.WorldMap = null;
                }

                return;
            }
            
            var current = Logic.Static.Entity.User.Property.World.Flyweight;
            if (false == current.CanUseItemTeleport)
            {
                NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.ImpossiblePlace);
                return;
            }

			var src = item.Base.Flyweight;
			// An item whose table data forbids moving between worlds must stay inside one
			// WorldGroupSet. When the current world has StarForce entries, for example a count of
			// 2, the target is compared with the group of StarForce.ConnectWorldCode instead of
			// the current world's own group.
			if (false == src.Teleport.MoveBetweenWorld)
			{
				if (current.StarForce.Count > 0)
				{
					if (toWorld.WorldGroup.WorldGroupSet != current.StarForce.ConnectWorldCode.WorldGroup.WorldGroupSet)
					{
						NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.ImpossiblePlace);
						return;
					}
				}
				else
				if (toWorld.WorldGroup.WorldGroupSet != current.WorldGroup.WorldGroupSet)
				{
					NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.ImpossiblePlace);
					return;
				}
			}

            // 포탈이 닫혀있는 곳으로 아이템 사용해서 이동하려는 경우 팝업.
            var enum_portal_condition = NGameProcess.NField.NFunction.Portal.GetAllPortalConditionByToPlace(toWorld);
            // Close_Level shows the level refusal and Close_Quest shows the place refusal. Any
            // other condition falls through to the sends below.
            if (enum_portal_condition == NGameProcess.NField.NFunction.Portal.PortalCondition.Close_Level)
            {
                NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.ImpossibleLevel);
                return;
            }
            else if (enum_portal_condition == NGameProcess.NField.NFunction.Portal.PortalCondition.Close_Quest)
            {
                NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.ImpossiblePlace);
                return;
            }

            // With a dummy, the request carries the dummy index. It is sent before the same-world
            // check, so a dummy inside the current world is still accepted.
            if (null != toDummy)
            {
				Logic.NPerform.NGame.NItem.QA_UseTeleport.Send(item.Base.ItemNo, toWorld.Index, toDummy.Index);
                return;
            }

            // Without a dummy, choosing the world the user is already in shows the CurrentWorld
            // popup and sends nothing.
            if (toWorld.Equals(current))
            {
                NGameProcess.NField.NFunction.ItemTeleport.OpenPopup(NGameObject.NControl.ItemTeleportPopup.EType.CurrentWorld);
                return;
            }

            Logic.NPerform.NGame.NItem.QA_UseTeleport.Send(item.Base.ItemNo, toWorld.Index);
        }
    }

    /// <summary>
    /// PeriodCancel and PeriodConfirm behave the same: each closes the popup through ItemTeleport
    /// and sends nothing.
    /// </summary>
    public class PeriodCancel : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameProcess.NField.NFunction.ItemTeleport.ClosePopup();
        }
    }

    public class PeriodConfirm : NBase.NObject.IHandler
    {
        public void OnDown() {}

        public void OnLongDown() {}

        public void OnHover() {}

        public void OnUp()
        {
            NGameProcess.NField.NFunction.ItemTeleport.ClosePopup();
        }
    }
}
