/*
 * A field warp list item. SetItem fills the name, the required count and the recommended level,
 * and binds the slot button to a handler built from flyweightIndex. It then picks a difficulty
 * message by comparing the required count with the user's current starforce count.
 */
using NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup;
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace NGameObject.NControl.NStarForceFieldWarpPopup
{
	public class StarForceFieldWarpPopupItem : UIListItem
	{
		/// <summary>
		/// 필드 이름 텍스트.
		/// </summary>
		public CUIText TextFieldName;
		
		/// <summary>
		/// 필요 스타 포스 개수 텍스트.
		/// </summary>
		public CUIText TextNeedStarForceCount;
		
		/// <summary>
		/// 추천 레벨 텍스트.
		/// </summary>
		public CUIText TextRecommendLevel;
		
		/// <summary>
		/// 난이도 텍스트.
		/// </summary>
		public CUIText TextDifficulty;
		
		/// <summary>
		/// 슬롯 버튼.
		/// </summary>
		public CUIButton SlotButton;

		/// <summary>
		/// 필드 아이템을 설정합니다.
		/// </summary>
        public void SetItem(string fieldName, int needCount, int recommendLevel, ushort flyweightIndex)
		{
			TextFieldName.SetText("<★>" + fieldName, false);
			TextNeedStarForceCount.SetText("★" + needCount, false);
			// The level is cast to long to use the numeric SetText overload.
			TextRecommendLevel.SetText((long)recommendLevel, false);
			// A new handler is created on every call and replaces the earlier one, so a reused
			// item acts on its latest index.
			SlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup.SlotButton(flyweightIndex);

            // Only a strictly larger requirement counts as hard. For example, with 30 starforce, a
            // need of 30 shows Easy and a need of 31 shows Hard.
            if (needCount > Logic.Static.Entity.User.Property.Battler.Result.StarforceCount)
            {
                string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("StarForceFieldWarpPopup_Difficulty_Hard");
                TextDifficulty.SetText(text, false);
            }
            else
            {
                string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("StarForceFieldWarpPopup_Difficulty_Easy");
                TextDifficulty.SetText(text, false);
            }
        }
	}
}
