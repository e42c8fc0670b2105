/*
 * Applies a camera setting from settings tab 2 and rolls it back if the camera rejects it. The
 * selected step is shown on tab 2, stored as "Default_Option_2" and saved, and then the camera
 * depth change is requested. If that request returns false, three things happen. A system message
 * keyed "NewOption_MaxCameraSizeOver" is shown. The earlier value is written back to config and
 * saved, and tab 2 is reset to it. Finally the camera change is requested once more.
 */
using NGameObject.NConfig;
using NGameObject.NControl.NNewOption;
using UIBase;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
public class TabList_2 : NBase.NObject.IHandler
{
    public TabList_2()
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
        int value = (int)UIBase.NComponent.Static.Instance.Temp.Key;

			  NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
				// The previous value must be read before the cell is overwritten further down,
				// because the rollback branch restores exactly this number.
				int prevValue = int.Parse( NBase.NFileCache.NFunction.Config.GetCell(table, "Default_Option_2"));

        NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
        NGameObject.NControl.NNewOption.Setting control = field.NewOption.Control.Setting_new;
        control.TabList[2].Change(value);

        // The table is looked up again with the same keys, and the result replaces the reference
        // taken earlier.
        table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
        NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_2", 
                new NBase.NFileCache.NFeature.Cell(
                "Value", value.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);

				// 반영하려는 카메라 사이즈 만큼 화면이 넓지 않다면 무시함.
				bool revise = NGameObject.NObject.Static.Instance.Field.Camera.ChangeCameraDepth(false);
				if( false == revise)
				{
					// The message type comes from the SystemMessage table and the text from the
					// Language table, both under the same code.
					SystemMessage.Flyweight flyMessage = SystemMessage.Static.Instance.Container.SearchCode( "NewOption_MaxCameraSizeOver");
					Language.BinaryFlyweight flyLanguage = Language.Static.Instance.Container.SearchCode( "NewOption_MaxCameraSizeOver");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( flyLanguage.Msg.Value, flyMessage.MessageType.Flyweight);

					// The rollback reverses the earlier steps: it restores the stored value,
					// saves, resets the tab display and requests the camera change again.
					table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
					NBase.NFileCache.NFunction.Config.SetCell(table, "Default_Option_2", 
							new NBase.NFileCache.NFeature.Cell(
							"Value", prevValue.ToString()));
					NBase.NFileCache.NFunction.Saver.Save(true);

					control.TabList[2].Change(prevValue);

					// This second call's return value is not checked.
					NGameObject.NObject.Static.Instance.Field.Camera.ChangeCameraDepth(false);
				}
    }
}
}
