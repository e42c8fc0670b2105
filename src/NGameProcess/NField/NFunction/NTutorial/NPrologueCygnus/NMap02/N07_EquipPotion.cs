namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System;
	using System.Collections;
	using UnityEngine;

	/// <summary>
	///  N07
	///  아이템을 사용해보자
	///  포션 장착해보기
	/// </summary>
	public class N07_EquipPotion : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hpPotion;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight mpPotion;

		private bool triggerOpen;
		private bool triggerClose;
		private bool effectPending;			// 포션 이펙트가 동작 중일 때는 State 종료하지 않음

		public N07_EquipPotion()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus05", 2); // 포션 장착
			if (null == task) { return false; }

			world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (null == world) { return false; }

			hpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if (null == hpPotion) { return false; }

			mpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if (null == mpPotion) { return false; }

			return true;
		}

		// IsActive
		public override bool IsActive()
		{
			// 지름신의 숲 2 맵//
			if (false == Common.CheckWorld(world)) { return false; }

			// 퀵슬롯등록 시키고 퀵슬롯등록 팝업 닫혔는지
			if (false == Common.CheckQuestComplete(task)) { return false; }

			return true;
		}

		// IsComplete
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Cygnus)) { return true; }

			// 포션 사용/이펙트 연출 중일 때는 넘어가지 않음
			if (effectPending) { return false; }

			// 퀘스트 완료되어있으면 넘어감//
			if (Common.CheckQuestPass(task)) { return true; }

			// 다음 태스크 완료 시 넘어감//
			if (Common.CheckQuestComplete(task.NextTask))
			{
				return true;
			}
			return false;
		}

		// OnEntry
		public override void OnEntry()
		{
			// 전체 입력 금지, OnExit에서 다시 복구 //
			Common.LockInput();

			// 메인UI 숨김
			Common.HideMainUI();

			// 상태창, 점프메뉴, 가방버튼, 퀵슬롯메뉴 보여줌
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIPotion();

			// 상태창에 포션 슬롯 정보가 없을 시 서버에 포션 정보를 셋팅
			if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && null != Logic.Static.Entity.Channel)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, hpPotion.Index);
			}
			if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1) && null != Logic.Static.Entity.Channel)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, mpPotion.Index);
			}

			// 포션 이펙트 & 퀘스트 접수 완료
			effectPending = true;
			Common.StartCoroutine(PotionEffect());	
			// The quest completion request is sent at entry, while the effect is still playing.
			// IsComplete holds the step open until the effect finishes.
			Common.CQ_Self(task);
		}

		// OnExit
		public override void OnExit()
		{
			// 전체 입력 허용
			Common.UnlockInput();

			// 활성화되어있는 화살표, 팝업 종료
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
		}

		// OnUpdate
		public override void OnUpdate()
		{
			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
		}	

		// 포션 등록이펙트 Coroutine
		private IEnumerator PotionEffect()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			scene.TutorialUI.Control.HPPotionEffect.SetActive(true);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(true);
			yield return new WaitForSeconds(2.1f);
			scene.TutorialUI.Control.HPPotionEffect.SetActive(false);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(false);
			effectPending = false;
		}
	};
};
