namespace Swift.Infra.Static
{
    public static class Ticker
    {
        /// <summary>
        /// Milliseconds, from Clock.Ticker.
        /// </summary>
        public static long Tick
        {
            get { return Clock.Ticker.TickCount; }
        }
    }
}
