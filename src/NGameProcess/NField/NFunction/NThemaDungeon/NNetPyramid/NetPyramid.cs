/*
 * Drives the pyramid's entry screen. Open loads the screen object into the field's NetPyramid
 * slot, stores the dungeon flyweight and picks a starting mode. LoadComplete wires the buttons and
 * draws that mode through SetMode, which the arrow handlers can call again with another index.
 * SetMode writes each accepted index back on the screen object, so the arrows step from the mode
 * last shown. Close unloads the object and empties the slot.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NNetPyramid
{
    using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
    using NHandler = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NNetPyramid.NNetPyramid;

    /// <summary>
    /// The pyramid's entry screen: the mode picked with the arrows (first the one for the player's
    /// level), its level range, head count and booty. Field.NetPyramid holds it.
    /// </summary>
    public static class NetPyramid
    {
        public static void Open(Flyweight flyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.NetPyramid)
                return;

            var screen = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid>.Load(LoadComplete);
            field.NetPyramid = screen;
            screen.Flyweight = flyweight;
            // Mode 0 is the fallback when no mode's level range holds the player's level.
            screen.ModeIndex = 0;
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // The first mode in the tree's enumeration order whose range holds the level wins;
            // both bounds are inclusive. For example, level 35 with ranges 1 to 30 and 31 to 50
            // picks the second mode's key.
            foreach (var mode in flyweight.NetPyramid.Flyweight.ModeTree)
            {
                if (mode.Value.MinLevel.Value <= level && level <= mode.Value.MaxLevel.Value)
                {
                    screen.ModeIndex = mode.Key;
                    break;
                }
            }
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid objectControl)
        {
            var control = objectControl.Control;
            control.CloseButton.Handler = new NHandler.Close();
            control.LeftButton.Handler = new NHandler.LeftMode();
            control.RightButton.Handler = new NHandler.RightMode();
            control.CreateButton.Handler = new NHandler.Create();
            control.QuickJoinButton.Handler = new NHandler.QuickEnter();
            control.Enable(true);
            SetMode(objectControl.ModeIndex);
        }

        /// <summary>
        /// A mode index outside the dungeon's modes changes nothing.
        /// </summary>
        public static void SetMode(int modeIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // A call made before the control has loaded returns without storing the index, so
            // LoadComplete later draws the index Open picked.
            if (null == field.NetPyramid || null == field.NetPyramid.Control)
                return;

            var pyramid = field.NetPyramid.Flyweight.NetPyramid.Flyweight;
            Logic.NTable.NFlyweight.NThemaDungeon.NetPyramid.ModeElement mode;
            if (false == pyramid.ModeTree.TryGetValue(modeIndex, out mode))
                return;

            // The index is stored only after the lookup succeeds, so a rejected index keeps the
            // previous mode on screen and in ModeIndex.
            field.NetPyramid.ModeIndex = modeIndex;
            var control = field.NetPyramid.Control;
            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            control.Title.SetText(language.GetMessage(mode.NameLanguage.Value));
            control.EnterLevel.SetText("Lv." + mode.MinLevel.Value + " ~ " + mode.MaxLevel.Value);
            control.EnterCount.SetText(mode.StartMinUser.Value + " ~ " + mode.MaxUser.Value);
            control.Booty.SetText(language.GetMessage(mode.BootyLanguage.Value));
            control.Mode.SetSprite(mode.SpriteName.Value);
            // The arrows are enabled by index position: left for any index above 0, right while
            // index + 1 is below the mode count. For example, with 3 modes, index 2 disables the
            // right arrow. This treats the keys as running from 0 to count minus one.
            control.LeftButton.SetState(0 < modeIndex, true);
            control.RightButton.SetState(modeIndex + 1 < pyramid.ModeTree.Count, true);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.NetPyramid)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid.NetPyramid>.Unload(field.NetPyramid);
            field.NetPyramid = null;
        }
    }
}
