/*
 * Stores the step selected on settings tab 4. It shows the step on tab 4 and saves it as
 * "Default_Option_4". Unlike tabs 0 to 2, nothing else is applied on this press.
 */
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
public class TabList_4 : NBase.NObject.IHandler
{
    public TabList_4()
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
        // The step comes from the shared UIBase temp key and is cast to int without any range
        // check.
        int value = (int)UIBase.NComponent.Static.Instance.Temp.Key;

        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        NGameObject.NControl.NNewOption.Setting control = field.NewOption.Control.Setting_new;
        control.TabList[4].Change(value);

        // The cell name carries the tab index, so the key here has to match the index used in the
        // TabList lookup above.
        NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
        NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_4", 
                new NBase.NFileCache.NFeature.Cell(
                "Value", value.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);
    }
}
}
