/*
 * Builds the label and value texts shown for a blessing's options. Each entry's index in the
 * integer, percent, permill and boolean lists is cast to its enum, and the enum's name is used as
 * the code of an option label row. add turns that row into a localized label and, through the
 * row's number format strategy, a value text.
 */
using System.Collections.Generic;
using Option = Logic.NTable.NSubFlyweight.Option;
using OptionLabel = ClientLogic.Table.NFlyweight.NItem.OptionLabel;
using IStrategy = NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// Texts of the options a blessing gives.
    /// </summary>
    public static class Blessing
    {
        /// <summary>
        /// Each option's label text mapped to its value in the label's number format; flags have
        /// no value text. Options without a label row are left out.
        /// </summary>
        public static Dictionary<string, string> GetOptionTextTree(Option option)
        {
            var tree = new Dictionary<string, string>();
            foreach (Option.Integer entry in option.IntegerList)
            {
                var type = (Option.Type.EInteger)entry.Index;
                // The value is passed as a deferred call, so it runs only when the label has a
                // format strategy; percent and permill entries pass their raw value.
                add(tree, type.ToString(), format => format.GetConvertValue(type, entry.Value));
            }
            foreach (Option.Percentage entry in option.PercentList)
            {
                var type = (Option.Type.EPercent)entry.Index;
                add(tree, type.ToString(), format => format.GetConvertValue(type, entry.Value.RawValue));
            }
            foreach (Option.Permillage entry in option.PermillList)
            {
                var type = (Option.Type.EPermill)entry.Index;
                add(tree, type.ToString(), format => format.GetConvertValue(type, entry.Value.RawValue));
            }
            foreach (Option.Boolean entry in option.BooleanList)
            {
                add(tree, ((Option.Type.EBoolean)entry.Index).ToString(), null);
            }
            return tree;
        }

        private static void add(Dictionary<string, string> tree, string code, System.Func<IStrategy, string> value)
        {
            OptionLabel.Flyweight label = OptionLabel.Static.Instance.Container.SearchCode(code);
            if (null == label) { return; }
            string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(label.Label.Value);
            var format = label.UINumberFormat.Value as IStrategy;
            // Keys are the localized texts, so two options with the same label text keep only the
            // later one. Entries are added as integers first, then percents, permills and
            // booleans.
            tree[text] = (null == value || null == format) ? string.Empty : value(format);
        }
    }
}
