namespace NGameObject.NObject.NField.NEffect
{
    /// <summary>
    /// What the visuals of one weather effect share: the weather control they are drawn for and
    /// the server tick they end at.
    /// </summary>
    public class WeatherEffectRoot
    {
        public NControl.WeatherEffect WeatherEffect { get; private set; }
        public ulong EndTime { get; private set; }
        public WeatherEffectRoot(NControl.WeatherEffect weatherEffect, ulong endTime)
        {
            this.WeatherEffect = weatherEffect;
            this.EndTime = endTime;
        }
    }

    /// <summary>
    /// One weather visual; the weather control keeps it in its visual list.
    /// </summary>
    public class WeatherEffect : NBase.ALogicObject
    {
        public WeatherEffectRoot Root { get; private set; }
        public NCommon.Visual Visual { get; private set; }
        public WeatherEffect(WeatherEffectRoot root, NCommon.Visual visual)
        {
            this.Root = root;
            this.Visual = visual;
        }
    }
}
