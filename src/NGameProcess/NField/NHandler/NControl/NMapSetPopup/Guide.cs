/*
 * Starts auto-navigation to the point selected in the map-set popup. On release it checks, in
 * order, that the player can act, that the target region is registered and reachable, and that its
 * portals are open. It then starts navigation with the found warp path and an optional dummy
 * target. Finally it unloads the popup, the world map and the field map and nulls the field's
 * references to them. A failed check shows a system message, or nothing, and returns before
 * anything is closed or started.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using System.Collections.Generic;
using Function = NGameProcess.NField.NFunction;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMapSetPopup
{
    public class Guide : IHandler
    {
        public Guide() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        
        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> 특정 ' 이동 장소' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            // The first three checks return silently: a disabled battler, a dead character, or an
            // inactive base action.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                return;
            }
            if (Static.Instance.Field.PC.ActionNew.IsDead == true)
            {
                return;
            }
            if (Static.Instance.Field.PC.ActionNew.Stock.Base.IsActive == false)
            {
                return;
            }

            // While control is enabled the move is refused with the impossible-move message.
            if (Logic.Static.Entity.User.Property.Control.Enable == true)
            {
                SystemMessage.Notify("FieldMap_ImpossibleMove");
                return;
            }
            
            Field field = Static.Instance.Field;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;
            Point point = field.MapSetPopup.FocusPoint;
            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = field.MapSetPopup.FocusDummy;
            // A focus point must be set. Further down, point is dereferenced without a
            // null check, so a dummy with no point is ignored here.
            if (point == null)
            {
                return;
            }

            // SearchPath fills this with warps from the current world to the target. It stays
            // empty when the target is in the current world, in which case navigation gets only
            // the dummy.
            List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> list = new List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight>();
            if (point.WorldFlyweight == world)
            {
                // Same world without a dummy: the start-move message is shown and the method
                // returns without starting navigation or closing any window.
                if (dummy == null)
                {
                    SystemMessage.Notify("AutoMove_StartMove");
                    return;
                }
            }
            else
            {
                // 이동 불가능한 지역이면,
                bool registration = false;
                // The target must be in the auto-move list of the player's world group, or of the
                // connected world's group when the player has star force.
                if (world.StarForce.Count > 0)
                {
                    foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement worldElement in world.StarForce.ConnectWorldCode.WorldGroup.AutoMoveList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight autoMoveWorld = worldElement.Flyweight;
                        if (autoMoveWorld == point.WorldFlyweight)
                        {
                            registration = true;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement worldElement in world.WorldGroup.AutoMoveList)
                    {
                        Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight autoMoveWorld = worldElement.Flyweight;
                        if (autoMoveWorld == point.WorldFlyweight)
                        {
                            registration = true;
                            break;
                        }
                    }
                }

                if (registration == false)
                {
                    SystemMessage.Notify("FieldMap_ImpossibleMove");
                    return;
                }

                // 이동 불가능한 길이면,
                bool possibleNavigate = WorldGroup.SearchPath(world, point.WorldFlyweight, list, 100);
                // SearchPath is called with 100 as its last argument. When it returns false, no
                // path was recorded and the impossible-navigate message ends the press.
                if (possibleNavigate == false)
                {
                    SystemMessage.Notify("FieldMap_ImpossibleNavigate");
                    return;
                }
            }

            // The portal condition is checked for both same-world and other-world targets.
            // Close_Level formats the language message with the world's required level as its
            // first argument, so a level of 50 fills {0} with 50. The message type comes from the
            // system-message table. Close_Quest shows the impossible-move message. Any other
            // condition continues.
            Portal.PortalCondition condition = Portal.GetAllPortalConditionByToPlace(point.WorldFlyweight);
            if (condition == Portal.PortalCondition.Close_Level)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");

                string str = string.Format(language.Msg.Value, /*level*/point.WorldFlyweight.RequiredLevel);
                SystemMessage.Notify(str, message.MessageType.Flyweight);
                return;
            }
            else if (condition == Portal.PortalCondition.Close_Quest)
            {
                SystemMessage.Notify("FieldMap_ImpossibleMove");
                return;
            }
            
            // The dummy is passed to navigation only when one is focused; the warp list is passed
            // in both cases.
            if (dummy == null)
            {
                Static.Instance.Field.Navigation.Start(list);
            }
            else
            {
                Static.Instance.Field.Navigation.Start(list, dummy);
            }

            // The popup and both map windows are unloaded only after navigation has started, so
            // every failed check above leaves them open.
            Loader<NGameObject.NObject.NField.NControl.MapSetPopup>.Unload(field.MapSetPopup);
            field.MapSetPopup = null;

            // RoadMap.Close and WorldMap.Close run before the world map and field map objects are
            // unloaded and their references nulled.
            Function.RoadMap.Close();
            Function.WorldMap.Close();
            Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);
            field.WorldMap = null;
            Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
            field.FieldMap = null;

            SystemMessage.Notify("AutoMove_StartMove");
        }
    }
}
