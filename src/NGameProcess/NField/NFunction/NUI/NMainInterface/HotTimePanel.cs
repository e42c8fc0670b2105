/*
 * Keeps the main interface's hot-time panel in step with the hot-time value tree held by the logic
 * layer. On a detected change, Update either tears the list down through End when the tree is
 * empty, or rebuilds it through Begin. Begin keeps only entries whose type has a HotTimeUI table
 * record, then shows page 0 and refreshes the toggle. Pages are filled slot by slot, and each list
 * index reuses the slot at that index modulo the slot count. The toggle's visibility follows
 * whether the tree has any entries, and opening this panel closes the buff panel.
 */
namespace NGameProcess.NField.NFunction.NUI.NMainInterface
{
    using System.Collections.Generic;
    using NGameObject.NObject;
    using Swift.Infra.Basis;
    using NGameProcess.NField.NHandler.NControl.NMainInterface.NHotTimePanel;
    using System.Text;

    static public class HotTimePanel
    {
        /// <summary>
        /// Reports a change when the count of displayable tree entries differs from the built
        /// list's length, or when the logic layer flags a value change. It assumes the main
        /// interface and its control exist, which Update checks before calling it.
        /// </summary>
        static private bool IsChanged()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            int valueTreeCount = CountListable(Logic.Static.HotTime.ValueTree);
            int hotTimeListCount = hotTimePanel.List.Count;
            if (valueTreeCount != hotTimeListCount ||
                Logic.Static.HotTime.IsValueChange())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the same filter as Begin, keeping only entries whose type resolves to a
        /// HotTimeUI flyweight. After a rebuild the two counts match, so an unchanged tree with no
        /// value change causes no further rebuild.
        /// </summary>
        static private int CountListable(Dictionary<int, Logic.HotTime.Stock> valueTree)
        {
            int count = 0;
            foreach (var kvp in valueTree)
            {
                if (null != (ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Static.Instance.Container.Search(kvp.Value.type) as ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight))
                {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// Uses the raw tree count, not the filtered one. A tree whose entries all lack UI records
        /// therefore still goes through Begin, which builds an empty list.
        /// </summary>
        static private bool IsValid()
        {
            int valueTreeCount = Logic.Static.HotTime.ValueTree.Count;
            if (0 != valueTreeCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the slot at index modulo the slot count with the list entry at that index. For
        /// example, with 3 slots, index 4 goes to the second slot on page 1.
        /// </summary>
        static private void SetSlot(int index)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            var hotTime = hotTimePanel.List[index];
            var slot = hotTimePanel.SlotList[index % hotTimePanel.SlotList.Count];
            slot.Icon.SetSprite(hotTime.Flyweight.Icon.Value, true);
            var message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(hotTime.Flyweight.Language.Value);
            slot.Name.SetText(message);
            var percent = new Percent(hotTime.Value);
            var rate = 100 * percent;
            // The localized description is a composite format string, and the rate fills its {0}.
            // Braces that do not form a valid format item make string.Format throw.
            var description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(hotTime.Flyweight.DescLanguage.Value);
            var text = string.Format(description, rate);
            slot.Description.SetText(text);

            // The page total is a ceiling division of the raw tree count by the slot count. For
            // example, 7 entries and 3 slots give 2 with remainder 1, so 3 pages, and the status
            // reads "( 1 / 3 )" on the first page.
            int maxItemCount = Logic.Static.HotTime.ValueTree.Count;
            int maxPage = maxItemCount / hotTimePanel.SlotList.Count;
            int remainder = maxItemCount % hotTimePanel.SlotList.Count;
            if (0 != remainder)
            {
                ++maxPage;
            }

            StringBuilder statusText = new StringBuilder();
            statusText.Append("( ").Append(hotTimePanel.CurrentPage + 1).Append(" / ").Append(maxPage).Append(" )");
            hotTimePanel.Count.SetText(hotTimePanel.List.Count.ToString());
            hotTimePanel.PageStatus.SetText(statusText.ToString());
        }

        /// <summary>
        /// Rebuilds the list from scratch, skipping entries whose type has no UI record, then
        /// refreshes the buttons, page 0, the toggle and the new mark, in that order.
        /// </summary>
        static private void Begin(Dictionary<int, Logic.HotTime.Stock> valueTree)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            hotTimePanel.List.Clear();

            foreach (var kvp in valueTree)
            {
                var stock = kvp.Value;

                ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight flyweight =
                    ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Static.Instance.Container.Search(stock.type) as ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight;
                if (null == flyweight)
                {
                    continue;
                }

                global::NGameObject.NControl.NMainInterface.HotTimePanel.HotTime hotTime =
                    new global::NGameObject.NControl.NMainInterface.HotTimePanel.HotTime();
                hotTime.Flyweight = flyweight;
                hotTime.Value = stock.value;

                hotTimePanel.List.Add(hotTime);
            }

            // With zero or one entries there is nothing to page through, so both arrows are
            // disabled.
            if (hotTimePanel.List.Count <= 1)
            {
                hotTimePanel.LeftButton.Disable();
                hotTimePanel.RightButton.Disable();
            }
            else
            {
                hotTimePanel.LeftButton.Enable();
                hotTimePanel.RightButton.Enable();
            }

            UpdatePage(0);

            UpdateToggle();

            // The new mark turns on after every rebuild and is turned off only by Close.
            hotTimePanel.NewMark.SetActive(true);
        }

        /// <summary>
        /// Runs only while the toggle is visible. Because End is reached only when the tree is
        /// empty, UpdateToggle then hides the toggle and closes the panel.
        /// </summary>
        static private void End()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            if (!hotTimePanel.ToggleButton.gameObject.activeSelf)
            {
                return;
            }

            UnityEngine.Debug.LogWarning("EndHotTime");

            hotTimePanel.List.Clear();

            UpdateToggle();

        }

        /// <summary>
        /// Same test as IsValid, on the raw, unfiltered tree count.
        /// </summary>
        static public bool CheckEnable()
        {
            int count = Logic.Static.HotTime.ValueTree.Count;
            if (0 < count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds or tears down only when IsChanged reports a difference, so an unchanged tree
        /// costs only the count comparison each call.
        /// </summary>
        static public void Update()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MainInterface)
            {
                return;
            }
            if (null == field.MainInterface.Control)
            {
                return;
            }

            if (!IsChanged())
            {
                return;
            }

            bool valid = IsValid();
            if (!valid)
            {
                End();
                return;
            }

            Begin(Logic.Static.HotTime.ValueTree);
        }

        /// <summary>
        /// Closing the buff panel keeps the two side panels from being open at the same time.
        /// </summary>
        static public void Open()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            hotTimePanel.Panel.SetActive(true);
            hotTimePanel.ToggleButton.SetState(true, true);

            if (BuffPanel.IsActivePanel())
            {
                BuffPanel.Close();
            }
        }

        static public void Close()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            hotTimePanel.Panel.SetActive(false);
            hotTimePanel.NewMark.SetActive(false);
            hotTimePanel.ToggleButton.SetState(false, true);
        }

        /// <summary>
        /// Assigns the arrow and toggle handlers and resets every slot. UpdateToggle may already
        /// close the panel, and the final Close makes sure it starts hidden either way.
        /// </summary>
        static public void Initialize()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            hotTimePanel.LeftButton.Handler = new Left();
            hotTimePanel.RightButton.Handler = new Right();
            hotTimePanel.ToggleButton.Handler = new NGameProcess.NField.NHandler.NControl.NMainInterface.NHotTimePanel.Toggle();

            foreach (global::NGameObject.NControl.NMainInterface.HotTimePanel.Slot slot in hotTimePanel.SlotList)
            {
                slot.Initialize();
            }

            UpdateToggle();

            Close();
        }

        /// <summary>
        /// Passes both panels' enabled states to Common, buff panel first, and closes this panel
        /// whenever the tree is empty.
        /// </summary>
        static public void UpdateToggle()
        {
            bool enable = CheckEnable();

            Field field = NGameObject.NObject.Static.Instance.Field;
            field.MainInterface.Control.HotTimePanel.ToggleButton.SetActive(enable);

            bool checkEnableBuffPanel = BuffPanel.CheckEnable();
            Common.UpdateToggle(checkEnableBuffPanel, enable);

            if (!enable)
            {
                Close();
            }
        }

        static public bool IsActivePanel()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            return field.MainInterface.Control.HotTimePanel.Panel.activeSelf;
        }

        /// <summary>
        /// Out-of-range pages wrap around: with 3 pages, -1 becomes 2 and 3 becomes 0. An empty
        /// tree gives 0 pages and returns before any slot is touched.
        /// </summary>
        static public void UpdatePage(int page)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.NMainInterface.HotTimePanel hotTimePanel =
                field.MainInterface.Control.HotTimePanel;

            int maxItemCount = Logic.Static.HotTime.ValueTree.Count;
            int maxPage = maxItemCount / hotTimePanel.SlotList.Count;
            int remainder = maxItemCount % hotTimePanel.SlotList.Count;
            if (0 != remainder)
            {
                ++maxPage;
            }

            if (0 == maxPage)
            {
                return;
            }

            int maxPageFiled = maxPage - 1;
            if (maxPageFiled < page || page < 0)
            {
                if (page < 0)
                {
                    page = maxPageFiled;
                }
                else if (page > maxPageFiled)
                {
                    page = 0;
                }
            }

            // Every slot is reset before filling, so slots past the last entry on the final page
            // stay blank.
            foreach (global::NGameObject.NControl.NMainInterface.HotTimePanel.Slot slot in hotTimePanel.SlotList)
            {
                slot.Initialize();
            }

            hotTimePanel.CurrentPage = page;

            // With 3 slots, page 1 covers list indices 3 up to but not including 6.
            int from = page * hotTimePanel.SlotList.Count;
            int to = from + hotTimePanel.SlotList.Count;

            // Walks the built list only to count positions; SetSlot reads the built list by the
            // same index.
            int count = 0;
            foreach (var hotTime in hotTimePanel.List)
            {
                if (count < from)
                {
                    ++count;
                    continue;
                }

                if (count >= to)
                {
                    break;
                }

                SetSlot(count);
                ++count;
            }
        }
    }
}
