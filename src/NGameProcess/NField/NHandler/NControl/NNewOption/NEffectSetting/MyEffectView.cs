/*
 * Toggles the effect view option. The stored value is flipped and saved, then copied to the device
 * config, and the option menu is told the new value.
 */
using Swift;
using NGameObject.NObject;
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;

using NGameProcess.NField.NHandler.NControl;
using UnityEngine;
using NHandler;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NEffectSetting
{
    internal class MyEffectView : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            //Change EffectView option save
            NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            // The StringRef key must match the one both reset handlers write to; int.Parse throws
            // if the cell holds no integer.
            int quality = int.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, StringRef.Option_MyEffectView));

            // 0 becomes 1, and any other value, such as 1 or 2, becomes 0, so repeated presses
            // alternate.
            if (quality == 0) quality = 1;
            else quality = 0;

            NBase.NFileCache.NFunction.Config.SetCell(table, StringRef.Option_MyEffectView, new NBase.NFileCache.NFeature.Cell("Value", quality.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true/* Save */);

            NGameObject.NConfig.Static.Instance.Device.MyEffectView = quality;

            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectViewChanged(quality);
        }
    }
}
