/*
 * Tears down a UI control. The control is disabled first, its asset is released through the loader
 * when resource patching is on, and its GameObject is then destroyed.
 */
using Flyweight = ClientLogic.Table.NFlyweight.NUI.UI.Flyweight;
using ClientLogic.NXml;
using NGameObject.NControl;
using NGameObject.NObject;
using static NGameObject.NResource.Common;
using NGameObject.NResource.NMonoBehaviour.NLoad;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NResource.NUI
{
    public class Resource
    {
        public static void LoadDynamic(Flyweight flyweight, IObjectControl objectControl, LoadCompleteContext callback)
        {
        }

        public static void NewDestroy(IControl control)
        {
            control.Disable();
            // Unload is keyed by the bundle and asset names from the control's flyweight, so they
            // are read here, before Destroy runs.
            if (Config.ResourcePatchUse)
            {
                string assetBundleName = control.Flyweight.AssetBundle.Value;
                string assetName = control.Flyweight.Asset.Value;
                LoaderResource.Unload(assetBundleName, assetName);
            }
            Object.Destroy(((Component)control).gameObject);
        }
    }
}
