/*
 * Updates the field's main interface from game state. Every public method first fetches the loaded
 * control through GetControl and returns when it is missing. They then write values taken from the
 * player, account, server clock or tables into the status bars, menus, duty alarm, controller,
 * boss frame effect and quick prompts. UpdateDutyAlarm refills two lists kept on the field's main
 * interface object, and the focus index stored on the alarm lets later calls keep or move the
 * shown task. InitializeControl wires the handlers once on a freshly loaded control. The rest can
 * be called at any time.
 */
using System.Collections.Generic;
using NGameObject.NControl.NMainInterface;

namespace NGameProcess.NField.NFunction.NUI
{
    /// <summary>
    /// The field's main interface: status bars, menus, controller, alarms and the quick prompts.
    /// Every call does nothing before the main interface has loaded.
    /// </summary>
    public static class MainInterface
    {
        private static NGameObject.NControl.MainInterface GetControl()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A missing field or main interface object gives null, and so does an object whose
            // Control is not yet set.
            if (null == field || null == field.MainInterface)
                return null;
            return field.MainInterface.Control;
        }

        #region Status

        public static void SetHP(uint hp, uint maxHp, bool anim)
        {
            var control = GetControl();
            if (null == control)
                return;
            var status = control.StatusContainer;
            SetGauge(status.HPSlider, status.HPValue, status.HPEffect, hp, maxHp, anim);
        }

        public static void SetMP(uint mp, uint maxMp, bool anim)
        {
            var control = GetControl();
            if (null == control)
                return;
            var status = control.StatusContainer;
            SetGauge(status.MPSlider, status.MPValue, status.MPEffect, mp, maxMp, anim);
        }

        // The warning blinks while the gauge is under EFFECT_START_RATIO.
        private static void SetGauge(UIBase.NComponent.CUISlider slider, UIBase.NComponent.CUIText text, TweenAlpha effect, uint value, uint max, bool anim)
        {
            // A max of 0 gives 0 instead of dividing by zero. 250 of 1000 gives 0.25, and a value
            // above max is clamped to 1, while the text still shows the raw "1200/1000".
            float ratio = (0 == max) ? 0f : UnityEngine.Mathf.Clamp01((float)value / max);
            // The animated path also receives the warning threshold.
            if (anim)
                slider.SetAnimValue(ratio, NGameObject.NControl.MainInterface.EFFECT_START_RATIO);
            else
                slider.SetValue(ratio);
            text.SetText(value + "/" + max);
            if (null != effect)
                effect.gameObject.SetActive(ratio < NGameObject.NControl.MainInterface.EFFECT_START_RATIO);
        }

        /// <summary>
        /// 1234 of 10000 shows the bar at 12.34% and the text "12.34%".
        /// </summary>
        public static void SetExp(ulong exp, ulong maxExp)
        {
            var control = GetControl();
            if (null == control)
                return;
            // Only the upper end needs capping because both values are unsigned. 15000 of 10000
            // shows a full bar.
            double ratio = (0 == maxExp) ? 0d : System.Math.Min(1d, (double)exp / maxExp);
            var status = control.StatusContainer;
            status.LevelSlider.SetValue((float)ratio);
            // The invariant culture keeps the decimal point as "." whatever the device locale. For
            // example, 1 of 3 shows "33.33%".
            status.LevelExpPercent.SetText((ratio * 100d).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + "%");
            // The level text comes from the player's state, not from the arguments.
            status.Level.SetText(Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString());
        }

        /// <summary>
        /// The experience bar follows the player's current experience.
        /// </summary>
        public static void UpdateExpBarSize()
        {
            var player = Logic.Static.Entity.User.Property.Player;
            // The maximum is the experience value of the player's current level entry.
            SetExp((ulong)player.Experience, (ulong)player.Level.Level.Experience.Value);
        }

        public static void SetCash(ulong cash, float delay)
        {
            var control = GetControl();
            if (null != control)
                control.StatusContainer.CashValue.SetText(NFunction.Common.FormatMoneyType(cash));
        }

        public static void SetMetho(ulong metho, float delay)
        {
            var control = GetControl();
            if (null != control)
                control.StatusContainer.MethoValue.SetText(NFunction.Common.FormatMoneyType(metho));
        }

        /// <summary>
        /// The channel the player is connected to.
        /// </summary>
        public static void RefreshChannel()
        {
            var control = GetControl();
            var channel = Logic.Static.Entity.GameServer.ConnectedChannel;
            // Without a connected channel, the previous text stays.
            if (null == control || null == channel)
                return;
            control.Channel.SetText(channel.ChannelIndex.ToString());
        }

        #endregion

        #region Menu

        /// <summary>
        /// The visible menu buttons close up in their registered places.
        /// </summary>
        public static void SortMenu()
        {
            var control = GetControl();
            if (null != control)
                control.MenuContainer.MenuGroup.Sort();
        }

        /// <summary>
        /// On entering a world: the menus that leave for other places (expedition, dungeons,
        /// server move) are offered only on the shared multi fields.
        /// </summary>
        public static void InitializeMenu(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFlyweight)
        {
            var control = GetControl();
            if (null == control || null == worldFlyweight)
                return;

            // Only the MultiField emigrater type counts; every other type hides the four menus.
            bool multiField = worldFlyweight.Emigrater.eType == Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField;
            var menu = control.MenuContainer;
            menu.ExpeditionMenu.gameObject.SetActive(multiField);
            menu.MiniDungeonMenu.gameObject.SetActive(multiField);
            menu.EliteDungeonMenu.gameObject.SetActive(multiField);
            menu.ServerMoveMenu.gameObject.SetActive(multiField);
            // The visibility changes come before the sort, so the sort closes up the gaps left by
            // the hidden menus.
            UpdateInvenFullMark();
            SortMenu();
        }

        /// <summary>
        /// 가방이 가득 찼을 때 표시.
        /// </summary>
        public static void UpdateInvenFullMark()
        {
            var control = GetControl();
            if (null == control || null == control.MenuContainer.InvenFullMark)
                return;

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            // A bag with MaxSize 0 never shows the mark. A size of 100 with a MaxSize of 100 shows
            // it.
            control.MenuContainer.InvenFullMark.SetActive(0 < bag.MaxSize && bag.Size >= bag.MaxSize);
        }

        /// <summary>
        /// The event duty menu is marked new while a finished event duty waits for its reward.
        /// </summary>
        public static void UpdateEventNewMark()
        {
            var control = GetControl();
            if (null == control)
                return;

            bool reward = false;
            foreach (Logic.NFeature.NProperty.EventDuty.Task task in Logic.Static.Entity.Account.EventDuty.TaskTree.Values)
            {
                // A task is ready when it has a table entry, is not yet received, and its count
                // has reached the target, for example 5 of 5. The loop stops at the first such
                // task.
                if (null != task.Flyweight && false == task.Received && task.Count >= task.Flyweight.TargetCount)
                {
                    reward = true;
                    break;
                }
            }
            control.MenuContainer.SetNewNotify(MenuContainer.MenuType.CombinedEventDuty, reward);
        }

        /// <summary>
        /// The buff button counts the player's buffs; without any it shows no count.
        /// </summary>
        public static void UpdateBuffButton()
        {
            var control = GetControl();
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == control || null == field.PC)
                return;

            // With no buffs the count box is hidden; the text is still written.
            int count = field.PC.BuffManager.BuffList.Count;
            control.MenuContainer.BuffCountBoxObject.SetActive(0 < count);
            control.MenuContainer.TextBuffCount.SetText(count.ToString());
        }

        /// <summary>
        /// In a thema dungeon the field's menus, map and side panels step aside for the dungeon's
        /// own panel; false brings them back.
        /// </summary>
        public static void ChangeMainUI(bool isThemaDungeon)
        {
            var control = GetControl();
            if (null == control)
                return;

            bool show = false == isThemaDungeon;
            control.MenuContainer.gameObject.SetActive(show);
            control.SidePanelContainer.gameObject.SetActive(show);
            control.MapButton.gameObject.SetActive(show);
            // The duty alarm's container is hidden as well. UpdateDutyAlarm also sets this
            // container from its task count.
            control.DutyAlarm.ParentContainer.SetActive(show);
        }

        #endregion

        #region Duty

        /// <summary>
        /// The duty alarm walks through the running event duties, then the daily duties; index is
        /// the one to show (the kept one when left out, the first when past the end).
        /// </summary>
        public static void UpdateDutyAlarm(int index = -1)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var control = GetControl();
            if (null == control)
                return;

            // Both lists live on the field's main interface object and are cleared and refilled on
            // each call. Keys are 0-based positions in fill order, so the index lookups below
            // match them.
            Dictionary<int, Logic.NFeature.NProperty.EventDuty.Task> eventDutyTree = field.MainInterface.EventDutyTree;
            Dictionary<int, Logic.NFeature.NProperty.Duty.Task> dutyTree = field.MainInterface.DutyTree;
            eventDutyTree.Clear();
            dutyTree.Clear();

            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (Logic.NFeature.NProperty.EventDuty.Task task in Logic.Static.Entity.Account.EventDuty.TaskTree.Values)
            {
                if (null == task.Flyweight || task.Received)
                    continue;
                // Event tasks count only while not received and while the server's local time lies
                // inside their start and end times, bounds included.
                if (now < task.Flyweight.StartTime || now > task.Flyweight.EndTime)
                    continue;
                eventDutyTree.Add(eventDutyTree.Count, task);
            }
            foreach (Logic.NFeature.NProperty.Duty.Task task in Logic.Static.Entity.User.Property.Duty.DailyTaskTree.Values)
                dutyTree.Add(dutyTree.Count, task);

            DutyAlarm alarm = control.DutyAlarm;
            int total = eventDutyTree.Count + dutyTree.Count;
            // With 2 event tasks and 3 daily tasks the total is 5. An index of -1 keeps the stored
            // focus, 5 wraps to 0, and 3 shows daily entry 1.
            if (0 > index)
                index = alarm.FocusIndex;
            if (index >= total)
                index = 0;
            // The focus is stored before the empty check, so an empty list leaves it at 0.
            alarm.FocusIndex = index;

            alarm.ParentContainer.SetActive(0 < total);
            if (0 == total)
                return;

            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            int progress, max;
            string title;
            if (index < eventDutyTree.Count)
            {
                var eventTask = eventDutyTree[index];
                title = language.GetMessage(eventTask.Flyweight.Title);
                progress = eventTask.Count;
                max = eventTask.Flyweight.TargetCount;
            }
            else
            {
                var task = dutyTree[index - eventDutyTree.Count];
                title = language.GetMessage(task.TaskFlyweight.Title.Value);
                progress = task.PassiveCount;
                max = task.TaskFlyweight.Passive.Count.Value;
            }
            alarm.TextTitle.SetText(title);
            // Progress is capped in the text, so 7 of 5 shows "5/5".
            alarm.TextStatus.SetText(System.Math.Min(progress, max) + "/" + max);
            // A finished duty offers its reward instead of the count.
            alarm.BtnReward.gameObject.SetActive(progress >= max);
            // The arrows show only when there is more than one task to step through.
            alarm.BtnLeft.gameObject.SetActive(1 < total);
            alarm.BtnRight.gameObject.SetActive(1 < total);
        }

        #endregion

        #region Control

        /// <summary>
        /// The loaded main interface's controls: the containers build their lookups, the stick
        /// its points, and the direction, jump and attack buttons and the fever buff's window
        /// and use buttons get their handlers.
        /// </summary>
        public static void InitializeControl(NGameObject.NControl.MainInterface control)
        {
            if (null == control)
                return;

            var container = control.ControlContainer;
            // Each call assigns new handler instances, so calling it again replaces all earlier
            // handlers.
            container.Initialize();
            container.Controller.Initialize();
            container.LeftButton.Handler = new NHandler.NControl.Left();
            container.RightButton.Handler = new NHandler.NControl.Right();
            container.UpButton.Handler = new NHandler.NControl.Up();
            container.DownButton.Handler = new NHandler.NControl.Down();
            container.JumpButton.Handler = new NHandler.NControl.Jump();
            container.AttackButton.Handler = new NHandler.NControl.Attack();
            container.AutoHuntButton.Handler = new NHandler.NControl.NMainInterfaceControlSet.AutoHunt();
            container.DisableAutoHuntButton.Handler = new NHandler.NControl.NMainInterfaceControlSet.DisableAutoHunt();
            control.FeverBuff.BtnFerveBuffInfo.Handler = new NHandler.NControl.NMainInterfaceControlSet.FeverBuff();
            control.FeverBuff.BtnFerveBuffUse.Handler = new NHandler.NControl.NFeverBuff.Use();
            control.MapButton.Handler = new NHandler.NControl.NMainInterfaceControlSet.Map();
            control.DutyAlarm.BtnActive.Handler = new NHandler.NControl.NMainInterface.DutyAlarmActive();
            control.DutyAlarm.BtnReward.Handler = new NHandler.NControl.NMainInterface.DutyAlarmReward();
            control.DutyAlarm.BtnLeft.Handler = new NHandler.NControl.NMainInterface.DutyAlarmLeft();
            control.DutyAlarm.BtnRight.Handler = new NHandler.NControl.NMainInterface.DutyAlarmRight();
            control.StatusContainer.CashPurchaseButton.Handler = new NHandler.NControl.NMainInterfaceStatusSet.PurchaseCash();
            control.StatusContainer.MethoPurchaseButton.Handler = new NHandler.NControl.NMainInterfaceStatusSet.PurchaseMetho();
            control.SidePanelContainer.ToggleButton.Handler = new NHandler.NControl.NMainInterface.NSidePanelContainer.Toggle();
            control.AppleGameCenter.Handler = new NHandler.NControl.NMainInterface.AppleGameCenter();
            control.BuffPanel.ToggleButton.Handler = new NHandler.NControl.NMainInterface.NBuffPanel.Toggle();
        }

        public static void SwapRideSet(bool isRide)
        {
            var control = GetControl();
            if (null != control)
                control.ControlContainer.ReleaseRidingButton.gameObject.SetActive(isRide);
        }

        /// <summary>
        /// The stick leans the way the held direction keys point.
        /// </summary>
        public static void UpdateStick()
        {
            var control = GetControl();
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == control || null == control.ControlContainer.Controller)
                return;

            var toggle = field.Toggle;
            // Opposite keys cancel each other. Up and right give TopRight, left and right with up
            // give Top, and no keys give Center.
            int x = (toggle.Right ? 1 : 0) - (toggle.Left ? 1 : 0);
            int y = (toggle.Up ? 1 : 0) - (toggle.Down ? 1 : 0);
            Controller.EDirection direction = Controller.EDirection.Center;
            if (0 < y)
                direction = (0 < x) ? Controller.EDirection.TopRight : (0 > x) ? Controller.EDirection.TopLeft : Controller.EDirection.Top;
            else if (0 > y)
                direction = (0 < x) ? Controller.EDirection.BottomRight : (0 > x) ? Controller.EDirection.BottomLeft : Controller.EDirection.Bottom;
            else if (0 != x)
                direction = (0 < x) ? Controller.EDirection.Right : Controller.EDirection.Left;
            control.ControlContainer.Controller.SetPosition(direction);
        }

        /// <summary>
        /// The direction keys are shown disabled while the player may not move.
        /// </summary>
        public static void UpdateDirectionActive()
        {
            var control = GetControl();
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == control || null == field.PC || null == field.Control)
                return;
            // The disabled overlay tracks the field control's Move lock.
            control.ControlContainer.DisableDirection.SetActive(field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move));
        }

        public static void UpdateDirectionControlTick()
        {
            var control = GetControl();
            if (null != control)
                control.ControlContainer.SetLastDirectionControlTick(Logic.Static.Entity.ServerTick);
        }

        /// <summary>
        /// The registration blinks of the quick slots start again together, so they blink as one.
        /// </summary>
        public static void SyncSlotEffect()
        {
            var control = GetControl();
            if (null == control)
                return;

            var container = control.ControlContainer;
            foreach (PotionSlot slot in container.ListPotionSlot)
                Restart(slot.RegistEffect);
            foreach (PetSlot slot in container.ListPetSlot)
                Restart(slot.RegistEffect);
            Restart(container.RideSlot.RegistEffect);
        }

        private static void Restart(TweenAlpha tween)
        {
            // Inactive tweens are skipped. Active ones are reset and played forward from the
            // start, so they run in phase.
            if (null == tween || false == tween.gameObject.activeInHierarchy)
                return;
            tween.ResetToBeginning();
            tween.PlayForward();
        }

        #endregion

        #region Boss frame

        /// <summary>
        /// The screen is framed as in an elite boss fight while the boss stands.
        /// </summary>
        public static void ShowBossFrameEffect()
        {
            var control = GetControl();
            if (null == control)
                return;

            // The width is twice the left-bottom anchor's x distance and the height twice the
            // right-top anchor's y distance. Anchors at x -640 and y 360 give 1280 by 720.
            UnityEngine.Vector2 screenSize = new UnityEngine.Vector2(UnityEngine.Mathf.Abs(control.LeftBottomAnchor.transform.localPosition.x * 2f), UnityEngine.Mathf.Abs(control.RightTopAnchor.transform.localPosition.y * 2f));
            var textures = ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container;

            List<NBase.NObject.NFlyweight.Asset> frameList = new List<NBase.NObject.NFlyweight.Asset>();
            // The frames EliteFrameEffect_0 to EliteFrameEffect_7 are looked up by code. Missing
            // ones are dropped, so the list can be shorter or empty, and it is played anyway.
            for (int i = 0; i < 8; ++i)
            {
                var frame = textures.SearchCode("EliteFrameEffect_" + i);
                if (null != frame)
                    frameList.Add(frame.AssetFlyweight);
            }
            control.FinishEffect.gameObject.SetActive(true);
            control.FinishEffect.Play(frameList, 1.2f, screenSize, 10000);

            // The border plays only when its texture exists.
            var border = textures.SearchCode("EliteFrame");
            if (null != border)
            {
                control.SceneEffect.gameObject.SetActive(true);
                control.SceneEffect.Play(border.AssetFlyweight, 10000f, screenSize, 1);
            }
        }

        public static void HideBossFrameEffect()
        {
            var control = GetControl();
            if (null == control)
                return;

            // Both effects drop their textures before they are deactivated.
            control.FinishEffect.DeleteAllTexture();
            control.FinishEffect.gameObject.SetActive(false);
            control.SceneEffect.DeleteAllTexture();
            control.SceneEffect.gameObject.SetActive(false);
        }

        #endregion

        #region Quick prompts

        /// <summary>
        /// Offers the better equipment just found: its icon, grade, name and the abilities it
        /// changes.
        /// </summary>
        public static void ShowQuickEquip(Logic.NFeature.Item item, NGameObject.NObject.NField.QuickEquipManager.ComparedInfo comparedInfo)
        {
            var control = GetControl();
            if (null == control || null == item)
                return;

            QuickEquip quickEquip = control.QuickEquip;
            var itemFlyweight = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            quickEquip.Icon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
            // The grade sprite is hidden for items with no equip part or no grade.
            if (itemFlyweight.Equip.Null || null == itemFlyweight.Equip.Grade)
                quickEquip.Grade.gameObject.SetActive(false);
            else
            {
                quickEquip.Grade.gameObject.SetActive(true);
                quickEquip.Grade.SetSprite(itemFlyweight.Equip.Grade.IconName.Value);
            }
            quickEquip.Name.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language));

            // One changed ability fits the single row; more take the double rows.
            List<CompareAbility.AbilityObject.AblilityData> abilityList = comparedInfo.AbilityObject.AbilityList;
            QuickEquip.Ability ability = (1 < abilityList.Count) ? quickEquip.DoubleAbility : quickEquip.SingleAbility;
            quickEquip.SingleAbility.Container.SetActive(ability == quickEquip.SingleAbility);
            quickEquip.DoubleAbility.Container.SetActive(ability == quickEquip.DoubleAbility);
            // The loop runs over the chosen row set's slots. Slots beyond the ability count are
            // hidden, so 3 abilities in 4 slots hide the 4th. Abilities beyond the slot count are
            // not shown.
            for (int i = 0; i < ability.Texts.Count; ++i)
            {
                bool exist = i < abilityList.Count;
                ability.Icons[i].gameObject.SetActive(exist);
                ability.Texts[i].gameObject.SetActive(exist);
                if (false == exist)
                    continue;
                ability.Icons[i].SetSprite(abilityList[i].iconName, true);
                ability.Texts[i].SetColor(abilityList[i].fontColor);
                ability.Texts[i].SetText(abilityList[i].Value);
            }

            quickEquip.EquipButton.Handler = new NHandler.NControl.NMainInterface.QuickEquipConfirm();
            quickEquip.CloseButton.Handler = new NHandler.NControl.NMainInterface.QuickEquipClose();
            // The effect stays hidden until ShowQuickEquipEffect plays it.
            quickEquip.Effect.gameObject.SetActive(false);
            quickEquip.gameObject.SetActive(true);
        }

        /// <summary>
        /// The prompt goes and its suggestion with it.
        /// </summary>
        public static void CloseQuickEquip()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var control = GetControl();
            if (null == control)
                return;

            control.QuickEquip.gameObject.SetActive(false);
            var manager = field.QuickEquipManager;
            // The shown suggestion is removed from the manager, and the manager's visible slot is
            // cleared.
            if (null != manager.VisibleInfo)
            {
                manager.Remove(manager.VisibleInfo);
                manager.VisibleInfo = null;
            }
        }

        public static void ShowQuickEquipEffect(UIBase.NComponent.CUIPackedSprite.CallbackState callback)
        {
            var control = GetControl();
            if (null == control)
                return;

            var effect = control.QuickEquip.Effect;
            effect.gameObject.SetActive(true);
            var animations = effect.Sprite.textureAnimations;
            // The sprite's first animation is played, or an empty name when it has none, and the
            // callback is passed through.
            effect.PlayAnim(0 < animations.Length ? animations[0].name : string.Empty, callback);
        }

        public static void HideQuickEquipEffect()
        {
            var control = GetControl();
            if (null != control)
                control.QuickEquip.Effect.gameObject.SetActive(false);
        }

        /// <summary>
        /// Skill points were gained on the skill layer: the prompt leads to the skill window.
        /// </summary>
        public static void ShowQuickSkillSet(int layerIndex)
        {
            var control = GetControl();
            if (null == control)
                return;

            QuickSkillSet quickSkillSet = control.QuickSkillSet;
            quickSkillSet.SkillSetButton.Handler = new NHandler.NControl.NMainInterface.QuickSkillSetConfirm();
            quickSkillSet.CloseButton.Handler = new NHandler.NControl.NMainInterface.QuickSkillSetCancel();
            quickSkillSet.gameObject.SetActive(true);
        }

        public static void CloseQuickSkillset()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var control = GetControl();
            if (null == control)
                return;

            control.QuickSkillSet.gameObject.SetActive(false);
            // The skill manager's IsShow flag is cleared along with the prompt.
            field.QuickSkillManager.IsShow = false;
        }

        #endregion

        #region Maintenance

        /// <summary>
        /// A forced maintenance can only be confirmed or left; a chosen one can also be closed.
        /// </summary>
        public static void ShowMaintenanceAlarm(bool isForce)
        {
            var control = GetControl();
            if (null == control)
                return;

            MaintenanceAlarm alarm = control.MaintenanceAlarm;
            MaintenanceAlarm.EType type = isForce ? MaintenanceAlarm.EType.Force : MaintenanceAlarm.EType.Select;
            alarm.SetType(type);
            // The message key is built from the type's name, for example "MaintenanceAlarm_Force".
            alarm.SetFormatDesc(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("MaintenanceAlarm_" + type));
            alarm.BtnForceConfirm.Handler = new NHandler.NControl.NMainInterface.MaintenanceAlarmForceConfirm();
            alarm.BtnForceExit.Handler = new NHandler.NControl.NMainInterface.MaintenanceAlarmForceExit();
            alarm.BtnSelectConfirm.Handler = new NHandler.NControl.NMainInterface.MaintenanceAlarmSelectConfirm();
            alarm.BtnSelectExit.Handler = new NHandler.NControl.NMainInterface.MaintenanceAlarmSelectExit();
            alarm.BtnClose.Handler = new NHandler.NControl.NMainInterface.MaintenanceAlarmClose();
            alarm.Show();
            // Only one button set stays active: the force set or the select set.
            alarm.ForceSet.SetActive(isForce);
            alarm.SelectSet.SetActive(false == isForce);
        }

        /// <summary>
        /// The time left until the server closes, as minutes and seconds.
        /// </summary>
        public static void UpdateMaintenanceAlarm(System.DateTime kickTime)
        {
            var control = GetControl();
            if (null == control)
                return;

            System.TimeSpan remain = kickTime - Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if (remain < System.TimeSpan.Zero)
                remain = System.TimeSpan.Zero;
            // The remaining time is clamped at zero. Whole minutes come from TotalMinutes, so 90
            // seconds show "01:30" and 75.5 minutes show "75:30".
            control.MaintenanceAlarm.SetDescription(string.Format("{0:00}:{1:00}", (int)remain.TotalMinutes, remain.Seconds));
        }

        public static void CloseMaintenanceAlarm()
        {
            var control = GetControl();
            if (null != control)
                control.MaintenanceAlarm.Close();
        }

        #endregion
    }
}
