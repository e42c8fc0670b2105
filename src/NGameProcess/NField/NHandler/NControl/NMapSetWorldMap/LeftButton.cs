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
    /// Handler for the previous-region button on the world map. It steps to the previous group set
    /// and reopens the map there.
    /// </summary>
    public class LeftButton : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public LeftButton() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> '<' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> '<' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> '<' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> '<' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            // The logic group set is paired with a client table entry. Without one, the region
            // cannot be resolved and a notice is shown.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight table  = field.WorldMap.FocusWorldGroupSet.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight;
            if (table == null)
            {
                SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }
            // Prev is dereferenced without a null check, so the table is expected to always link a
            // previous entry.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight prev  = table.Prev.Flyweight;

            Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight flyweight = prev.Logic;
            Function.WorldMap.Open(flyweight);

            // The tab is kept across the region switch by reapplying the current tab after Open.
            ETab tab = (ETab)field.WorldMap.Tab;
            Function.WorldMap.ChangeTab(tab);
            Function.WorldMap.SetPointNameTag(true);

            global::NGameObject.NControl.WorldMap worldMap = field.WorldMap.Control;
            Common.SetFont(worldMap);
        }

        #endregion
    }
}
