#region 네임스페이스

using NBase.NObject;
using NGameProcess.NField.NFunction;
using Function = NGameProcess.NField.NFunction;
using ETab = NGameObject.NObject.NField.NControl.WorldMap.ETab;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    /// <summary>
    /// Handler for a world map tab. The tab index comes from the key of the component that was just
    /// touched.
    /// </summary>
    public class LeftTab : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public LeftTab() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> 월드 맵 창에서 왼쪽 탭을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> 월드 맵 창에서 왼쪽 탭을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> 월드 맵 창에서 왼쪽 탭을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> 월드 맵 창에서 왼쪽 탭을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            // The temporary key is read as an int and cast to ETab, so the keys set on the tab
            // components must match the enum values.
            int tab = (int)UIBase.NComponent.Static.Instance.Temp.Key;

            Function.WorldMap.ChangeTab((ETab)tab);
            Function.WorldMap.SetPointNameTag(true);
        }

        #endregion
    }
}
