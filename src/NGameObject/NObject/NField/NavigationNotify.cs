/*
 * Keeps the message text for a navigation notice and exposes the loaded control, cast from
 * GetControl, which gives null when the type differs.
 */
using UnityEngine;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class NavigationNotify : AObjectControl
        {
            public string message = string.Empty;

            public NGameObject.NControl.NavigationNotify Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.NavigationNotify;
                }
            }
        }
    }
}
