/*
 * Holds the inspector references for every part of an item popup and a reset routine for them.
 * Initialize hides each part and lets UpgradeGrade, Potential and AbilityListRef run their own
 * reset. It then empties PackageList and BoxList by destroying each row's GameObject before
 * calling RemoveAll. UpdateSet groups small NBase.ALogicObject subclasses that only carry
 * references to the popup, an ability list, potential data and item Info given to their
 * constructors.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UIBase.NComponent.NList;
using NGameObject.NControl.NItemPopup.NPopup.NVariable;

namespace NGameObject.NControl.NItemPopup.NPopup {		// PopupSet
	public class PopupSet : MonoBehaviour {
		#region 변수

		/// <summary>
		/// Initialize uses every one of these fields without a null check, so each must be assigned
		/// before it runs.
		/// </summary>
		public Frame Frame;
		public UpgradeGrade UpgradeGrade;
		public ItemIconRef ItemIcon;
		public CUIItemIcon GradeFrame;

		public ItemNameRef ItemName;
		public BindLabelRef BindLabel;
		public ExpirePeriodRemainTimeRef ExpirePeriodRemainTime;
		public TextSet RequiredClass;
		public TextSet RequiredLevel;
		public TextSet PartsType;
		public TextSet Grade;
		public TextSet Label;
		public TextSet MainOptionLabel;
		public CUIText EquipedLabel;

		public Potential Potential;
		public AbilityListRef AbilityListRef;
		public CUIText RequiredLevel_A_Type;
		public DescriptionRef Description;

		public GameObject SpecialDescObject;
		public JewelOptionLabel JewelOptionLabel;

		public EventCountLimitRef EventCountLimit;

		public CUIListNew PackageList;
		public CUIListNew BoxList;

		#endregion



		#region 로직

		#region 초기화

		public void Initialize() {
			Frame.gameObject.SetActive( false );
			// UpgradeGrade and Potential hide themselves in their own Initialize, so no SetActive
			// call follows them.
			UpgradeGrade.Initialize();
			ItemIcon.gameObject.SetActive( false );
			GradeFrame.gameObject.SetActive( false );
			ItemName.gameObject.SetActive( false );
			BindLabel.gameObject.SetActive( false );
			ExpirePeriodRemainTime.gameObject.SetActive( false );
			RequiredClass.gameObject.SetActive( false );
			RequiredLevel.gameObject.SetActive( false );
			PartsType.gameObject.SetActive( false );
			Grade.gameObject.SetActive( false );
			Label.gameObject.SetActive( false );
			MainOptionLabel.gameObject.SetActive( false );
			EquipedLabel.gameObject.SetActive( false );

			Potential.Initialize();

			AbilityListRef.Initialize();
			// AbilityListRef is hidden here, after its own reset.
			AbilityListRef.gameObject.SetActive( false );
			RequiredLevel_A_Type.gameObject.SetActive( false );

			Description.gameObject.SetActive( false );
			SpecialDescObject.gameObject.SetActive( false );
			JewelOptionLabel.gameObject.SetActive( false );
			EventCountLimit.gameObject.SetActive( false );

			// 패키지 목록
			{
				// Row GameObjects are destroyed while iterating, and RemoveAll comes only after
				// the loop, so the collection is not changed during the foreach. Unity destroys
				// objects at the end of the frame, not immediately.
				foreach ( ListItem listItem in PackageList.ListItem ) {
					Destroy( listItem.Item.gameObject );
				}
				// RemoveAll empties the list's entries; the loop above has already disposed of
				// their GameObjects.
				PackageList.RemoveAll();
				PackageList.gameObject.SetActive( false );
			}

			// 상자 목록
			{
				foreach ( ListItem listItem in BoxList.ListItem ) {
					Destroy( listItem.Item.gameObject );
				}
				BoxList.RemoveAll();
				BoxList.gameObject.SetActive( false );
			}
		}

		#endregion

		#endregion
	}



	#region UpdateSet

	/// <summary>
	/// Container only. Each nested class is an NBase.ALogicObject whose constructor stores its
	/// arguments in public fields and does nothing else.
	/// </summary>
	public class UpdateSet {
		#region 구조체

		#region 잠재능력 감정

		/// <summary>
		/// Bundle for a potential valuation: the popup, its ability list, the Potential view and
		/// the item Info.
		/// </summary>
		public class PotentialValuation : NBase.ALogicObject {
			#region 변수 - General

			public Popup Popup;
			public UIBase.NComponent.CUIListNew AbilityList;
			public NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential PotentialData;

			public NGameObject.NControl.NItemPopup.NData.Info Info;

			#endregion



			public PotentialValuation( Popup popup, UIBase.NComponent.CUIListNew abilityList, NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential potentialData, NGameObject.NControl.NItemPopup.NData.Info info ) {
				Popup = popup;
				AbilityList = abilityList;
				PotentialData = potentialData;
				Info = info;
			}
		}

		#endregion



		#region 잠재능력 재감정

		/// <summary>
		/// Bundle for a potential re-valuation. It adds the re-valuation popup, the item, the new
		/// grade's flyweight and the Choosable flag to the same four references as
		/// PotentialValuation, and all of them come straight from the constructor.
		/// </summary>
		public class PotentialReValuation : NBase.ALogicObject {
			#region 변수 - General

			public ItemPopupPotentialReValuationPopup ReValuationPopup;
			public Logic.NFeature.Item ValuedItem;
			public Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight NewGradeFlyweight;
			public bool Choosable;

			#endregion



			#region 변수 - Derived

			public Popup Popup;
			public UIBase.NComponent.CUIListNew AbilityList;
			public NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential PotentialData;

			public NGameObject.NControl.NItemPopup.NData.Info Info;

			#endregion



			public PotentialReValuation( ItemPopupPotentialReValuationPopup reValuationPopup, Logic.NFeature.Item item, Logic.NTable.NFlyweight.NPotential.PotentialGrade.BinaryFlyweight newGradeFlyweight, bool choosable, Popup popup, UIBase.NComponent.CUIListNew abilityList, NGameObject.NControl.NItemPopup.NPopup.NVariable.Potential potentialData, NGameObject.NControl.NItemPopup.NData.Info info ) {
				ReValuationPopup = reValuationPopup;
				ValuedItem = item;
				NewGradeFlyweight = newGradeFlyweight;
				Choosable = choosable;
				Popup = popup;
				AbilityList = abilityList;
				PotentialData = potentialData;
				Info = info;
			}
		}

		#endregion



		#region CountLimit : 구매 제한

		public class CountLimit : NBase.ALogicObject {
			#region 열거형 - Type

			/// <summary>
			/// Numbering starts at 1, which makes ButtonSet_BtnShopBuy 2, so the default 0 of an
			/// unset UpdateType matches no named member.
			/// </summary>
			public enum Type {
				ContentsSet_CrystalLimit = 1,
				ButtonSet_BtnShopBuy,
			}

			#endregion



			#region 변수

			public Type UpdateType;

			#endregion



			#region 변수 - General

			public Popup Popup;

			public NGameObject.NControl.NItemPopup.NData.Info Info;

			#endregion



			#region 생성자

			public CountLimit( Type updateType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info ) {
				UpdateType = updateType;
				Popup = popup;
				Info = info;
			}

			#endregion
		}

		#endregion



		#region TimeLimit : 다음 가격 갱신 시간

		public class TimeLimit : NBase.ALogicObject {
			#region 열거형 - Type

			/// <summary>
			/// Same names and values as CountLimit.Type, but a distinct enum, so values move
			/// between the two only by cast.
			/// </summary>
			public enum Type {
				ContentsSet_CrystalLimit = 1,
				ButtonSet_BtnShopBuy,
			}

			#endregion



			#region 변수

			public Type UpdateType;

			#endregion



			#region 변수 - General

			public Popup Popup;

			public NGameObject.NControl.NItemPopup.NData.Info Info;

			#endregion



			#region 생성자

			public TimeLimit( Type updateType, Popup popup, NGameObject.NControl.NItemPopup.NData.Info info ) {
				UpdateType = updateType;
				Popup = popup;
				Info = info;
			}

			#endregion
		}

		#endregion

		#endregion
	}

	#endregion
}
