/*
 * Party alarm toggle handler whose four IHandler methods, OnUp included, are all empty, so a tap
 * has no effect.
 */
namespace NGameProcess.NField.NHandler.NControl.NPartyAlarm
{

    /// <summary>

    /// 파티 알림 토글

    /// </summary>

    internal class Toggle : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp(){}

        #endregion

    }
}
