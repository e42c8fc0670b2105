/*
 * Holds one process-wide instance that builds the Init, Idle, Drop and Pick objects once, in its
 * private constructor.
 */
namespace NGameProcess.NField.NHandler.NAgent.NStuff
{
    public class Static
    {
        private Static()
        {
            Init = new Init();
            Idle = new Idle();
            Drop = new Drop();
            Pick = new Pick();
        }
        static Static instance = new Static();
        /// <summary>
        /// This is the only way to reach those four objects, since the constructor is private.
        /// </summary>
        public static Static Instance { get { return instance; } }

        public Init Init { get; private set; }
        public Idle Idle { get; private set; }
        public Drop Drop { get; private set; }
        public Pick Pick { get; private set; }
    }
}
