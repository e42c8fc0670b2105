/*
 * Sends every view of these items to the etc panel through the EtcItem kind, with no level.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// Any other item.
    /// </summary>
    class Etc : Consumable
    {
        public override string Type { get { return "Etc"; } }

        protected override EKind Kind { get { return EKind.EtcItem; } }
    }
}
