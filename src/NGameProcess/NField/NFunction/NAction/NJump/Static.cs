/*
 * Holds one shared handler per jump state, created when the class is first used. Callers compare
 * states by reference, as Rise does with Static.Fall, so each state must keep using these same
 * instances.
 */
namespace NGameProcess.NField.NFunction.NAction.NJump
{
    public static class Static
    {
        private static Land land = new Land();
        private static Rise rise = new Rise();
        private static Fall fall = new Fall();
        private static Fly fly = new Fly();
        private static Climb climb = new Climb();
        private static Chain chain = new Chain();
        public static Land Land
        {
            get { return land; }
        }
        public static Rise Rise
        {
            get { return rise; }
        }
        public static Fall Fall
        {
            get { return fall; }
        }
        public static Fly Fly
        {
            get { return fly; }
        }
        public static Climb Climb
        {
            get { return climb; }
        }
        public static Chain Chain
        {
            get { return chain; }
        }
    }
}
