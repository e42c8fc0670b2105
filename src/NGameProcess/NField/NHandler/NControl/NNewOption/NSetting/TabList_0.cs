/*
 * Sets the background music level from settings tab 0. It takes the selected step from the shared
 * UI temp key and shows it on tab 0. It then stores the step as "Default_Option_0", saves, and
 * applies it to scene sound as a volume.
 */
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
public class TabList_0 : NBase.NObject.IHandler
{
    public TabList_0()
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
        // The step comes from the shared UIBase temp key, not from this handler, which keeps no
        // state of its own.
        int value = (int)UIBase.NComponent.Static.Instance.Temp.Key;

        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        NGameObject.NControl.NNewOption.Setting control = field.NewOption.Control.Setting_new;
        control.TabList[0].Change(value);

        NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
        NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_0", 
                new NBase.NFileCache.NFeature.Cell(
                "Value", value.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);

				// Each step is 25 percent. A value of 3 gives 3 * 25 / 100 = 0.75, and 4 gives
				// full volume, 1.0.
				float volume = (float)value * 25.0f / 100.0f;
				NBase.NObject.Static.Instance.SceneSound.SetBGMVolume( volume);
    }
}
}
