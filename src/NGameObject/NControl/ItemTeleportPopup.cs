/*
 * Shows one of several teleport message panels. Each panel is a serializable group of UI
 * references whose GameObj is its root. SetType first hides every panel and then activates only
 * the panel matching the EType value, so at most one is visible after each call. Four EType values
 * share the TImpossible layout, which has only a confirm button. SetBackButton pushes nothing.
 */
using System;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class ItemTeleportPopup : IControl
	{
		/// <summary>
		/// Base of every panel type; GameObj is the object SetType toggles.
		/// </summary>
		[Serializable]
		public class Popup
		{
			public GameObject GameObj;
		}

		[Serializable]
		public class TStoneConfirm : Popup
		{
			public CUIText TextDestination;
			public CUIText TextDescription;
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		[Serializable]
		public class TWorldMapCoolTime1 : Popup
		{
			public CUIText TextCoolTime;
			public CUIText TextDescription;
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		[Serializable]
		public class TWorldMapCoolTime2 : Popup
		{
			public CUIText TextCoolTime;
			public CUIButton BtnConfirm;
		}

		[Serializable]
		public class TWorldMapPeriodConfirm : Popup
		{
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		[Serializable]
		public class TWorldMapConfirm : Popup
		{
			public CUIText TextDestination;
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		[Serializable]
		public class TNoneItem : Popup
		{
			public CUIButton BtnConfirm;
		}

		[Serializable]
		public class TImpossible : Popup
		{
			public CUIButton BtnConfirm;
		}

		[Serializable]
		public class TWorldMapExist : Popup
		{
			public CUIText TextDestination;
			public CUIText TextDescription;
			public CUIText TextSubDescription;
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		[Serializable]
		public class TStoneExist : Popup
		{
			public CUIText TextDestination;
			public CUIButton BtnConfirm;
			public CUIButton BtnCancel;
		}

		/// <summary>
		/// Each value selects the field of the same name in SetType. Values count up from 0 in
		/// declaration order.
		/// </summary>
		public enum EType
		{
			WorldMapConfirm = 0,
			WorldMapCoolTime1,
			WorldMapCoolTime2,
			WorldMapPeriodConfirm,
			StoneConfirm,
			NoneItem,
			ImpossiblePlace,
			CurrentWorld,
			ImpossibleLevel,
			WorldMapExist,
			ImpossiblePlaceVipStone,
			StoneExist
		}

		/// <summary>
		/// All twelve fields and their GameObj must be assigned, because SetType dereferences each
		/// one unconditionally.
		/// </summary>
		public TWorldMapConfirm WorldMapConfirm;
		public TWorldMapCoolTime1 WorldMapCoolTime1;
		public TWorldMapCoolTime2 WorldMapCoolTime2;
		public TWorldMapPeriodConfirm WorldMapPeriodConfirm;
		public TStoneConfirm StoneConfirm;
		public TNoneItem NoneItem;
		/// <summary>
		/// ImpossiblePlace, CurrentWorld, ImpossibleLevel and ImpossiblePlaceVipStone share one
		/// layout but are separate panels.
		/// </summary>
		public TImpossible ImpossiblePlace;
		public TImpossible CurrentWorld;
		public TImpossible ImpossibleLevel;
		public TWorldMapExist WorldMapExist;
		public TImpossible ImpossiblePlaceVipStone;
		public TStoneExist StoneExist;

		public override void SetBackButton()
		{	

		}

		public void SetType(EType type)
		{
			// Hiding everything first ensures a panel shown by an earlier call does not stay
			// visible next to the new one.
			WorldMapConfirm.GameObj.SetActive(false);
			WorldMapCoolTime1.GameObj.SetActive(false);
			WorldMapCoolTime2.GameObj.SetActive(false);
			WorldMapPeriodConfirm.GameObj.SetActive(false);
			StoneConfirm.GameObj.SetActive(false);
			NoneItem.GameObj.SetActive(false);
			ImpossiblePlace.GameObj.SetActive(false);
			CurrentWorld.GameObj.SetActive(false);
			ImpossibleLevel.GameObj.SetActive(false);
			WorldMapExist.GameObj.SetActive(false);
			ImpossiblePlaceVipStone.GameObj.SetActive(false);
			StoneExist.GameObj.SetActive(false);

			// An EType value outside the declared ones, such as (EType)12, matches no branch and
			// leaves every panel hidden.
			if (type == EType.WorldMapConfirm)
				WorldMapConfirm.GameObj.SetActive(true);
			else if (type == EType.WorldMapCoolTime1)
				WorldMapCoolTime1.GameObj.SetActive(true);
			else if (type == EType.WorldMapCoolTime2)
				WorldMapCoolTime2.GameObj.SetActive(true);
			else if (type == EType.WorldMapPeriodConfirm)
				WorldMapPeriodConfirm.GameObj.SetActive(true);
			else if (type == EType.StoneConfirm)
				StoneConfirm.GameObj.SetActive(true);
			else if (type == EType.NoneItem)
				NoneItem.GameObj.SetActive(true);
			else if (type == EType.ImpossiblePlace)
				ImpossiblePlace.GameObj.SetActive(true);
			else if (type == EType.CurrentWorld)
				CurrentWorld.GameObj.SetActive(true);
			else if (type == EType.ImpossibleLevel)
				ImpossibleLevel.GameObj.SetActive(true);
			else if (type == EType.WorldMapExist)
				WorldMapExist.GameObj.SetActive(true);
			else if (type == EType.ImpossiblePlaceVipStone)
				ImpossiblePlaceVipStone.GameObj.SetActive(true);
			else if (type == EType.StoneExist)
				StoneExist.GameObj.SetActive(true);
		}
	}
}
