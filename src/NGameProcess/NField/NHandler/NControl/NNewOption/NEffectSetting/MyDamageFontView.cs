/*
 * Toggles the damage font view option: it reads the stored value, flips it, saves it, mirrors it
 * into the device config and notifies the option menu.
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
    internal class MyDamageFontView : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            // The key comes from StringRef, the same key the effect setting reset writes, so both
            // handlers act on one cell; int.Parse throws on a non-integer cell.
            int quality = int.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, StringRef.Option_MyDamageFontView));

            // 0 becomes 1, and any nonzero value, such as 1 or 3, becomes 0.
            if (quality == 0) quality = 1;
            else quality = 0;

            NBase.NFileCache.NFunction.Config.SetCell(table, StringRef.Option_MyDamageFontView, new NBase.NFileCache.NFeature.Cell("Value", quality.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true/* Save */);

            NGameObject.NConfig.Static.Instance.Device.MyDamageFontView = quality;

            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyDamageFontViewChanged(quality);
        }
    }
}
