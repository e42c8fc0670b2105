/*
 * Holds per-font tuning values: a global multiplier for the scale animation sizes and a maximum
 * character count.
 */
namespace NGameObject.NObject.NField.NDamageFont2 {
    public class DamageFontSetting {
        public float globalScale = 1.0f;
        public int maxCharCount = 100;
    }
}
