/*
 * Holds the state of the beauty shop purchase popup next to its UI control: the focused shop
 * entry, the gender choice in IsMale, and the selection order. Control returns the control by
 * casting GetControl() with as, so a mismatch gives null.
 */
using NGameObject.NControl.NBeautyShop;
using NGameProcess.NField.NFunction.NResource.NUI;
using ClientLogic.Table.NFlyweight.NLanguage;
using Swift.Infra;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;

namespace NGameObject.NObject.NField.NControl
{
	public class BeautyShopBuyPopup : AObjectControl
	{

		public Flyweight FocusBeautyShop;

		/// <summary>
		/// 선택한게 어떤쪽인지 분간 (true 남 false 여)
		/// </summary>
		public bool IsMale;


		public NGameObject.NControl.BeautyShopBuyPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.BeautyShopBuyPopup;
			}
		}

		public int SelectOrder;
	}
}
