/*
 * Material items take the same etc panel path as Etc; only the reported Type differs.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// A material item.
    /// </summary>
    class Raw : Consumable
    {
        public override string Type { get { return "Raw"; } }

        protected override EKind Kind { get { return EKind.EtcItem; } }
    }
}
