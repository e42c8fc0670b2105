/*
 * Inspector-set parameters for a navigation notification: message box and icon sprite names, a
 * message language code and a sound path. Each is empty by default.
 */
using UnityEngine;

namespace NGameObject.NControl.NNavigationNotify
{
    public class NotifyArg : MonoBehaviour
    {
        public string            MessageBoxSpriteName = string.Empty;
        public string            IconSpriteName       = string.Empty;
        public string            MessageLanguageCode  = string.Empty;
        public string            SoundPath            = string.Empty;
    }
}
