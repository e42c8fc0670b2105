/*
 * Handles release of the main menu button by enabling the menu UI; down, long-press and hover are
 * no-ops.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    /// <summary>
    /// 메뉴 버튼을 클릭했을 때.
    /// </summary> 
    public class Menu : IHandler
    {
        public Menu()
        {
        }
        
        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }
        
        public void OnUp()
        {
            Field field = Static.Instance.Field;
            // Nothing opens while field.Suit is non-null.
            if(field.Suit != null)
                return;
            // The call is fully qualified because this handler is also named Menu.
            global::NGameProcess.NField.NFunction.NUI.Menu.Enable();
        }
    }
}
