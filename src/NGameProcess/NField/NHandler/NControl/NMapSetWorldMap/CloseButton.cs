#region 네임스페이스

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NMapSetWorldMap
{
    /// <summary>
    /// Unloads both map windows. Each is checked for null first, because either may already be
    /// closed.
    /// </summary>
    public class CloseButton : IHandler
    {
        #region 생성자 / 소멸자

        /// <summary>
        /// 생성자
        /// </summary>
        public CloseButton() { }

        #endregion

        #region IHandler

        /// <summary>
        /// <para> IHandler의 OnDown 메소드를 구현한다 </para>
        /// <para> ' 닫기 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnDown() { }

        /// <summary>
        /// <para> IHandler의 OnLongDown 메소드를 구현한다 </para>
        /// <para> ' 닫기 ' 버튼을 일정 시간 누르고 있을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnLongDown() { }

        /// <summary>
        /// <para> IHandler의 OnHover 메소드를 구현한다 </para>
        /// <para> ' 닫기 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnHover() { }

        /// <summary>
        /// <para> IHandler의 OnUp 메소드를 구현한다 </para>
        /// <para> ' 닫기 ' 버튼을 눌렀을 때 수행할 일을 정의한다 </para>
        /// </summary>
        public void OnUp()
        {
            Field field = Static.Instance.Field;

            if(field.FieldMap != null)
            {
                Loader<NGameObject.NObject.NField.NControl.FieldMap>.Unload(field.FieldMap);
                field.FieldMap = null;
            }
            if(field.WorldMap != null)
            {
                Loader<NGameObject.NObject.NField.NControl.WorldMap>.Unload(field.WorldMap);
                field.WorldMap = null;
            }
        }

        #endregion
    }
}
