/*
 * Monthly charge popup widgets, plus static helpers that build sprite names for its buttons and
 * content. Button names pad the number to two digits and add a platform letter, which is "i" on
 * IPhonePlayer and "a" everywhere else.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using ClientLogic.Table.NFlyweight;
using NGameObject.NControl.NMonthlyChargePopup;

namespace NGameObject.NControl
{
    public class MonthlyChargePopup : IControl
    {
		public CUITexture					Background;
		public CUIButton					CloseButton;
		public MonthlyChargePopupLayout		Layout;
		
		public override void SetBackButton()
		{
			StackBackButton.Push( CloseButton );
		}
	}

    public static class MonthlyChargeStatic
    {
		public static readonly string BtnInactive = "button_01";
		public static readonly string BtnBuyed = "button_02";

		/// <summary>
		/// For example, number 3 on any platform other than IPhonePlayer gives button_buy03_aos, or
		/// button_extend03_aos when extend is true. Numbers with three or more digits are not cut
		/// down.
		/// </summary>
		public static string GetButtonName(int number, bool extend = false)
		{
			return !extend ?
					string.Format("button_buy{0}_{1}os", number.ToString().PadLeft(2, '0'), Application.platform == RuntimePlatform.IPhonePlayer ? "i" : "a") :
					string.Format("button_extend{0}_{1}os", number.ToString().PadLeft(2, '0'), Application.platform == RuntimePlatform.IPhonePlayer ? "i" : "a");
		}

		/// <summary>
		/// For example, 7 gives content_07, or content_07ex when extend is true.
		/// </summary>
		public static string GetContentName(int number, bool extend = false)
		{
			return !extend ?
					string.Format("content_{0}", number.ToString().PadLeft(2, '0')) :
					string.Format("content_{0}{1}", number.ToString().PadLeft(2, '0'), "ex");
		}
	}

    public static class MonthlyBattleStatic
    {
		/// <summary>
		/// When not buyable, this always yields button_completion regardless of platform. When
		/// buyable on iPhone, it gives button_buy01_ios.
		/// </summary>
		public static string GetButtonName(bool buyable)
		{
			return buyable ? string.Format("button_buy01_{0}os", Application.platform == RuntimePlatform.IPhonePlayer ? "i" : "a") :
							"button_completion";				
		}
	}
}
