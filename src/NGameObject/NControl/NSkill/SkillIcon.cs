/*
 * A skill icon list item whose markers show one of four states. SetState hides all six state
 * markers, shows the one that fits the new state, and records it; State exposes that value
 * read-only. SetFrame records only the page index. Grade, SelectMark and the icon sprites are
 * never touched here.
 */
using UnityEngine;
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NSkill
{
    public class SkillIcon : UIListItem
    {
        /// <summary>
        /// Lock is the first member, so State reads Lock until SetState has been called.
        /// </summary>
        public enum EState
        {
            Lock,                   // 잠김.
            Learnable,              // 배움가능.
            Learn,                  // 배움.
            Master,                 // 마스터.
        }
        
        /// <summary>
        /// 버튼.
        /// </summary>
        public CUIButton Btn;
        
        /// <summary>
        /// 잠김 마크.
        /// </summary>
        public GameObject Lock;
        
        /// <summary>
        /// 등급.
        /// </summary>
        public GameObject Grade;
        
        /// <summary>
        /// 레벨.
        /// </summary>
        public GameObject Level;
        
        /// <summary>
        /// 배움.
        /// </summary>
        public GameObject Learn;
        
        /// <summary>
        /// 마스터.
        /// </summary>
        public GameObject Master;
        
        /// <summary>
        /// 업그레이드 가능.
        /// </summary>
        public GameObject Upgradable;

        /// <summary>
        /// New  마크
        /// </summary>
        public GameObject NewMark;
		
        /// <summary>
        /// 선택 마크.
        /// </summary>
        public GameObject SelectMark;
		
        public UILabel lbLevel;
        public UILabel lbRequireLevel;
        public UISprite Icon;
        public UISprite gradeIcon;
        public UISprite FrameIcon;

        public TweenAlpha LearnableIconEffect;

        public TweenAlpha UpgradeFrameEffect;
        public TweenAlpha UpgradeLabelEffect;

        public bool IsBlessingSlot { get; set; }

        /// <summary>
        /// 리스트 상 인덱스.
        /// </summary>
        public int Index { get; set; }
        
        /// <summary>
        /// 페이지 인덱스.
        /// </summary>
        public int PageIndex { get; set; }
		
        /// <summary>
        /// Skill FlyweightData
        /// </summary>
        public ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Flyweight { get; set; }

        /// <summary>
        /// Only SetState writes this field.
        /// </summary>
        private EState eState;
        public EState State
        {
            get
            {
                return eState;
            }
        }

        /// <summary>
        /// Stores the index and changes nothing on screen.
        /// </summary>
        public void SetFrame(int pageIndex)
        {
            PageIndex = pageIndex;
        }

        public void SetBlessingFrame()
        {
        }
        
        /// <summary>
        /// 상태를 설정합니다.
        /// </summary>
        /// <param name="eState">상태.</param>
        public void SetState(EState eState)
        {
            // Every marker is reset first, so moving from one state to another never leaves the
            // earlier marker showing. No case turns Upgradable or NewMark back on, so both stay
            // hidden after any call and must be re-shown afterwards if they are wanted.
            Level.SetActive(false);
            Lock.SetActive(false);
            Learn.SetActive(false);
            Master.SetActive(false);
            Upgradable.SetActive(false);
            NewMark.SetActive(false);

            switch (eState)
            {
                case EState.Lock:
                    {
                        Lock.SetActive(true);
                        break;
                    }
                                        
                case EState.Learnable:
                    {
                        Learn.SetActive(true);
                        break;
                    }

                case EState.Learn:
                    {
                        Level.SetActive(true);                        
                        break;
                    }                
            
                case EState.Master:
                    {
                        Master.SetActive(true);                        
                        break;
                    }
            }
            
            // Stored after the markers are updated, so State always matches the marker that was
            // shown last.
            this.eState = eState;
        }

    }
}
