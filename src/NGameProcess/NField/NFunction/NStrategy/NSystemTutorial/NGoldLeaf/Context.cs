/*
 * Holds the shop list flyweight the gold leaf shop had before StartFake replaced it.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGoldLeaf
{
    using Logic.NTable.NFlyweight.NShop;
    using NGameObject.NObject.NField;

    public class Context : NGameObject.NObject.NField.SystemTutorial.Subject.IContext
    {
        // Properties
        public ShopList.Flyweight OriginalFlyweight { get; set; }
    }
}
