/*
 * Toggles the stored MyEffectQuality option, saves the file, copies the value to the device config
 * and passes it to the option menu callback.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NEffectSetting {
	public class MyEffect : NBase.NObject.IHandler {
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp() {
            //Change MyEffectQuality and save config
            NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            // int.Parse throws if the cell text is not an integer.
            int quality = int.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, "MyEffectQuality"));

			// A stored 0 becomes 1, and any other value, such as 1 or 2, becomes 0.
			if (quality == 0) 	quality = 1;
			else				quality = 0;

            NBase.NFileCache.NFunction.Config.SetCell(table, "MyEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", quality.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true /* Save */);

            //change config
            NGameObject.NConfig.Static.Instance.Device.MyEffectQuality = quality;
            
            //change text
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectQualityChanged(quality);
		}
	}
}
