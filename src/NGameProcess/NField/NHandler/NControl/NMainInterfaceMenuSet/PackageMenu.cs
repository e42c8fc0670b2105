using NBase.NObject;
using NGameProcess.NStatic.NFunction;

/// <summary>
/// 패키지 윈도우를 열게 하는 핸들러.
/// </summary> 
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class PackageMenu : IHandler
    {
        public PackageMenu()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        /// <summary>
        /// 패키지 윈도우를 연다.
        /// </summary> 
        public void OnUp()
        {
            // Passing true here, unlike the single package handlers, lets the combined window open
            // its own default content.
            CombinedPackagePopup.Open(true);
        }
    }
}
