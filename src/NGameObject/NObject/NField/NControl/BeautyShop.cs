using NGameObject.NControl.NBeautyShop;
using NGameObject.NObject.NStatic;
using System.Collections.Generic;
using Flyweight = Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight;

namespace NGameObject.NObject.NField.NControl
{
	/// <summary>
	/// Beauty shop state: the user and NPC creatures, the default and previewed looks, and the list
	/// items by key.
	/// </summary>
	public class BeautyShop : AObjectControl
	{
		public Creature UserCreature;
		public Creature NpcCreature;

		public CharacterDrawData DefaultDrawData { get; set; }

		public CharacterDrawData FocusDrawData { get; set; }

		public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight FocusNPC { get; set; }

		public Flyweight FocusBeautyShop { get; set; }

		/// <summary>
		/// 헬퍼
		/// </summary>
		public Item SelectItem { get; set; }

		/// <summary>
		/// 샵 타입
		/// </summary>
		public enum EShop
		{
			Body,
			Ear,
			Face,
			Hair,
			HairColor,
			LensColor
		}

		public EShop ShopType { get; set; }

		/// <summary>
		/// 각 항목을 1:1로 매칭
		/// </summary>
		private Dictionary<int, Item> dicItem = new Dictionary<int, Item>();

		public Dictionary<int, Item> DicItem
		{
			get
			{
				return this.dicItem;
			}
		}

		/// <summary>
		/// Handle of the coupon item used for the purchase.
		/// </summary>
		public ulong CouponItemHandle;

		/// <summary>
		/// 뷰티숍 기본 생성자
		/// </summary>
		public BeautyShop()
		{

		}

		public class Item
		{
			/// <summary>
			/// 아이템 순서 (등록순)
			/// </summary>
			public int DataOrder { get; set; }

			/// <summary>
			/// 뷰티샵 정보기입
			/// </summary>
			public CharacterDrawData DrawData { get; set; }

			/// <summary>
			/// 오브젝트 컨트롤
			/// </summary>
			public ListItem listItem { get; set; }

			/// <summary>
			///  보유 여부
			/// </summary>
			public bool IsOwn { get; set; }

			public Item()
			{

			}
		}

		public NGameObject.NControl.BeautyShop Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.BeautyShop;
			}
		}
	}
}
