using Logic.NPerform.NGame.NUser;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop;
using Logic.NFeature;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetDisassemble.NDisassemblePopup
{
  /// <summary>
  /// Handler for the disassemble popup's confirm button. Only OnUp acts, so a press that is dragged
  /// off or cancelled before release does nothing.
  /// </summary>
  public class Confirm : NBase.NObject.IHandler
  {

    public Confirm() { }
    
	public void OnDown() { }
    
	public void OnLongDown() { }
    
	public void OnHover() { }
    
	public void OnUp()
    {
        Field aField = Static.Instance.Field;

        //선택된 무기가 없는 경우
        Item aItem = aField.Disassemble.Control.disassemble.SelectedItem;
        // Checked first so an empty slot reports the missing item rather than a money shortage,
        // and nothing is unloaded.
        if (aItem == null)
        {
            SystemMessage.Notify("Empty_Disassemble_Slot");
            return;
        }
        //소지금이 부족할 경우
        if (Logic.Static.Entity.User.Bag.Money < aField.Disassemble.Control.disassemble.Metho)
        {
            SystemMessage.Notify("Bag_LackMoney");
            return;
        }

        //UI Asset을 Unload한다.
        Loader<DisassemblePopup>.Unload(aField.DisassemblePopup);

        //자식 팝업을 등록 해제한다.
        aField.DisassemblePopup = null;
        // Set only after the popup is unloaded and cleared, so the Start state never runs while
        // aField.DisassemblePopup still refers to the unloaded popup.
        aField.Disassemble.Control.disassemble.state = global::NGameObject.NControl.NTransactionSet.Disassemble.State.Start;
    }
  }
}
