using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStoragePopup
{
    /// <summary>
    /// Number pad that picks how much money goes into or out of the storage.
    /// </summary>
    public class MoneyTransaction : MonoBehaviour
    {
        public CUIText MoneyValue;
    }
}
