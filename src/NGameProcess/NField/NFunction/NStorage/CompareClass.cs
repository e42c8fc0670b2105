namespace NGameProcess.NField.NFunction.NStorage {

    /// <summary>
    /// Items the player's class may use come first. Items that are not equipment have no class
    /// requirement and count as usable.
    /// </summary>
    public class CompareClass : ICompare {

        public CompareClass() {}

        private bool IsUsable(Logic.NFeature.Item item) {
            var flyweight = item.Base.Flyweight;
            if (flyweight.Equip.Null) {
                return true;
            }
            return flyweight.Equip.JobSet.IsInclude(Logic.Static.Entity.User.Property.Player.Job, flyweight);
        }


        public int Compare(Logic.NFeature.Item item1, Logic.NFeature.Item item2) {
            return IsUsable(item2).CompareTo(IsUsable(item1));
        }
    }
}
