/*
 * Holds popup layout state: base and compare Info, a background flag, and fixed integer offsets
 * named for a dual layout.
 */
namespace NGameObject.NControl.NItemPopup.NData {
    public class PopupData {
        public const int s_DualPos_X = -156;
        public const int s_DualPos_Y = 0;

        public bool Background;

        public Info BaseInfo;
        public Info CompareInfo;
	}
}
