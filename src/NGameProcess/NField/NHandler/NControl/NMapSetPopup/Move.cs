/*
 * Handles the move button in the map-set popup. It refuses the move under control locks or an
 * active skill. If the player is on a chair, it leaves the chair and mounts a vehicle when one is
 * available. It then either navigates to a dummy inside the current world, or finds a warp path to
 * another registered world. In both cases it starts local navigation and sends
 * CQ_NavigateWorldGroup with the same path and dummy, after which a Restore built with false
 * captures the pet. Unlike Guide, it leaves the popup and map windows loaded.
 */
using System.Collections.Generic;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NSkill;
using Logic.NPerform.NGame.NWorld;
using Static = NGameObject.NObject.Static;
using Suit = Logic.NFeature.NProperty.Suit;

namespace NGameProcess.NField.NHandler.NControl.NMapSetPopup
{
    public class Move : IHandler
    {
        public Move() { }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        
        public void OnUp()
        {
            Field field = Static.Instance.Field;
            
            // Enabled user control refuses the move with the impossible-move message.
            if (Logic.Static.Entity.User.Property.Control.Enable == true)
            {
                SystemMessage.Notify("FieldMap_ImpossibleMove");
                return;
            }
            // A move lock on the field, enabled control on the PC's logic agent, or a skill as the
            // current extra action each refuse the move with the navigation message.
            if (field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move) || field.PC.LogicAgent.Property.Control.Enable)
            {
                SystemMessage.Notify("Quest_CanNotUseNavigation");
                return;
            }
            if (field.PC.ActionNew.Stock.Extra is Logic.NFeature.NProperty.NAction.NExtra.Skill)
            {
                SystemMessage.Notify("Quest_CanNotUseNavigation");
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;
            Point point = field.MapSetPopup.FocusPoint;
            Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = field.MapSetPopup.FocusDummy;
            // Without a focus point there is no target, so the press is ignored. A dummy alone is
            // not enough.
            if (point == null)
            {
                return;
            }

            // When riding a chair, a ride-leave is sent first. Then a ride-enter follows,
            // preferring the item-set vehicle over an equipped general vehicle. If neither exists,
            // no ride-enter is sent.
            if (Static.Instance.Field.PC.ActionNew.IsRide)
            {
                Suit suit = Logic.Static.Entity.User.Property.Suit;
                if (suit.RideType == Suit.VehicleType.Chair) // 의자 타는 중
                {
                    // 의자 타는 중이면
                    QA_RideLeave.Send();
                    
                    if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null)
                    {
                        QA_RideEnter.Send(Suit.VehicleType.ItemSet_Vehicle);
                    }
                    else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle)
                    {
                        QA_RideEnter.Send(Suit.VehicleType.General_Vehicle);
                    }
                }
            }

            // The target is in the current world. With no dummy the player is only told they are
            // already in this region. With a dummy, navigation starts with an empty warp list and
            // the server request gets null for the path.
            if (point.WorldFlyweight == world)
            {
                if (dummy == null)
                {
                    SystemMessage.Notify("FieldMap_CurrentRegion");
                }
                else
                {
                    List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> list = new List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight>();
                    Static.Instance.Field.Navigation.Start(list, dummy);

                    // IsRide is read again here, after any chair handling above. A vehicle is
                    // requested only when the character is not already riding, with the item-set
                    // vehicle checked first.
                    if (Static.Instance.Field.PC.ActionNew.IsRide == false)
                    {
                        if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null)
                        {
                            QA_RideEnter.Send(Suit.VehicleType.ItemSet_Vehicle);
                        }
                        else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle)
                        {
                            QA_RideEnter.Send(Suit.VehicleType.General_Vehicle);
                        }
                    }

                    CQ_NavigateWorldGroup.Send(null, dummy);
                    NHandler.NMonoBehaviour.Restore restore = new NHandler.NMonoBehaviour.Restore(false);
                    restore.CapturePet();
                }
                // The same-world case always ends here, so the registration and path checks below
                // apply only to other worlds.
                return;
            }

            // 이동 불가능한 지역이면,
            bool registration = false;
            // Registration uses the connected world's auto-move list when the player has star
            // force, and the current group's list otherwise.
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
            List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight> list2 = new List<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight>();
            // SearchPath fills list2 with the warps to the target, called with 100 as its last
            // argument. False ends the press with the impossible-navigate message.
            bool possibleNavigate = WorldGroup.SearchPath(world, point.WorldFlyweight, list2, 100);
            if (possibleNavigate == false)
            {
                SystemMessage.Notify("FieldMap_ImpossibleNavigate");
                return;
            }
            
            // Close_Level formats the language message with the world's required level as its
            // first argument, so a required level of 50 fills {0} with 50. Close_Quest shows the
            // impossible-move message.
            Portal.PortalCondition condition = Portal.GetAllPortalConditionByToPlace(point.WorldFlyweight);
            if (condition == Portal.PortalCondition.Close_Level)
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("AutoMove_BadLevelCondition");

                string str = string.Format(language.Msg.Value, /*level*/point.WorldFlyweight.RequiredLevel);
                SystemMessage.Notify(str, message.MessageType.Flyweight);
                return;
            }
            if (condition == Portal.PortalCondition.Close_Quest)
            {
                SystemMessage.Notify("FieldMap_ImpossibleMove");
                return;
            }

            // The dummy is passed to local navigation only when one is focused.
            if (dummy != null)
            {
                Static.Instance.Field.Navigation.Start(list2, dummy);
            }
            else
            {
                Static.Instance.Field.Navigation.Start(list2);
            }

            // Same vehicle choice as above: the item-set vehicle first, then an equipped general
            // vehicle, and only when not already riding.
            if (Static.Instance.Field.PC.ActionNew.IsRide == false)
            {
                if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null)
                {
                    QA_RideEnter.Send(Suit.VehicleType.ItemSet_Vehicle);
                }
                else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle)
                {
                    QA_RideEnter.Send(Suit.VehicleType.General_Vehicle);
                }
            }

            // The server gets the same path and dummy that local navigation started with, and the
            // pet capture follows the send.
            CQ_NavigateWorldGroup.Send(list2, dummy);
            NHandler.NMonoBehaviour.Restore restore2 = new NHandler.NMonoBehaviour.Restore(false);
            restore2.CapturePet();
        }
    }
}
