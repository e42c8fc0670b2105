#region 네임스페이스

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using Function = NGameProcess.NField.NFunction;
using ETab = NGameObject.NObject.NField.NControl.WorldMap.ETab;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    /// <summary>
    /// Handler for the next-region button on the world map. It mirrors the previous-region handler,
    /// using the Next link.
    /// </summary>
    public class RightButton : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public RightButton() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> ' > ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> ' > ' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> ' > ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> ' > ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            // 다음으로 출력할 지역 월드 맵
            ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight table  = field.WorldMap.FocusWorldGroupSet.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight;
            if (table == null)
            {
                SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }
            // Next is dereferenced without a null check, so the table is expected to always link a
            // next entry.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight next  = table.Next.Flyweight;

            Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight flyweight = next.Logic;

            Function.WorldMap.Open(flyweight);

            ETab tab = (ETab)field.WorldMap.Tab;
            Function.WorldMap.ChangeTab(tab);
            Function.WorldMap.SetPointNameTag(true);

            global::NGameObject.NControl.WorldMap worldMap = field.WorldMap.Control;
            Common.SetFont(worldMap);
        }

        #endregion
    }
}
