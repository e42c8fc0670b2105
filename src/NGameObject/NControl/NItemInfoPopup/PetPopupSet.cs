using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// Pet counterpart of EquipInfoPopupSet: SinglePopup shows the pet alone, ComparedPopup shows
    /// the pet it is compared against.
    /// </summary>
    public class PetPopupSet : AInfoPopup
    {
        // 컴포넌트 세트
        public PetPopup SinglePopup;
        // 비교하고자 하는 기존 펫 팝업 오브젝트
        public PetPopup ComparedPopup;
        // 장비창에서 아이템을 장착했을 때 사용하는 버튼
        public CUIButton EquipButton;
        // 장비를 장비해제 하는 버튼
        public CUIButton UnEquipButton;
        // 버리기 버튼
        public CUIButton DropButton;
        // 닫기 버튼
        public CUIButton CloseButton;

        // 비교 아이템의 화살표 버튼, 좌
        public CUIButton ComparedItemLeftButton;
        // 비교 아이템의 화살표 버튼, 우
        public CUIButton ComparedItemRightButton;

    }
}
