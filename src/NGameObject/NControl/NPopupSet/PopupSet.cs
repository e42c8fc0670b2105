/*
 * Declares PopupSet, an abstract MonoBehaviour with no members that other components can derive
 * from.
 */
using ClientLogic.Table.NFlyweight.NItem;

using NBase.NProcess.NPerform;

using UIBase.NComponent;

using UnityEngine;
using Swift.Infra;

using NBase.NObject;
using NBase.NObject.NFlyweight;





namespace NGameObject.NControl.NPopupSet
{
    public abstract class PopupSet : MonoBehaviour
    {
    }
}
