using System;
using System.Text;

using ClientLogic.Table.NFlyweight.NLanguage;

using NGameObject.NControl.NSkillPopup;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using LogicSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;
using Calculate = Logic.NTable.NFlyweight.NBattle.NResult.BinaryCalculate;
using Result = Logic.NTable.NFlyweight.NBattle.NResult.Result;
using Buff = Logic.NTable.NFlyweight.NBattle.Buff;
using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    /// <summary>
    /// A description line of one skill value: the language text, then the value of the shown
    /// level. As in the other hit descriptions, the value goes to the highlighted part only when
    /// the previous level has it with another value; a level without it adds no line.
    /// </summary>
    abstract class ValueDescription : IDescription
    {
        protected enum EFormat
        {
            Number,
            Second,
            Percent,
            Permill,
        }

        public abstract string Type { get; }

        protected virtual EFormat Format { get { return EFormat.Number; } }

        /// <summary>
        /// The value in the skill at the column's orders, or null when the skill has none there.
        /// </summary>
        protected abstract int? Read(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int subHitOrder, int elementIndex);

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight,
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int? value = (null == flyweight) ? null : Read(flyweight.Logic, stateOrder, hitOrder, subHitOrder, elementIndex);
            if (null == value) return;
            int? prevValue = (null == prevflyweight) ? null : Read(prevflyweight.Logic, stateOrder, hitOrder, subHitOrder, elementIndex);

            ListItem listItemInfo = new ListItem();
            DescriptionListItem descriptionListItem = listView.Add(listItemInfo, false) as DescriptionListItem;

            StringBuilder baseDescriptionString = new StringBuilder(Language.Static.Instance.GetMessage(languageCode));
            StringBuilder differenceDescriptionString = new StringBuilder();

            // Raw values are compared, so the conversion for display does not hide a change.
            StringBuilder target = (null != prevValue && prevValue != value) ? differenceDescriptionString : baseDescriptionString;
            target.Append(ToText(value.Value));

            descriptionListItem.SetNormalContents(listItemInfo, baseDescriptionString.ToString(), differenceDescriptionString.ToString());
        }

        string ToText(int value)
        {
            switch (Format)
            {
                case EFormat.Second:
                    // Lengths are milliseconds: 2500 shows as 2.5 and the localized second unit.
                    return (value / 1000f).ToString() + Language.Static.Instance.GetMessage("SkillDesc.Second");
                case EFormat.Percent:
                    return value.ToString() + "%";
                case EFormat.Permill:
                    // A raw permill of 1234 shows as 1.2%, as the indirect damage ratio does.
                    return Math.Round(value / 1000.0f, 1) + "%";
                default:
                    return value.ToString();
            }
        }

        /// <summary>
        /// The first state with the order, in an active skill.
        /// </summary>
        internal static Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement State(LogicSkill.BinaryFlyweight skill, int stateOrder)
        {
            if (null == skill || skill.Active.Null) return null;
            foreach (var state in skill.Active.State)
            {
                if (stateOrder == state.Order) return state;
            }
            return null;
        }

        /// <summary>
        /// The calculation of the first hit with the order in that state.
        /// </summary>
        internal static Calculate Hit(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder)
        {
            var state = State(skill, stateOrder);
            return (null == state) ? null : Hit(state.Result, hitOrder);
        }

        /// <summary>
        /// The calculation of the first hit with the order in a result.
        /// </summary>
        internal static Calculate Hit(Result.BinaryFlyweight result, int hitOrder)
        {
            if (null == result) return null;
            foreach (Result.BinaryFlyweight.HitElement hit in result.Hit)
            {
                if (hitOrder == hit.Order) return hit.Calculate;
            }
            return null;
        }

        /// <summary>
        /// The buff a hit gives, when it gives one.
        /// </summary>
        internal static Buff.BinaryFlyweight HitBuff(Calculate calculate)
        {
            return (null == calculate || calculate.Buff.Null) ? null : calculate.Buff.Flyweight;
        }

        /// <summary>
        /// The first process of the buff that has the part asked for.
        /// </summary>
        internal static Buff.BinaryFlyweight.Process BuffProcess(Buff.BinaryFlyweight buff, Func<Buff.BinaryFlyweight.Process, bool> has)
        {
            if (null == buff) return null;
            foreach (Buff.BinaryFlyweight.Process process in buff.ProcesssElements)
            {
                if (has(process)) return process;
            }
            return null;
        }

        /// <summary>
        /// The first process of a passive skill that has the part asked for.
        /// </summary>
        internal static Logic.NTable.NFlyweight.NBattle.NSkill.BinaryPassive.Process PassiveProcess(LogicSkill.BinaryFlyweight skill, Func<Logic.NTable.NFlyweight.NBattle.NSkill.BinaryPassive.Process, bool> has)
        {
            if (null == skill || skill.Passive.Null) return null;
            foreach (var process in skill.Passive.ProcesssElements)
            {
                if (has(process)) return process;
            }
            return null;
        }

        /// <summary>
        /// The servant data of the summon at elementIndex of the hit.
        /// </summary>
        internal static Logic.NTable.NFlyweight.NDummy.Servant.BinaryFlyweight Servant(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int elementIndex)
        {
            Calculate calculate = Hit(skill, stateOrder, hitOrder);
            if (null == calculate || calculate.Servant.Null || elementIndex < 0 || elementIndex >= calculate.Servant.DummyList.Count) return null;
            var dummy = calculate.Servant.DummyList[elementIndex].DummyFlyweight;
            return (null == dummy) ? null : dummy.Servant;
        }

        /// <summary>
        /// The buff exchange at elementIndex of the hit's buff removal.
        /// </summary>
        internal static Calculate.TRemoveBuff.ExchangeElement Exchange(LogicSkill.BinaryFlyweight skill, int stateOrder, int hitOrder, int elementIndex)
        {
            Calculate calculate = Hit(skill, stateOrder, hitOrder);
            if (null == calculate || calculate.RemoveBuff.Null || elementIndex < 0 || elementIndex >= calculate.RemoveBuff.Exchange.Count) return null;
            return calculate.RemoveBuff.Exchange[elementIndex];
        }

        internal static int? DamageMinimum(Calculate calculate)
        {
            return (null == calculate || calculate.Attack.Null) ? (int?)null : calculate.Attack.DamageMinimum;
        }

        internal static int? DamagePermill(Calculate calculate)
        {
            return (null == calculate || calculate.Attack.Null) ? (int?)null : calculate.Attack.DamagePermill.RawValue;
        }

        /// <summary>
        /// The option of a buff's first process, for the option descriptions.
        /// </summary>
        internal static Logic.NTable.NSubFlyweight.Option BuffOption(Buff.BinaryFlyweight buff)
        {
            var process = BuffProcess(buff, p => null != p.Option);
            return (null == process) ? null : process.Option;
        }
    }
}
