/*
 * Carries the gold apple popup's purchase state beside its control: shop index, count and price,
 * whether cash or a coupon pays, the coupon count, a special-item flag, two times and the current
 * popup type.
 */
using System;
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
	public class GoldApplePopup : AObjectControl
	{
		public NGameObject.NControl.GoldApplePopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.GoldApplePopup;
			}
		}

		public int shopIndex = 0;
		public int count = 0;
		public int price = 0;
		public bool buyCash = false;
		public bool buyCoupon = false;
		public int couponCount = 0;
		public bool specialItemExist = false;
        public DateTime NextTime { get; set; }
        public DateTime localTime { get; set; }
        public NGameObject.NControl.GoldApplePopup.Type currentType;
    }
}
