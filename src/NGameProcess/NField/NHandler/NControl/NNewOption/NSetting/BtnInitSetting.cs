/*
 * Resets the general settings to the service defaults: six tab options, three quality options and
 * the framerate. The values are written to the Option table and saved once, then pushed to the tab
 * controls, the device config and the option menu. The first two options also set the music and
 * effect volume before the camera depth is refreshed. The effect view options are not part of this
 * reset.
 */
using Swift;
using NGameObject.NObject;
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;
using NHandler;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting {
	public class BtnInitSetting : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
            //Init Setting
            int option0 = Logic.NConfig.Static.NService.Option.Default_Option_0;
            int option1 = Logic.NConfig.Static.NService.Option.Default_Option_1;
            int option2 = Logic.NConfig.Static.NService.Option.Default_Option_2;
            int option3 = Logic.NConfig.Static.NService.Option.Default_Option_3;
            int option4 = Logic.NConfig.Static.NService.Option.Default_Option_4;
            int option5 = Logic.NConfig.Static.NService.Option.Default_Option_5;

            int BigDummyQuality = Logic.NConfig.Static.NService.Option.Default_BigDummyQuality;
            int MyEffectQuality = Logic.NConfig.Static.NService.Option.Default_MyEffectQuality;
            int OthersEffectQuality = Logic.NConfig.Static.NService.Option.Default_OthersEffectQuality;
            // Framerate is reset here but not in the effect setting reset.
            int Framerate = Logic.NConfig.Static.NService.Option.Default_Framerate;

            //change save
            NBase.NFileCache.NFeature.Table Option_Table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");

            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_0", new NBase.NFileCache.NFeature.Cell("Value", option0.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_1", new NBase.NFileCache.NFeature.Cell("Value", option1.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_2", new NBase.NFileCache.NFeature.Cell("Value", option2.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_3", new NBase.NFileCache.NFeature.Cell("Value", option3.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_4", new NBase.NFileCache.NFeature.Cell("Value", option4.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Default_Option_5", new NBase.NFileCache.NFeature.Cell("Value", option5.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "BigDummyQuality", new NBase.NFileCache.NFeature.Cell("Value", BigDummyQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "MyEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", MyEffectQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "OthersEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", OthersEffectQuality.ToString()));
            NBase.NFileCache.NFunction.Config.SetCell(Option_Table, "Framerate", new NBase.NFileCache.NFeature.Cell("Value", Framerate.ToString()));

            // A single save covers all ten cells.
            NBase.NFileCache.NFunction.Saver.Save(true/* Save */);
            
            //change config
            Field f = NGameObject.NObject.Static.Instance.Field;
            // The option window must be loaded and TabList must hold at least six tabs, otherwise
            // the lines below throw.
            global::NGameObject.NControl.NNewOption.Setting SettingControl = f.NewOption.Control.Setting_new;

            SettingControl.TabList[0].Change(option0);
            SettingControl.TabList[1].Change(option1);
            SettingControl.TabList[2].Change(option2);
            SettingControl.TabList[3].Change(option3);
            SettingControl.TabList[4].Change(option4);
            SettingControl.TabList[5].Change(option5);

            // The device values are set before the menu callbacks are called with the same values.
            NGameObject.NConfig.Static.Instance.Device.BigDummyQuality = BigDummyQuality;
            NGameObject.NConfig.Static.Instance.Device.MyEffectQuality = MyEffectQuality;
            NGameObject.NConfig.Static.Instance.Device.OthersEffectQuality = OthersEffectQuality;
            NGameObject.NConfig.Static.Instance.Device.Framerate = Framerate;

            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnBigDummyQualityChanged(BigDummyQuality);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectQualityChanged(MyEffectQuality);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnOthersEffectQualityChanged(OthersEffectQuality);
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnFramerateChanged(Framerate);     

            // The float cast comes before the multiply, so no integer division truncates: option 1
            // gives 25/100 = 0.25, option 2 gives 0.5 and option 4 gives 1.0.
            float BGMVolume = ((float)option0 * 25) / 100;
            NBase.NObject.Static.Instance.SceneSound.SetBGMVolume(BGMVolume);

            // Same scale as the music volume: each step of option1 adds 0.25, so 3 gives 0.75.
            float EffectVolume = ((float)option1 * 25) / 100;
            NBase.NObject.Static.Instance.SceneSound.SetEffectVolume(EffectVolume);

            // Runs last, after all the saved, device and menu values have been reset.
            NGameObject.NObject.Static.Instance.Field.Camera.ChangeCameraDepth(true);
		}
	}
}
