/*
 * Releasing the button closes the item info popup by calling ItemInfoPopup.Close.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon
{
using NGameObject;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NItemInfoPopup;

public class Close : IHandler
{
    public Close()
    {
    }

    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    //! 닫기
    public void OnUp()
    {
        ItemInfoPopup.Close();
    }
}

}
