/*
 * Resets the effect and view options to the service defaults. All six defaults are written to the
 * Option table and saved in one call, then copied to the device config, and finally each option
 * menu callback is given its new value. As a result, the saved file, the runtime config and the
 * menu all end with the same values.
 */
using Swift;
using NGameObject.NObject;
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;
using NHandler;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NEffectSetting {
	public class BtnInitSetting : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
            //Init Setting
            int BigDummyQuality = Logic.NConfig.Static.NService.Option.Default_BigDummyQuality;
            int MyEffectQuality = Logic.NConfig.Static.NService.Option.Default_MyEffectQuality;
            int OthersEffectQuality = Logic.NConfig.Static.NService.Option.Default_OthersEffectQuality;
            int MyEffectView = Logic.NConfig.Static.NService.Option.Default_MyEffectView;
            int MyServantView = Logic.NConfig.Static.NService.Option.Default_MyServantView;
            int MyDamageFontView = Logic.NConfig.Static.NService.Option.Default_MyDamageFontView;

            //change save
            NGameObject.NConfig.Device Device = NGameObject.NConfig.Static.Instance.Device;

            NBase.NFileCache.NFeature.Table Option_Table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            
            // The quality keys are literal strings, while the view keys come from StringRef. Each
            // key must match the one that the single-option toggle handlers read, or a later
            // toggle would parse a different cell.
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "MyEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", MyEffectQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "OthersEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", OthersEffectQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "BigDummyQuality", new NBase.NFileCache.NFeature.Cell("Value", BigDummyQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, StringRef.Option_MyEffectView, new NBase.NFileCache.NFeature.Cell("Value", MyEffectView.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, StringRef.Option_MyServantView, new NBase.NFileCache.NFeature.Cell("Value", MyServantView.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, StringRef.Option_MyDamageFontView, new NBase.NFileCache.NFeature.Cell("Value", MyDamageFontView.ToString()));

            // One save after all six cells, so the file is written once for the whole reset.
            NBase.NFileCache.NFunction.Saver.Save(true/* Save */);
            
            //change config
            Field f = NGameObject.NObject.Static.Instance.Field;
            // This reads the option window's effect setting control, so the option window must be
            // loaded when this runs; a null NewOption throws here.
            global::NGameObject.NControl.NNewOption.EffectSetting EffectSettingControl = f.NewOption.Control.EffectSetting;
			Device.BigDummyQuality = BigDummyQuality;
            Device.MyEffectQuality = MyEffectQuality;
            Device.OthersEffectQuality = OthersEffectQuality;
            
            Device.MyEffectView = MyEffectView;
            Device.MyServantView = MyServantView;
            Device.MyDamageFontView = MyDamageFontView;
            
			// The callbacks run after the device config is updated, and each one receives the same
			// value that was saved.
			NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnBigDummyQualityChanged(BigDummyQuality);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectQualityChanged(MyEffectQuality);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnOthersEffectQualityChanged(OthersEffectQuality);

            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectViewChanged(MyEffectView);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyServantViewChanged(MyServantView);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyDamageFontViewChanged(MyDamageFontView);

		}
	}
}
