/*
 * Sets the sound effect level from settings tab 1 in the same way as tab 0. The selected step is
 * shown on tab 1, stored as "Default_Option_1" and saved, then applied to scene sound as the
 * effect volume.
 */
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;
using UIBase;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
public class TabList_1 : NBase.NObject.IHandler
{
    public TabList_1()
    {
    }
		// Public
    public void OnDown()
    {
    }
    public void OnLongDown()
    {
    }
    public void OnHover()
    {
    }
    public void OnUp()
    {
        // The step is read from the shared UIBase temp key; this handler keeps no state.
        int value = (int)UIBase.NComponent.Static.Instance.Temp.Key;

        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        NGameObject.NControl.NNewOption.Setting control = field.NewOption.Control.Setting_new;
        control.TabList[1].Change(value);

        NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
        NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_1", 
                new NBase.NFileCache.NFeature.Cell(
                "Value", value.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);

				// The volume is 25 percent per step, so a value of 2 gives 0.5 and 4 gives 1.0.
				float volume = (float)value * 25.0f / 100.0f;
				NBase.NObject.Static.Instance.SceneSound.SetEffectVolume( volume);
    }
}
}
