/*
 * Exposes the quick shop popup control by casting the base GetControl result, which yields null
 * when the loaded control has another type.
 */
using UnityEngine;
using Logic.NConfig;
using NGameObject.NControl;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable.NDynamic;
using Swift.Infra;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class QuickShopPopup : AObjectControl
        {
            public NGameObject.NControl.QuickShopPopup Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.QuickShopPopup;
                }
            }
        }
    }
}
