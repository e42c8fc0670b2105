namespace NGameObject.NObject.NField
{
    /// <summary>
    /// Basic attack combo of the player. NextType indexes the job's base skills; each attack that
    /// starts moves it on to the next one, and once an attack's time has run out without another
    /// one the combo starts again from the first.
    /// </summary>
    public class AttackTimer
    {
        private bool running = false;
        private ulong endTick = 0;

        public int NextType { get; private set; }

        /// <summary>
        /// Called when a base attack starts; timeLength is its length in server ticks.
        /// </summary>
        public void Start(int timeLength)
        {
            int count = Logic.Static.Entity.User.Property.Player.Job.SkillBase.Count;
            NextType = (0 == count) ? 0 : (NextType + 1) % count;

            endTick = Logic.Static.Entity.ServerTick + (ulong)timeLength;
            running = true;
        }

        public void Update()
        {
            if (false == running)
                return;

            if (Logic.Static.Entity.ServerTick < endTick)
                return;

            running = false;
            NextType = 0;
        }
    }
}
