using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl.NSkill
{
    /// <summary>
    /// Panel of skill icons with left and right paging and a selection mark.
    /// </summary>
    public class IconPanel : MonoBehaviour
    {
        /// <summary>
        /// LEFT버튼.
        /// </summary>
        public CUIButton BtnLeft;

        /// <summary>
        /// Right버튼.
        /// </summary>
        public CUIButton BtnRight;
        
        /// <summary>
        /// 선택 마크.
        /// </summary>
        public GameObject SelectMark;

        /// <summary>
        /// 선택된 레벨.
        /// </summary>
        public UILabel SelectLevel;

        /// <summary>
        /// 아이콘 리스트.
        /// </summary>
        public List<SkillIcon> IconList;

        /// <summary>
        /// Current page and layer the panel is showing, both set from outside.
        /// </summary>
        public int Page { get; set; }

        public int Layer { get; set; }

        /// <summary>
        /// 초기화 작업 수행.
        /// </summary>
        public void Initialize()
        {
            // Hides every icon so only the icons filled in afterwards show up.
            foreach (SkillIcon icon in IconList)
            {
                icon.gameObject.SetActive(false);
            }            
        }
    }
}
