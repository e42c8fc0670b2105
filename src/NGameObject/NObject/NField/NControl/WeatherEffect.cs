/*
 * Carries the settings for showing one weather effect: where it is shown, a three-axis notice
 * offset, a name and message, start, play and end times, an item flyweight, a texture and a
 * base-sound flag. Control is read through base.GetControl and cast to the weather effect type, or
 * null.
 */
namespace NGameObject.NObject.NField.NControl
{
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

    public class WeatherEffect : AObjectControl
    {
        public enum ShowType
        {
            Field,
            CristalShopPreview,
            Store,
        }

        new public NGameObject.NControl.WeatherEffect Control
        {
            get { return base.GetControl() as NGameObject.NControl.WeatherEffect; }
        }

        public ShowType showType { get; set; }
        public float FloatNoticeOffsetX { get; set; }
        public float FloatNoticeOffsetY { get; set; }
        public float FloatNoticeOffsetZ { get; set; }
        public string CharName { get; set; }
        public string Message { get; set; }
        public ulong EffectStartTime { get; set; }
        public ulong EffectPlayTime { get; set; }
        public ulong EffectEndTime { get; set; }
        public BinaryFlyweight ItemFlyweight { get; set; }
        public NBase.NObject.Resource.Texture Texture { get; set; }
        public bool IsBaseSound { get; set; }

        /// <summary>
        /// Only the Z offset gets a default of 100; X and Y start at 0.
        /// </summary>
        public WeatherEffect()
        {
            FloatNoticeOffsetZ = 100.0f;
        }
    }
}
