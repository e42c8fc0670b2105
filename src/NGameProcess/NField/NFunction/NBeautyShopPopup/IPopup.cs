/*
 * Beauty-shop popup with an Initialize step and a SetDescription step.
 */
namespace NGameProcess.NField.NFunction.NBeautyShopPopup
{
    public interface IPopup
    {
        void Initialize();

        void SetDescription();
    }
}
