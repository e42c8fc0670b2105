/*
 * Fills UI labels once at startup with device memory sizes, GPU name and version, operating system
 * and network IP, read from Unity's SystemInfo and Network.
 */
using UnityEngine;

namespace ClientLogic.NDebug.NMemMonitor {
	public class SystemInfo : MonoBehaviour {
		public UILabel systemMemSize;
		public UILabel gpuMemSize;
		public UILabel os;
		public UILabel gpuName;
		public UILabel gpuVersion;
		public UILabel gpuSM;
		public UILabel ipAddress;

		/// <summary>
		/// Groups thousands, so 3072 is shown as "3,072".
		/// </summary>
		string format = "#,###";
		void Start() {
			systemMemSize.text = "SYS "+UnityEngine.SystemInfo.systemMemorySize.ToString(format);
			gpuMemSize.text = "GPU "+UnityEngine.SystemInfo.graphicsMemorySize.ToString(format);
			gpuName.text = UnityEngine.SystemInfo.graphicsDeviceName;
			gpuVersion.text = UnityEngine.SystemInfo.graphicsDeviceVersion;
			os.text = UnityEngine.SystemInfo.operatingSystem;
			ipAddress.text = Network.player.ipAddress;
		}
	}
}
