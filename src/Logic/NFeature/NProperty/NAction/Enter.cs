namespace Logic.NFeature.NProperty.NAction
{
    /// <summary>
    /// Queued after an agent's action steps when it enters; it carries no data and is always due.
    /// </summary>
    public class Enter : IWait
    {
        public override bool IsFutureTick(ulong currentTick)
        {
            return false;
        }

        public static Enter Create()
        {
            return create<Enter>();
        }

        public override void Destroy()
        {
            destroy<Enter>();
        }
    }
}
