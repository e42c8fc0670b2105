using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NItem.Item;
using ClientLogic.Table.NFlyweight.NLanguage.Language;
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

using ClientLogic.Table.NFlyweight.NEffect.Resistance;
using ClientLogic.Table.NFlyweight.NItem.Tag;

using NLogic.NFeature.NProperty.NActor;

using NGameObject.NControl.NHud;

using ClientLogic.Table.NFlyweight.NItem.NCategory;

namespace NGameObject.NControl.NPopupSet
{
    /// <summary>
    /// Empty abstract base for popup sets.
    /// </summary>
    public abstract class PopupSet : MonoBehaviour
    {
    }
}
