/*
 * Holds references to the network, battery and clock indicators and the tick of each one's last
 * refresh; it has no behaviour, and other code reads and writes these fields.
 */
namespace NGameObject.NControl.NMainInterface
{
    public class DeviceStatus : UnityEngine.MonoBehaviour
    {
        [UnityEngine.HideInInspector]
        public ulong NetworkUpdateLastTick;

        [UnityEngine.HideInInspector]
        public ulong BatteryUpdateLastTick;

        [UnityEngine.HideInInspector]
        public ulong CurrentTimeUpdateLastTick;

        public UnityEngine.GameObject NetworkLTE3G;
        public UnityEngine.GameObject NetworkWIFI;
        public System.Collections.Generic.List<UnityEngine.GameObject> BatteryList;
        public UnityEngine.GameObject BatteryCharging;
        public UIBase.NComponent.CUIText CurrentTime;
    }
}
