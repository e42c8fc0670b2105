/*
 * Cycles the stored OthersEffectQuality option, saves it, updates the device config and notifies
 * the option menu of the new value.
 */
using Logic;
using NBase;
using ClientLogic.NDebug;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NEffectSetting {
	public class OthersEffect : NBase.NObject.IHandler {
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp() {
            //Change OthersEffectQuality and save config
            NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            // int.Parse throws if the cell holds no integer.
            int quality = int.Parse(NBase.NFileCache.NFunction.Config.GetCell(table, "OthersEffectQuality"));

			quality++;

			// The upper bound is 1 normally and 2 when the dev command for hiding others' effects
			// is on.
			int max = 1;

			if( DevLocalCommand.EnableHideOthersEffect )
				max = 2;

			// Values past the bound wrap to 0. With bound 1, 0 goes to 1 and 1 goes to 2, which
			// wraps to 0. With bound 2, the cycle is 0, 1, 2, 0, and a stored 5 also wraps to 0.
			if( max < quality )
				quality = 0;
            
            NBase.NFileCache.NFunction.Config.SetCell(table, "OthersEffectQuality", new NBase.NFileCache.NFeature.Cell("Value", quality.ToString()));
            NBase.NFileCache.NFunction.Saver.Save(true /* Save */);

            //change config
            NGameObject.NConfig.Static.Instance.Device.OthersEffectQuality = quality;

            //change text
            NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnOthersEffectQualityChanged(quality);
		}
	}
}
