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
