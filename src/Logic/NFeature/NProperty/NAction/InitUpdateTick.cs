namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Queued once the user is read in; it carries no data and is always due.
    /// </summary>
    public class InitUpdateTick : IWait
    {
        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        public static InitUpdateTick Create()
        {
            return create<InitUpdateTick>();
        }

        public override void Destroy()
        {
            destroy<InitUpdateTick>();
        }
    }
}
