using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NCristalNotEnoughPopup;

namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.CristalNotEnoughPopup]
    /// </summary>
    public class CristalNotEnoughPopup : AObjectControl
    {
        /// <summary>
        /// 타입
        /// </summary>
        public enum OpenType
        {
            /// <summary>
            /// 타입 없음
            /// </summary>
            None,

            /// <summary>
            /// 추가 1회 오픈
            /// </summary>
            EliteDungeon_OneMoreCard,

            /// <summary>
            /// 보관 확장
            /// </summary>
            StorageExtend,

            /// <summary>
            /// 스킬 SP
            /// </summary>
            Skill_SP,

            /// <summary>
            /// 길드 생성
            /// </summary>
            Guild_Create,

            /// <summary>
            /// 미용실
            /// </summary>
            BeautyShop,

            /// <summary>
            /// 인벤 확장
            /// </summary>
            InventoryExtend,

            /// <summary>
            /// 길드 버프
            /// </summary>
            GuildBuff
        }

        /// <summary>
        /// These are set by Open right after Load returns and read in LoadComplete, so Load must
        /// finish asynchronously for the values to arrive in time.
        /// </summary>
        public OpenType openType;
        public bool darkBackground;

        /// <summary>
        /// [생성자]
        /// </summary>
        public CristalNotEnoughPopup()
            : base()
        {}

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.CristalNotEnoughPopup Control
        {
            get
            {
                // Returns null when the attached control is not a CristalNotEnoughPopup view.
                return base.GetControl() as NGameObject.NControl.CristalNotEnoughPopup;
            }
        }

        /// <summary>
        /// UI 포커스를 오픈합니다.
        /// </summary>
        public static void Open(OpenType openType, bool darkBackground = false)
        {
            // Field is used without a null check here, unlike Cinema.Open.
            NObject.Field field = Static.Instance.Field;

            // NotEnoughUI가 다른 UI에서 자동으로 닫히지 않기 문에 중복 오픈되는 것을 방지하기 위함.
            if (field.CristalNotEnoughPopup != null)
            {
                return;
            }

            field.CristalNotEnoughPopup = Loader<CristalNotEnoughPopup>.Load(LoadComplete);
            field.CristalNotEnoughPopup.openType = openType;
            field.CristalNotEnoughPopup.darkBackground = darkBackground;
        }

        /// <summary>
        /// 로딩 끝
        /// </summary>
        private static void LoadComplete(CristalNotEnoughPopup objectControl)
        {
            NObject.Field field = Static.Instance.Field;

            // This asserts that the loaded object is the one Open stored; a Close and reopen
            // during loading would trip it.
            Swift.Infra.Trace.Assert(objectControl == field.CristalNotEnoughPopup);

            // 활성화의 경우에는 값을 받아서 처리하므로 여기선 하지 않는다.
            field.CristalNotEnoughPopup.Control.Enable(false);
            // The dark background follows the flag Open passed in, which defaults to false.
            field.CristalNotEnoughPopup.Control.DarkBackGround.SetActive(field.CristalNotEnoughPopup.darkBackground);

            // Fresh button handlers are created on every load, replacing any handlers set before.
            field.CristalNotEnoughPopup.Control.BtnCancel.Handler = new BtnCancel();
            field.CristalNotEnoughPopup.Control.BtnConfirm.Handler = new BtnConfirm();
        }

        /// <summary>
        /// 닫기
        /// </summary>
        public static void Close()
        {
            Field field = Static.Instance.Field;

            // The field is cleared after unloading, which allows Open to create the popup again.
            Loader<CristalNotEnoughPopup>.Unload(field.CristalNotEnoughPopup);
            field.CristalNotEnoughPopup = null;
        }
    }
}
