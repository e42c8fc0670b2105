using UIBase;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using static Logic.NFeature.Guild;
using UIBase.NObject;

namespace NGameObject.NControl.NGuildSearchPopup {
    /// <summary>
    /// Join-confirmation popup. FirstJoin is used when the player has no guild, and ReJoin when the
    /// player is leaving a current guild for a new one.
    /// </summary>
    public class JoinGroup : MonoBehaviour {
        //=====================================================================================
        // 인스턴스 변수
        //=====================================================================================
        //! GameObject : 처음 가입시 패널
        public GameObject FirstJoin;
        //! GameObject : 재 가입시 패널
        public GameObject ReJoin;

        //! 버튼 : 처음 가입 확인
        public CUIButton FirstJoinOkButton;
        //! 버튼 : 처음 가입 취소
        public CUIButton FirstJoinCancelButton;
        //! 텍스트 : 첫가입 가입하려는 길드명
        public CUIText FirstJoinGuildName;
        
        //! 버튼 : 재가입 확인
        public CUIButton ReJoinOkButton;
        //! 버튼 : 재가입 취소
        public CUIButton ReJoinCancelButton;
        //! 텍스트 : 재가입 현재 길드명
        public CUIText ReJoinOldGuildName;
        //! 텍스트 : 재가입 가입하려는 길드명
        public CUIText ReJoinNewGuildName;

        //=====================================================================================
        // 생성자
        //=====================================================================================
        //! 기본 생성자
        public JoinGroup () {
        }
        
        //=====================================================================================
        // 프로퍼티
        //=====================================================================================

        //! 프로퍼티
        public SearchInfo SearchInfo {
            get;
            set;
        }
    }
}
