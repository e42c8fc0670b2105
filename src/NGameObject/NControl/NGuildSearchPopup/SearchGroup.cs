/*
 * Guild search popup holding two sets of controls: TargetTab with one input, and the Reform set
 * with name/number and level/member-count tabs plus min and max inputs, whose roots are
 * Before_TargetTab and Reform_TargetTab. Only ChangeTarget holds logic: it stores the chosen
 * target and moves TargetTab to the matching page, leaving the Reform tabs to other code.
 */
using System;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight;

namespace NGameObject.NControl.NGuildSearchPopup {
    public class SearchGroup : MonoBehaviour {
        //=====================================================================================
        // 내부 구조체 / 열거형 정의
        //=====================================================================================

        //! Enum : 검색 대상.
        public enum ETarget {
            /// <summary>
            /// Member values 0, 1, 2 double as TargetTab page indexes in ChangeTarget, so
            /// reordering members changes which tab is shown.
            /// </summary>
            GuildName,
            GuildNo,
            /// <summary>
            /// None is value 2 and the starting target, so the first ChangeTarget call with
            /// GuildName or GuildNo always gets past the early return.
            /// </summary>
            None,
        }

        //=====================================================================================
        // 인스턴스 변수
        //=====================================================================================
        //! 버튼 : 검색
        public CUIButton SearchButton;
        //! 버튼 : 닫기
        public CUIButton CloseButton;
        //! 버튼 : 입력 필드
        public CUIButton InputButton;
        //! 텍스트 : 입력 필드
        public CUIText InputText;
        //! 탭 : 검색 대상 구분
        public UIBase.NComponent.CUITab TargetTab;

        
        public GameObject Reform_TargetTab;
        public GameObject Before_TargetTab;
        

        public CUITab Reform_Name_NumberTab;

        
        public CUITab Reform_Lv_GuilderntTab;

        public CUIButton Reform_InputButton;
        public CUIText Reform_InputText;

        public CUIButton Reform_MinLvInputButton;
        public CUIText Reform_MinLvInputText;
        public CUIButton Reform_MaxLvInputButton;
        public CUIText Reform_MaxLvInputText;


        
        public CUIButton Reform_MinGuilderCntInputButton;
        public CUIText Reform_MinGuilderCntLvInputText;
        public CUIButton Reform_MaxGuilderCntLvInputButton;
        public CUIText Reform_MaxGuilderCntLvInputText;
        
        private ETarget target = ETarget.None;

        //=====================================================================================
        // 생성자
        //=====================================================================================
        //! 기본 생성자
        public SearchGroup () {}

        //=====================================================================================
        // 프로퍼티
        //=====================================================================================
        //! 프로퍼티 : Target.
        public ETarget Target {
            get {
                return this.target;
            }
        }

        //! 함수 : 검색 타겟 변경.
        public void ChangeTarget (ETarget target) {
            // Skips the tab change when the target is unchanged, so calling ChangeTarget(None) at
            // start does nothing and TargetTab is not moved to page 2.
            if (this.target == target)
                return;
            this.target = target;
            // The cast gives the tab index: GuildName goes to page 0 and GuildNo to page 1.
            TargetTab.Change ((int)target);
        }
    }
}
