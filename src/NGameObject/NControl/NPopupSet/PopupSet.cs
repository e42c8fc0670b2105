using ClientLogic.Table.NFlyweight.NItem;
using NLogic.NFeature;
using NLogic.NFeature.NProperty;

using NBase.NProcess.NPerform;

using UIBase.NComponent;

using UnityEngine;
using Swift.Infra;
using NLogic.NFeature.NProperty.NActor.NPlayer;
using NGameProcess.NField.NLand.NFrustum;

using NBase.NObject;
using NBase.NObject.NFlyweight;


using NLogic.NFeature.NProperty.NActor;

using NGameObject.NControl.NHud;


namespace NGameObject.NControl.NPopupSet
{
    /// <summary>
    /// Empty abstract base for popup sets.
    /// </summary>
    public abstract class PopupSet : MonoBehaviour
    {
    }
}
