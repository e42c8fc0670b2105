/*
 * Toggles the stored Framerate option, saves it, copies it to the device config and notifies the
 * option menu.
 */
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting {
	public class Framerate : NBase.NObject.IHandler {
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp() {
            //Change Framerate and save config
            NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            int quality = int.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, "Framerate"));

			// 0 becomes 1, and any other value, such as 1 or 2, becomes 0; int.Parse throws if the
			// cell holds no integer.
			if (quality == 0) 	quality = 1;
			else				quality = 0;

            NBase.NFileCache.NFunction.Config.SetCell(table, "Framerate", new NBase.NFileCache.NFeature.Cell("Value", quality.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true /* Save */);

			NGameObject.NConfig.Static.Instance.Device.Framerate = quality;

			NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnFramerateChanged(quality);
		}
	}
}
