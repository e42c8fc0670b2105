using UnityEngine;
using Swift.Infra;
using Logic.NTable.NDynamic;
using Logic.NFeature.NProperty;
using Logic.NFeature;
using Logic.NConfig;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        /// <summary>
        /// 닉네임변경하기위해 팝업이필요해서만듬.
        /// 닉네임변경을 위해 캐시아이템을 사용하고
        /// 이팝업에서요청을 하기때문에 context의데이터를
        /// 여기에서들고있음
        /// </summary>
        public class NickNameChangePopupField : AObjectControl
        {
            /// <summary>
            /// Casts the attached control; null when it is absent or of another type.
            /// </summary>
            public NGameObject.NControl.NickNameChangePopupField Control
            {
                get
                {
                    return this.GetControl() as NGameObject.NControl.NickNameChangePopupField;
                }
            }
            public string OldNickName { get; set; }
            public string NewNickName { get; set; }

            /// <summary>
            /// 닉네임 변경 아이템(변경쿠폰)
            /// </summary>
            public const string NickNameChangeItemCode = "Character_Name_Change_Coupon";
            /// <summary>
            /// Notify면 변경했을때 경고팝업, ChangePopup이면 새로운닉네임설정팝업. 대칭으로 간다.
            ///닉네임변경완료 패킷받으면서 새로운닉네임의정보를들고있지고있지는않아서
            ///처음 열었을때
            ///Notify 띄웠고
            ///네트워크통신이 끝났을때
            ///ChangePopup 띄우는것으로.
            /// </summary>
            public NickNameChangePopupType PopupType { get; set; }
            
            /// <summary>
            /// 아이템핸들. 닉네임변경할때 사용하려고만듬.
            /// 사용한 아이템의 핸들.
            /// 스태틱 안해주면 setter에 넣어줄 방법이없어서
            /// static으로 했음.
            /// </summary>
            public static ulong ItemHandle { get; set; }

            public enum NickNameChangePopupType
            {
                /// <summary>
                /// 닉네임변경하면안되는걸 알려줌.
                /// </summary>
                Notify ,
                /// <summary>
                /// 닉네임변경
                /// </summary>
                ChangePopup,
            }
        }
    }
}
