using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NSkill
{
    /// <summary>
    /// One scrollable page of skill icons with up and down buttons.
    /// </summary>
    public class Page : MonoBehaviour
    {
        /// <summary>
        /// Up 버튼.
        /// </summary>
        public CUIButton BtnUp;
        
        /// <summary>
        /// Down 버튼.
        /// </summary>
        public CUIButton BtnDown;
               
        /// <summary>
        /// 스크롤 뷰.
        /// </summary>
        public UIScrollView scrollView;

        /// <summary>
        /// 스크롤 앵커.
        /// </summary>
        public Transform scrollAchor;

        /// <summary>
        /// 스킬 아이콘 리스트.
        /// </summary>
        public List<SkillIcon> Icons = new List<SkillIcon>();

        /// <summary>
        /// 스킬 연관구조.
        /// </summary>
        public Dictionary<string, SkillIcon> tree
            = new Dictionary<string, SkillIcon>();
    }
}
