/*
 * Opens, fills and closes the quest dungeon entry screen. Open starts loading the screen and
 * stores it on the field at once, so a second Open returns early while a screen exists. It then
 * records the dungeon table entry and the highest mode the player's level reaches. LoadComplete
 * reads those two values back from the loaded object to wire the buttons and fill the texts. Close
 * unloads the screen and empties the field slot, which lets Open run again.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NQuestDungeon
{
    using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
    using NHandler = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NQuestDungeon.NQuestDungeon;

    /// <summary>
    /// The quest dungeon's entry screen for the highest mode the player's level enters: name,
    /// entry level, boss and recommended level and combat. Field.QuestDungeon holds it.
    /// </summary>
    public static class QuestDungeon
    {
        public static void Open(Flyweight flyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.QuestDungeon)
                return;

            var screen = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon>.Load(LoadComplete);
            field.QuestDungeon = screen;
            // LoadComplete reads Flyweight and ModeIndex from this object to pick the texts it
            // shows.
            screen.Flyweight = flyweight;
            screen.ModeIndex = 0;
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // Every mode whose MinLevel is at or below the player's level overwrites the index, so
            // the last qualifying mode in the tree's enumeration order wins. With minimum levels
            // 1, 30 and 60 and a level of 45, the index ends on the mode of level 30. If no mode
            // qualifies, the index stays 0.
            foreach (var mode in flyweight.QuestDungeon.Flyweight.ModeTree)
            {
                if (mode.Value.MinLevel.Value <= level)
                    screen.ModeIndex = mode.Key;
            }
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon objectControl)
        {
            var control = objectControl.Control;
            control.CloseButton.Handler = new NHandler.Close();
            control.QuestListOpenButton.Handler = new NHandler.QuestListOpen();
            control.CreateButton.Handler = new NHandler.Create();
            control.QuickJoinButton.Handler = new NHandler.QuickEnter();

            var dungeon = objectControl.Flyweight.QuestDungeon.Flyweight;
            var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
            control.DungeonName.SetText(language.GetMessage(dungeon.DungeonName.Value));
            Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.ModeElement mode;
            // A mode index missing from the tree leaves the level, boss and recommendation texts
            // unset, but the screen is still enabled.
            if (dungeon.ModeTree.TryGetValue(objectControl.ModeIndex, out mode))
            {
                control.EnterLv.SetText("Lv." + mode.MinLevel.Value);
                control.BossName.SetText(language.GetMessage(mode.BossName.Value));
                control.RecommendLv.SetText("Lv." + mode.RecommendMinLv.Value + " ~ " + mode.RecommendMaxLv.Value);
                control.RecommendCombat.SetText(mode.RecommendCombat.Value);
            }
            control.Enable(true);
        }

        public static void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.QuestDungeon)
                return;

            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NQuestDungeon.QuestDungeon>.Unload(field.QuestDungeon);
            field.QuestDungeon = null;
        }
    }
}
