namespace NGameProcess.NField.NFunction
{
    using System;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using SkillFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
    using SkillIcon = NGameObject.NControl.NSkill.SkillIcon;
    using EControlSet = NGameObject.NControl.NMainInterface.ControlContainer.EControlSet;
    using TabType = NGameProcess.NField.NHandler.NControl.NSkillMenu.TouchTab.Type;

    /// <summary>
    /// Skill menu (icons of a skill layer and the quick slots they are registered to), the skill
    /// popup, the cool time marks of the main interface skill slots and the buff deck around the
    /// player.
    /// </summary>
    public static class Skill
    {
        /// <summary>
        /// Seconds the buff deck stays shown without a touch.
        /// </summary>
        private const int BUFF_HUD_VISIBLE_SECOND = 5;

        /// <summary>
        /// Tip object shown by the last SkillTip tab; hidden again on the next tab change.
        /// </summary>
        private static UnityEngine.Transform currentTip;

        public static void Open()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.SkillMenu)
                return;

            field.SkillMenu = Loader<NGameObject.NObject.NField.NControl.Skill>.Load(LoadComplete);
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.Skill objectControl)
        {
            var control = objectControl.Control;
            control.Enable(true);

            control.BtnChangeMode.Handler = new NHandler.NControl.NSkillPopup.NRegistPopup.ChangeMode();
            for (int i = 0; i < control.RegistSlots.Count; ++i)
            {
                control.RegistSlots[i].BtnRegist.Handler = new NHandler.NControl.NSkillPopup.NRegistPopup.Regist(i);
                control.RegistSlots[i].BtnUnregist.Handler = new NHandler.NControl.NSkillPopup.NRegistPopup.Unregist(i);
            }
            control.SetRegistMode(NGameObject.NControl.Skill.ERegistMode.Regist);

            // Each set shows the container of the control type the main interface uses for it.
            var container = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer;
            EControlSet[] sets = { container.ControlSet, container.ControlSet2, container.ControlSet3 };
            for (int i = 0; i < sets.Length; ++i)
                control.SetRegistContainer(i, (EControlSet.TypeA == sets[i]) ? NGameObject.NControl.Skill.ERegistContainer.TypeA : NGameObject.NControl.Skill.ERegistContainer.TypeB);

            for (int i = 0; i < control.RegistSlots.Count; ++i)
            {
                var slot = control.RegistSlots[i];
                SkillFlyweight registed;
                if (false == Logic.Static.Entity.User.QuickSlot.SkillTree.TryGetValue((byte)i, out registed))
                {
                    slot.Clear(9 == i % 10);
                    continue;
                }
                slot.Flyweight = registed;
                slot.Icon.spriteName = MenuIcon(registed);
                slot.SetPlusIcon(false);
            }

            foreach (Swift.Infra.NFlyweight.AFlyweight layer in Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Static.Instance.Container)
            {
                ChangeTab((layer as Logic.NTable.NFlyweight.NBattle.NSkill.SkillLayer.Flyweight).Index.Value, TabType.Skill, null);
                break;
            }
        }

        /// <summary>
        /// A Skill tab fills the icon panel with the job's skills of the layer, each shown at the
        /// level learned (its root when not learned yet); a SkillTip tab hides the panel and shows
        /// the child object of that name.
        /// </summary>
        public static void ChangeTab(int layerIndex, TabType type, string tipObjectName)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SkillMenu || null == field.SkillMenu.Control)
                return;

            var control = field.SkillMenu.Control;
            var panel = control.IconPanel;
            if (null != currentTip)
                currentTip.gameObject.SetActive(false);
            currentTip = null;

            panel.gameObject.SetActive(TabType.Skill == type);
            if (TabType.SkillTip == type)
            {
                currentTip = control.transform.Find(tipObjectName);
                if (null != currentTip)
                    currentTip.gameObject.SetActive(true);
                return;
            }

            panel.Layer = layerIndex;
            panel.Page = 0;
            panel.Initialize();
            panel.SelectMark.SetActive(false);

            var player = Logic.Static.Entity.User.Property.Player;
            int userLevel = player.Level.Level.Index.Value;
            int index = 0;
            foreach (Logic.NTable.NFlyweight.NCharacter.Job.Flyweight.SkillElement element in player.Job.SkillDeck)
            {
                SkillFlyweight root = element.Flyweight;
                if (null == root || null == root.SkillLayer || layerIndex != root.SkillLayer.Index.Value)
                    continue;
                if (index >= panel.IconList.Count)
                    break;

                SkillFlyweight learned = Logic.Static.Entity.User.SkillDeck.SearchRoot(root.Index);
                SkillFlyweight shown = learned ?? root;
                SkillIcon icon = panel.IconList[index];
                icon.Index = index;
                icon.SetFrame(panel.Page);
                icon.Flyweight = shown.pair as ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
                icon.Icon.spriteName = MenuIcon(shown);
                icon.lbLevel.text = ((null != learned) ? learned.Level : 0).ToString();
                if (null != learned)
                    icon.SetState((null == learned.nextFlyweight) ? SkillIcon.EState.Master : SkillIcon.EState.Learn);
                else
                    icon.SetState((userLevel < root.SkillLayer.RequiredLevel.Value) ? SkillIcon.EState.Lock : SkillIcon.EState.Learnable);
                icon.Btn.Handler = new NHandler.NControl.NSkillMenu.TouchIcon(icon);
                icon.gameObject.SetActive(true);
                ++index;
            }
        }

        /// <summary>
        /// The first shown icon of the panel, or null while the menu or its icons are not there.
        /// </summary>
        public static SkillIcon GetFirstIcon()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SkillMenu || null == field.SkillMenu.Control)
                return null;

            foreach (SkillIcon icon in field.SkillMenu.Control.IconPanel.IconList)
            {
                if (icon.gameObject.activeSelf)
                    return icon;
            }
            return null;
        }

        /// <summary>
        /// Selects the icon's skill (the one the regist slots register) and moves the select mark
        /// onto it.
        /// </summary>
        public static void FocusIcon(SkillIcon icon)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SkillMenu || null == field.SkillMenu.Control || null == icon.Flyweight)
                return;

            var control = field.SkillMenu.Control;
            control.Flyweight = icon.Flyweight.Logic;

            var panel = control.IconPanel;
            panel.SelectMark.transform.position = icon.transform.position;
            panel.SelectMark.SetActive(true);
            panel.SelectLevel.text = icon.lbLevel.text;
            foreach (SkillIcon each in panel.IconList)
                each.SelectMark.SetActive(each == icon);
        }

        /// <summary>
        /// ItemReset asks to confirm a skill point reset by the first clear item of the bag.
        /// </summary>
        public static void OpenSkillPopup(NGameObject.NControl.SkillPopup.EType type)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.SkillPopup)
                return;

            field.SkillPopup = Loader<NGameObject.NObject.NField.NControl.SkillPopup>.Load(LoadCompleteSkillPopup);
            field.SkillPopup.Type = type;
        }

        private static void LoadCompleteSkillPopup(NGameObject.NObject.NField.NControl.SkillPopup objectControl)
        {
            var control = objectControl.Control;
            control.Enable(true);
            control.RegistPopup.BtnClose.Handler = new NHandler.NControl.NSkillPopup.Close();
            control.ResetPopup.BtnClose.Handler = new NHandler.NControl.NSkillPopup.Close();
            control.ResetPopup.BtnCancel.Handler = new NHandler.NControl.NSkillPopup.Close();

            if (NGameObject.NControl.SkillPopup.EType.ItemReset == objectControl.Type)
            {
                control.RegistPopup.gameObject.SetActive(false);
                control.ResetPopup.gameObject.SetActive(true);
                control.ResetPopup.BtnConfirm.Handler = new NHandler.NControl.NSkillPopup.NItemResetPopup.Confirm();
                control.ResetPopup.BtnConfirm.SetReturnKey(FindClearSkillPointItem());
            }
        }

        /// <summary>
        /// True when skill points have been spent in any layer.
        /// </summary>
        public static bool IsUseSkillPoint()
        {
            foreach (int point in Logic.Static.Entity.User.SkillDeck.PointTree.Values)
            {
                if (0 < point)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the bag holds an item that clears skill points.
        /// </summary>
        public static bool IsUseClearSkillPoint()
        {
            return null != FindClearSkillPointItem();
        }

        /// <summary>
        /// Whether the account's crystals pay the skill reset (Battle.SkillResetCrystal); a reset
        /// that is not paid in crystals needs none.
        /// </summary>
        public static bool IsResetConditionCash(bool isCash)
        {
            if (false == isCash)
                return true;
            return Logic.Static.Entity.Account.Cash >= Logic.NConfig.Static.NLogic.Battle.SkillResetCrystal;
        }

        /// <summary>
        /// Passive skills, skills the user does not use and skills not learned go on no quick
        /// slot; code is then the system message telling why.
        /// </summary>
        public static bool IsRegistableSkill(SkillFlyweight flyweight, out string code)
        {
            code = string.Empty;
            if (null == flyweight || (flyweight.Active.Null && flyweight.Teleport.Null) || false == flyweight.IsUserUseSkill)
                code = "Skill_CantRegistPassive";
            else if (false == Logic.Static.Entity.User.SkillDeck.SkillTree.ContainsKey((uint)flyweight.Index))
                code = "Skill_CantRegistNolearned";
            return string.IsNullOrEmpty(code);
        }

        /// <summary>
        /// Switches the active skill set of the main interface between its A and B control types.
        /// </summary>
        public static void SwapButtonChange()
        {
            var container = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer;
            switch (Logic.Static.Entity.User.QuickSlot.ActiveSkillSet)
            {
                case 0: container.ControlSet = Swap(container, container.ControlSet, container.ControlTypeA, container.ControlTypeB); break;
                case 1: container.ControlSet2 = Swap(container, container.ControlSet2, container.ControlTypeA2, container.ControlTypeB2); break;
                case 2: container.ControlSet3 = Swap(container, container.ControlSet3, container.ControlTypeA3, container.ControlTypeB3); break;
            }
        }

        private static EControlSet Swap(NGameObject.NControl.NMainInterface.ControlContainer container, EControlSet current, UnityEngine.GameObject typeA, UnityEngine.GameObject typeB)
        {
            EControlSet next = (EControlSet.TypeA == current) ? EControlSet.TypeB : EControlSet.TypeA;
            typeA.SetActive(EControlSet.TypeA == next);
            typeB.SetActive(EControlSet.TypeB == next);
            container.SwapButtonA.SetActive(EControlSet.TypeA == next);
            container.SwapButtonB.SetActive(EControlSet.TypeB == next);
            return next;
        }

        public static void ShowBuffHud()
        {
            var buffDeck = NGameObject.NObject.Static.Instance.Field.PC.BuffDeck;
            buffDeck.SetVisibleTime(BUFF_HUD_VISIBLE_SECOND);
            buffDeck.SetActive(true);
            buffDeck.gameObject.SetActive(true);
        }

        public static void HideBuffHud()
        {
            var buffDeck = NGameObject.NObject.Static.Instance.Field.PC.BuffDeck;
            buffDeck.SetActive(false);
            buffDeck.gameObject.SetActive(false);
        }

        /// <summary>
        /// The handle is the skill index: every quick slot holding the skill shows the part of the
        /// cool time left and the whole seconds left, e.g. 2300 ticks show "3".
        /// </summary>
        public static void UpdateCoolTime(int handle, long remainTick, float ratio)
        {
            string remain = ((remainTick + 999) / 1000).ToString();
            foreach (var slot in SlotsOf(handle))
                slot.CoolTime.SetData(1f - ratio, remain);
        }

        public static void FinishCoolTime(int handle)
        {
            foreach (var slot in SlotsOf(handle))
            {
                slot.ClearCoolTime();
                slot.CoolTimeFinishAnim.gameObject.SetActive(true);
            }
        }

        public static void CancelCoolTime(int handle)
        {
            foreach (var slot in SlotsOf(handle))
                slot.ClearCoolTime();
        }

        public static void UnRegistCoolTime(int handle)
        {
            NGameObject.NObject.Static.Instance.Field.SkillCoolTime.Unregist(handle);
        }

        /// <summary>
        /// Starts the cool time of each kept skill (its cool time waits until the skill's effect
        /// ends) and takes it off the keep list.
        /// </summary>
        public static void RegistKeepSkillCooltime()
        {
            var coolTime = NGameObject.NObject.Static.Instance.Field.SkillCoolTime;
            var keepSkills = new System.Collections.Generic.List<SkillFlyweight>(coolTime.KeepSkillTree.Values);
            foreach (SkillFlyweight flyweight in keepSkills)
            {
                int start = Environment.TickCount;
                coolTime.Regist(flyweight.Index, new NGameObject.NObject.NField.CoolTime.Info(start, start + flyweight.Active.Cooltime.IndividualTimeLength));
                coolTime.RemoveKeepSkill(flyweight.Index);
            }
        }

        private static System.Collections.Generic.IEnumerable<NGameObject.NControl.NMainInterface.SkillSlot> SlotsOf(int skillIndex)
        {
            var skillTree = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ControlContainer.SkillTree;
            foreach (var pair in Logic.Static.Entity.User.QuickSlot.SkillTree)
            {
                NGameObject.NControl.NMainInterface.SkillSlot slot = null;
                if (skillIndex == pair.Value.Index && skillTree.TryGetValue(pair.Key, out slot))
                    yield return slot;
            }
        }

        private static string MenuIcon(SkillFlyweight flyweight)
        {
            var pair = flyweight.pair as ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
            return (null != pair) ? pair.SkillMenuIcon : "blank64";
        }

        private static Logic.NFeature.Item FindClearSkillPointItem()
        {
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
            {
                if (item.Base.Flyweight.ClearSkillPoint)
                    return item;
            }
            return null;
        }
    }
}
