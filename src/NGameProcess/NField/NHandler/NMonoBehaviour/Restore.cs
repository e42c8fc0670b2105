/*
 * Records what the player had running (summoned pets, the ridden vehicle, auto-hunt and quest
 * navigation) and replays it once the player character is back in a usable state. Constructing a
 * Restore attaches a Component bound to it on the player character's GameObject, and the caller
 * then chooses what to record through the Capture methods. Each frame, Component.Update checks a
 * series of conditions and returns until all of them pass. In that frame it resends the pet calls,
 * the ride request, the control enable and the quest navigation, then destroys the logic object's
 * GameObject. If the character dies first, that GameObject is destroyed with nothing restored.
 */
using System;
using System.Collections.Generic;
using NBase;
using UnityEngine;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NControl;
using UIBase;
using CombatStatus = UIBase.NHud.CombatStatus;
using Logic.NTable.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NItem;
using Logic.NPerform.NGame.NSkill;
using Logic.NPerform.NGame.NUser;
using Logic.NTable.NFlyweight.NQuest;

namespace NGameProcess.NField.NHandler.NMonoBehaviour
{
    public class Restore : NBase.ALogicObject
    {
        /// <summary>
        /// Maps each slot offset to the item flyweight of the pet summoned in that slot at capture
        /// time.
        /// </summary>
        private Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> petSlotTree = new Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();

        private bool rideCapture = false;

        /// <summary>
        /// When true, Update also waits for no direction input, an active base action with no jump,
        /// an ExtraType other than 3 and no held attack button. It also resends the control enable
        /// after quest navigation.
        /// </summary>
        public bool releaseAuto = false;

        #region Getter

        public Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> PetSlotTree
        {
            get { return petSlotTree; }
        }

        public bool RideCapture
        {
            get;
            private set;
        }

        public Logic.NFeature.NProperty.Suit.VehicleType RideType
        {
            get;
            private set;
        }

        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Vehicle
        {
            get;
            private set;
        }

        public bool AutoHunt
        {
            get;
            private set;
        }

        public Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight AutoQuest
        {
            get;
            private set;
        }

        #endregion

        #region Public

        public Restore(bool releaseAuto = false)
        {
            this.releaseAuto = releaseAuto;

            var field = NGameObject.NObject.Static.Instance.Field;

            // Binds a Component to this object on the player character's GameObject so that its
            // Update performs the restore.
            NBase.ALogicObjectComponent2<Restore>.Combine<Component>(field.PC.gameObject, this, null);
        }

        public void CapturePet()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            // Clearing first means a repeated capture holds only the current pets and does not hit
            // leftover keys that Dictionary.Add would reject.
            petSlotTree.Clear();
            // 모든 펫 기억.
            foreach (var slot in Logic.Static.Entity.User.PetDeck.SlotTree)
            {
                // Only slots with a summoned pet are recorded.
                if (null == slot.Value.petAgent)
                    continue;

                petSlotTree.Add(slot.Value.offset, slot.Value.item.Base.Flyweight);

                // Locks pet combat status once per recorded pet.
                if (null != field.PC.CombatStatus)
                    field.PC.CombatStatus.Lock(CombatStatus.ELock.Pet);
            }
        }

        public void CaptureRiding()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            // If the player is not riding, RideCapture stays false and nothing is re-ridden.
            if (!field.PC.ActionNew.IsRide)
                return;

            RideCapture = true;
            RideType = Logic.Static.Entity.User.Property.Suit.RideType;
            // 탈것 기억.
            foreach (var item in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                // The first suit slot whose paired client flyweight has a vehicle is recorded, and
                // the search stops there.
                var vehicle = item.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (vehicle.Vehicle.Null)
                    continue;

                Vehicle = item.Value.Item.Base.Flyweight;
                break;
            }
        }

        public void CaptureAutoHunt()
        {
            // Auto-hunt is recorded only with control enabled, no world navigation and no quest
            // navigation playing.
            if (!Logic.Static.Entity.User.Property.Control.Enable)
                return;

            if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
                return;

            var field = NGameObject.NObject.Static.Instance.Field;
            if (field.QuestNavigation.IsPlaying)
                return;

			AutoHunt = true;
        }

        public void CaptureAutoQuest()
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            if (!field.QuestNavigation.IsPlaying)
                return;

            // The task is kept so Update can restart navigation to it.
            AutoQuest = field.QuestNavigation.Task;
        }


        #endregion
    }

    public class Component : NBase.ALogicObjectComponent2<NGameProcess.NField.NHandler.NMonoBehaviour.Restore>
    {
        #region Unity Callback

        public override void Update()
        {
            if (null == LogicObject)
                return;

            var field = NGameObject.NObject.Static.Instance.Field;
            // A dead character ends the restore without replaying anything.
            if (field.PC.ActionNew.IsDead)
            {
                GameObject.Destroy(LogicObject.GameObject);
                return;
            }

            // Idle
            if (!field.PC.ActionNew.IsEnter)
                return;

            // Navigate Progress
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
                return;

            // Also waits until the reconnect and channel selection popups are gone and the user is
            // synced.
            if (null != field.ReconnectPopup)
                return;

            if (null != field.SelectChannel)
                return;

            if (!Logic.Static.Entity.User.Sync)
                return;

            if (LogicObject.releaseAuto)
            {
				if (field.Toggle.Left || field.Toggle.Right || field.Toggle.Up || field.Toggle.Down )
					return;

				if (!field.PC.ActionNew.Stock.Base.IsActive || field.PC.ActionNew.Stock.Jump.IsJumping )
					return;

                //지속시전
                if(field.PC.ActionNew.ExtraType == 3)
                    return;

                //스킬버튼이 눌려진 상태 일때
                switch (Logic.Static.Entity.User.QuickSlot.ActiveSkillSet)
                {
                    // Waits while the attack button of active skill set 0, 1 or 2 is held; any
                    // other set value does not wait.
                    case 0:
                        if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AttackButton.Pressed)
                            return;
                        break;
                    case 1:
                        if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AttackButton2.Pressed)
                            return;
                        break;
                    case 2:
                        if (NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.AttackButton3.Pressed)
                            return;
                        break;
                }
            }

            // 펫
            foreach (var flyweight in LogicObject.PetSlotTree)
            {
                Logic.NFeature.NProperty.PetDeck.Slot slot = null;
                Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(flyweight.Key, out slot);
                // A pet is recalled only if its slot still holds the same item and has no pet out.
                if (null == slot || slot.item.Base.Flyweight != flyweight.Value || slot.petAgent != null)
                    continue;

                CQ_CallPet.Send(flyweight.Key);
            }

            // 탈것
            if (LogicObject.RideCapture && !field.PC.ActionNew.IsRide)
            {
                // For a general vehicle, the same item is looked up in the suit and ridden as a
                // chair or a general vehicle according to its code's Chair flag.
                if (Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle == LogicObject.RideType && null != LogicObject.Vehicle)
                {
                    foreach (var item in Logic.Static.Entity.User.Property.Suit.SlotTree)
                    {
                        var vehicle = item.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        if (vehicle.Vehicle.Null)
                            continue;
                        if (item.Value.Item.Base.Flyweight != LogicObject.Vehicle)
                            continue;

                        if (!vehicle.Vehicle.Code.Chair)
                            QA_RideEnter.Send(Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle);
                        else
                            QA_RideEnter.Send(Logic.NFeature.NProperty.Suit.VehicleType.Chair);
                        break;
                    }
                }
                else if (Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle == LogicObject.RideType)
                {
                    // An item-set vehicle is requested only if the suit still has one.
                    var vehicle = Logic.Static.Entity.User.Property.Suit.SetItemVehicle;
                    if (null != vehicle)
                        QA_RideEnter.Send(Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle);
                }
            }

            if (LogicObject.AutoHunt)
            {
                CN_EnableControl.Send(true, true);
            }

            // 퀘스트 네비
            if (null != LogicObject.AutoQuest)
            {
                field.QuestNavigation.Play(LogicObject.AutoQuest, true);

				// 퀘스트 자동사냥이 초기화 되서 한번 더 Send
				if(LogicObject.releaseAuto){
					CN_EnableControl.Send(true, true);
				}
            }

            // Destroying the GameObject makes the restore happen only once.
            GameObject.Destroy(LogicObject.GameObject);
        }

        #endregion
    }
}
