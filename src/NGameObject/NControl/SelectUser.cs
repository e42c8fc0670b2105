/*
 * Holds the state of a user view: which info panel is active, the tab, and view data for each key.
 * The tree maps ulong keys to ViewCollection entries. Each entry holds a view, a list of suit item
 * flyweights, a map of pet flyweights keyed by int, and a loadBinary value that starts at 0.
 * SetBackButton and Clean have empty bodies.
 */
using Logic;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameObject.NControl.NSelectUser;
using System.Collections.Generic;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class SelectUser : IControl
    {
        #region Enum
        /// <summary>
        /// Bit flags: Character is 1 and Suits is 16, so Complete is 17, the value with both bits
        /// set.
        /// </summary>
        public enum ELoad
        {
            None = 0,
            Character = 1 << 0,

            Suits = 1 << 4,

            Complete = Character | Suits
        }

        public enum State
        {
            None,
            EquipInfo,
            PetInfo,
            JewelInfo,
        }

		public enum ETab
		{
			Item,
			Pet,
            Jewel,
		}

        #endregion

		#region 멤버변수

		public State state = State.None;
        public Info Info;
        public CUITab Tab;
		public EquipInfo EquipInfo;
        public PetInfo PetInfo;
        public JewelInfo JewelInfo;
        #endregion

        #region Class

		public class ViewCollection
        {
            public Logic.NFeature.View view;
            public List<BinaryFlyweight> suitList;
            public Dictionary<int, BinaryFlyweight> petTree;
			public int loadBinary;

			public ViewCollection()
			{
				loadBinary = 0;
				suitList = new List<BinaryFlyweight>();
				petTree = new Dictionary<int, BinaryFlyweight>();
			}
        }
        #endregion

        #region 프로퍼티
		public uint UserHandle { get; set; }
        public ulong CharNo { get; set; }
		public string CharName { get; set; }
		#endregion

		#region 메서드
		public override void SetBackButton() 
		{
		}
		#endregion

		public Dictionary<ulong, ViewCollection> tree = new Dictionary<ulong, ViewCollection>();

        public void Clean() 
        {
        }
    }
}
