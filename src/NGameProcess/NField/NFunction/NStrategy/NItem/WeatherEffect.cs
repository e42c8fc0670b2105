namespace NGameProcess.NField.NFunction.NStrategy.NItem
{
    /// <summary>
    /// An item that starts a weather effect.
    /// </summary>
    class WeatherEffect : Consumable
    {
        public override string Type { get { return "WeatherEffect"; } }

        protected override EKind Kind { get { return EKind.UseItem; } }
    }
}
