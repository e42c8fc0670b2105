using System.Collections.Generic;

namespace NGameProcess.NField.NFunction.NUI
{
    /// <summary>
    /// The field's main menu window. A window opened from the menu closes it with the memory flag
    /// set, so closing that window opens the menu again (CheckMemory, then Enable).
    /// </summary>
    public static class Menu
    {
        private static NGameObject.NObject.NField.NControl.Menu GetMenu()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.Menu || null == field.Menu.Control)
                return null;
            return field.Menu;
        }

        /// <summary>
        /// The loaded menu: each slot of its two containers enters the tree by its type and takes
        /// that entry's handler; the back button closes the menu.
        /// </summary>
        public static void LoadComplete(NGameObject.NObject.NField.NControl.Menu objectControl)
        {
            NGameObject.NControl.Menu control = objectControl.Control;
            foreach (List<NGameObject.NControl.Menu.Slot> container in new[] { control.TopContainer, control.BottomContainer })
            {
                foreach (NGameObject.NControl.Menu.Slot slot in container)
                {
                    control.Tree.Add(slot.Type, slot);
                    slot.Button.Handler = CreateHandler(slot.Type);
                }
            }
            control.BackButton.Handler = new NHandler.NControl.NMenu.Back();
        }

        private static NBase.NObject.IHandler CreateHandler(NGameObject.NControl.Menu.EType type)
        {
            switch (type)
            {
                case NGameObject.NControl.Menu.EType.Skill: return new NHandler.NControl.NMenu.Skill();
                case NGameObject.NControl.Menu.EType.Quest: return new NHandler.NControl.NMenu.Quest();
                case NGameObject.NControl.Menu.EType.Duty: return new NHandler.NControl.NMenu.Duty();
                case NGameObject.NControl.Menu.EType.Event: return new NHandler.NControl.NMenu.Event();
                case NGameObject.NControl.Menu.EType.Bag: return new NHandler.NControl.NMenu.Bag();
                case NGameObject.NControl.Menu.EType.Mail: return new NHandler.NControl.NMenu.Mail();
                case NGameObject.NControl.Menu.EType.QuickContent: return new NHandler.NControl.NMenu.QuickContent();
                case NGameObject.NControl.Menu.EType.CrystalShop: return new NHandler.NControl.NMenu.CrystalShop();
                case NGameObject.NControl.Menu.EType.QuickShop: return new NHandler.NControl.NMenu.QuickShop();
                case NGameObject.NControl.Menu.EType.Package: return new NHandler.NControl.NMenu.Package();
                case NGameObject.NControl.Menu.EType.Auction: return new NHandler.NControl.NMenu.Auction();
                case NGameObject.NControl.Menu.EType.Friend: return new NHandler.NControl.NMenu.Friend();
                case NGameObject.NControl.Menu.EType.Guild: return new NHandler.NControl.NMenu.Guild();
                case NGameObject.NControl.Menu.EType.Ranking: return new NHandler.NControl.NMenu.Ranking();
                case NGameObject.NControl.Menu.EType.Option:
                default: return new NHandler.NControl.NMenu.Option();
            }
        }

        /// <summary>
        /// Opens the menu; the memory of an earlier close is spent.
        /// </summary>
        public static void Enable()
        {
            var menu = GetMenu();
            if (null == menu)
                return;

            menu.IsMemory = false;
            menu.Control.Enable();
            UpdateInvenFullMark();
        }

        /// <summary>
        /// Closes the menu; with memory the next window close opens it again.
        /// </summary>
        public static void Disable(bool memory = true)
        {
            var menu = GetMenu();
            if (null == menu)
                return;

            // Only an open menu is remembered.
            menu.IsMemory = memory && menu.Control.IsEnabled();
            menu.Control.Disable();
        }

        public static bool CheckMemory()
        {
            var menu = GetMenu();
            return null != menu && menu.IsMemory;
        }

        public static void ReleaseMemory()
        {
            var menu = GetMenu();
            if (null != menu)
                menu.IsMemory = false;
        }

        public static void SetNewMark(NGameObject.NControl.Menu.EType type, bool active)
        {
            var menu = GetMenu();
            if (null == menu)
                return;

            NGameObject.NControl.Menu.Slot slot;
            if (menu.Control.Tree.TryGetValue(type, out slot) && null != slot.NewMark)
                slot.NewMark.SetActive(active);
        }

        /// <summary>
        /// 가방이 가득 찼을 때 표시.
        /// </summary>
        public static void UpdateInvenFullMark()
        {
            var menu = GetMenu();
            if (null == menu || null == menu.Control.InvenFullMark)
                return;

            Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
            menu.Control.InvenFullMark.SetActive(0 < bag.MaxSize && bag.Size >= bag.MaxSize);
        }

        /// <summary>
        /// Every frame: the main interface's menu button shows the new mark while any menu entry has one.
        /// </summary>
        public static void Update()
        {
            var menu = GetMenu();
            if (null == menu)
                return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MainInterface || null == field.MainInterface.Control || null == field.MainInterface.Control.MenuContainer)
                return;

            bool exist = false;
            foreach (NGameObject.NControl.Menu.Slot slot in menu.Control.Tree.Values)
            {
                if (null != slot.NewMark && slot.NewMark.activeSelf)
                {
                    exist = true;
                    break;
                }
            }

            var container = field.MainInterface.Control.MenuContainer;
            if (null != container.NewMenuObject && container.NewMenuObject.activeSelf != exist)
                container.NewMenuObject.SetActive(exist);
        }
    }
}
