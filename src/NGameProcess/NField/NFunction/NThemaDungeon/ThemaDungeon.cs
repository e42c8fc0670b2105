namespace NGameProcess.NField.NFunction.NThemaDungeon
{
    using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
    using IDungeon = NGameProcess.NField.NFunction.NStrategy.NThemaDungeon.IDungeon;

    /// <summary>
    /// Picks the field's handling of a thema dungeon from the DungeonType of its table row.
    /// </summary>
    public static class ThemaDungeon
    {
        static readonly System.Collections.Generic.Dictionary<string, IDungeon> strategyTree = Build(
            new NStrategy.NThemaDungeon.DailyDungeon(),
            new NStrategy.NThemaDungeon.NetPyramid(),
            new NStrategy.NThemaDungeon.MulungDojo(),
            new NStrategy.NThemaDungeon.QuestDungeon(),
            new NStrategy.NThemaDungeon.QuizDungeon());

        static System.Collections.Generic.Dictionary<string, IDungeon> Build(params IDungeon[] strategies)
        {
            var tree = new System.Collections.Generic.Dictionary<string, IDungeon>();
            foreach (IDungeon strategy in strategies)
                tree.Add(strategy.Type, strategy);
            return tree;
        }

        /// <summary>
        /// The strategy of the row's dungeon type, or null for a type the field does not handle.
        /// </summary>
        public static IDungeon GetStrategy(Flyweight flyweight)
        {
            IDungeon strategy;
            strategyTree.TryGetValue(flyweight.DungeonType.Text, out strategy);
            return strategy;
        }
    }
}
