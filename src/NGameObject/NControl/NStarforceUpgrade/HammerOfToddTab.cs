using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 망치질 탭 컨트롤입니다.
    /// </summary>
    public class HammerOfToddTab : MonoBehaviour
    {
    }
}
