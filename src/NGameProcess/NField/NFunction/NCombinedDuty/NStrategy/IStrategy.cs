/*
 * Strategy for one combined-duty entry: it has an int EType and a title language code, Initialize
 * and Release, Show and Hide, and two bool checks, CheckReward and HideMenu.
 */
namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NCombinedDuty
            {
                namespace NStrategy
                {
                    public interface IStrategy
                    {
                        int EType { get; }
                        string TitleLanguageCode { get; }

                        void Initialize();
                        void Release();

                        void Show();
                        void Hide();
                        
                        bool CheckReward();
                        bool HideMenu();
                    }
                }
            }
        }
    }
}
