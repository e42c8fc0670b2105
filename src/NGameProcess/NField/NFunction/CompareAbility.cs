using System.Collections.Generic;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// How an equipment would change the main abilities of its part against what the player wears
    /// there: one entry per main ability that differs, red when it rises and blue when it falls.
    /// </summary>
    public static class CompareAbility
    {
        public class AbilityObject
        {
            public bool Exist;
            public List<AblilityData> AbilityList = new List<AblilityData>();

            public class AblilityData
            {
                public string iconName;
                public UnityEngine.Color32 fontColor;
                public string Value;
            }
        }

        /// <summary>
        /// Exist is false for anything that is not equipment, and when no main ability differs
        /// from the worn one (nothing worn counts as all zero).
        /// </summary>
        public static void SetAbilityCompareInfo(out AbilityObject abilityObject, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NFeature.Item item)
        {
            abilityObject = new AbilityObject();
            if (null == flyweight || flyweight.Equip.Null)
                return;

            Info info = Read(item, flyweight);
            Logic.NFeature.Item worn = Worn(flyweight, item);
            if (null != worn)
                info.Compare(Read(worn, worn.Base.Flyweight));

            foreach (var pair in info.MainOptionTree)
            {
                var value = pair.Value as NGameObject.NControl.NItemPopup.NData.NOptionData.ValueData;
                if (null == value)
                    continue;

                int diff = (null != worn) ? value.ComparedValue : value.CombineValue;
                if (0 == diff)
                    continue;

                AbilityObject.AblilityData data = new AbilityObject.AblilityData();
                data.iconName = (null != value.OptionLabelFlyweight) ? value.OptionLabelFlyweight.ItemInfoMainOptionIcon.Value : string.Empty;
                data.fontColor = (0 < diff) ? TextColor.COLOR_OPTION_COMPARE_UP : TextColor.COLOR_OPTION_COMPARE_DOWN;
                data.Value = (0 < diff ? "+" : "-") + System.Math.Abs(diff);
                abilityObject.AbilityList.Add(data);
            }
            abilityObject.Exist = 0 < abilityObject.AbilityList.Count;
        }

        private static Info Read(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            Info info = new Info(Types.InfoType.Base, Types.ContentsType.None, Types.ButtonType.None, null, item, flyweight);
            NItemPopup.NDataConverting.InfoSetting.Execute(info);
            return info;
        }

        // The equipment worn in the same part, other than the item itself.
        private static Logic.NFeature.Item Worn(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, Logic.NFeature.Item item)
        {
            string partsCode = flyweight.Equip.Parts.Code.Value;
            foreach (Logic.NFeature.NProperty.Suit.Slot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
            {
                if (slot.Item.Base.Flyweight.Equip.Null || slot.Item == item)
                    continue;
                if (partsCode.Equals(slot.Item.Base.Flyweight.Equip.Parts.Code.Value))
                    return slot.Item;
            }
            return null;
        }
    }
}
