/*
 * Runs the curtain animation of the equipment-transforming screen and holds its buttons, icons,
 * NPC faces and label effects. Setting state to Ready starts a LateUpdate state machine. The
 * machine lowers the curtain, keeps it closed while the result is applied and the flame effect
 * starts, raises it, then plays the label effect matching the result item's label.
 * InputblockForward is switched on at Ready and only switched off by FinishFlame, the flame
 * effect's finish callback.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using Logic;
using Logic.NTable;
using NGameProcess;
using Logic.NTable.NFlyweight;
using Logic.NFeature;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl.NMasterPiece;
using NGameObject.NObject.NStatic;
using NGameObject.NObject;
using NGameObject.NObject.NField;

namespace NGameObject.NControl {
	public class MasterPiece : IControl {

		public UIBase.NComponent.CUIButton CloseButton;
		public UIBase.NComponent.CUIButton SelectBaseButton;
		public UIBase.NComponent.CUIButton ChangeBaseButton;  //베이스 바꾸기 버튼
		public UIBase.NComponent.CUIButton SelectCostButton;  //비용아이템 선택버튼
		public UIBase.NComponent.CUIButton ChangeCostButton;  //변경용 아이템 선택버튼
		public UIBase.NComponent.CUIButton CancelButton;		 //취소버튼
		public UIBase.NComponent.CUIButton UseButton;         //사용버튼
		public UIBase.NComponent.CUIButton MoreUseButton;     //추가 사용(비용만) 버튼

		public UIBase.NComponent.CUIText Talk; 
		public UIBase.NComponent.CUIText ItemName;
		public UIBase.NComponent.CUIText ItemDesc; 
		public UIBase.NComponent.CUISprite BaseIcon; 
		public UIBase.NComponent.CUISprite CostIcon;  //비용아이템 아이콘
		public UIBase.NComponent.CUISprite ResultIcon; //결과아이템 슬롯에 나타나는 최종 결과 아이템
		public UIBase.NComponent.CUISprite PartsIcon;  //배경 아이콘
		public UIBase.NComponent.CUISprite LabelIcon;  //라벨 아이콘

		public GameObject BaseEmpty;  //베이스템 비었을때 나오는 빈판
		public GameObject CostEmpty;  //비용 비었을때 나오는 빈판
		public GameObject Base;       //베이스 템의 기본 틀
		public GameObject Cost;			//비용템의 기본틀
		public GameObject Npc;				//Npc
		public CUISpriteAnim NpcRed;    //npc의 빨강 라벨 표정
		public CUISpriteAnim NpcBlack;   //npc의 까망 라벨 표정
		public CUISpriteAnim NpcMaster;	//npc의 마스터 라벨 표정
		public GameObject TalkStart;	//Npc의 대사(재료 넣기전)
		public GameObject TalkShowResult;  //NPC의 대사 (결과 보여주며)
		public UIBase.NComponent.CUISlider Curtain;

		public GameObject Title;

		public GameObject TitlePremium;//타이틀

		public FlameEffect FlameEffect;					//불로 장비가 변경 될때 나오는 작은 이펙트
		public CUISpriteAnimNew LabelEffectRed;	//불이 끝난 후 나오는 라벨 바뀌는 이펙트
		public CUISpriteAnimNew LabelEffectBlack;
		public CUISpriteAnimNew LabelEffectMaster;

		public GameObject InputblockForward;
		/// <summary>
		/// Durations in seconds of the curtain's down, closed and up phases, each compared against
		/// accumTime.
		/// </summary>
		public float CurtainDown = 0.2f;
		public float CurtainStay = 0.8f;
		public float CurtainUp = 0.1f;

		private float stayTime = 0.3f;

		[HideInInspector]
		public CurtainState state;
		
		/// <summary>
		/// Seconds spent in the current phase; reset to 0 on each phase change.
		/// </summary>
		private float accumTime;

		public enum CurtainState {
			None,
			Ready,
			Down,
			Stay,
			Up,
			Complete,
		}

		//부모의 override 함수 입니다. 뒤로가기 버튼 처리를 해줍니다.
		public override void SetBackButton() {  
			StackBackButton.Push(CloseButton);
		}

		public void LateUpdate() {
			// None means idle, so nothing runs and accumTime does not grow.
			if(state == CurtainState.None)
				return;

			switch(state) {
				// Ready shows the curtain and blocks input; accumTime still gains this frame's
				// deltaTime at the bottom.
				case CurtainState.Ready: 
					Curtain.Enable();
					accumTime = 0;

					InputblockForward.SetActive(true);

					state = CurtainState.Down;
					break;
				case CurtainState.Down:
					// Phase changes return early and skip the deltaTime add at the bottom, so the
					// next phase starts from exactly 0.
					if(accumTime > CurtainDown) {
						accumTime = 0;
						Curtain.SetValue(1);
						state = CurtainState.Stay;
						return;
					} else {
						// Rises linearly; with CurtainDown 0.2 and accumTime 0.1 the value is
						// Lerp(0, 1, 0.5) = 0.5.
						float value = Mathf.Lerp(0, 1, accumTime / CurtainDown);
						Curtain.SetValue(value);
					}
					break;
				case CurtainState.Stay:
					if(accumTime > CurtainStay) {
						accumTime = 0;
						state = CurtainState.Up;

						// The result is applied while the curtain is fully closed, using the item
						// and flyweight already held by the field's MasterPiece.
						Logic.NFeature.Item item = NObject.Static.Instance.Field.MasterPiece.ResultItem;
						Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemBinary = NObject.Static.Instance.Field.MasterPiece.ItemFlyweight;

						NGameProcess.NField.NFunction.MasterPiece.OnResult(item, itemBinary);
						
						//불꽃 이펙트
						FlameEffect.gameObject.SetActive(true);

						FlameEffect.Initialize();

						// FinishFlame releases the input block when the flame ends.
						FlameEffect.callbackFinish = FinishFlame;
						return;
					} else {
						Curtain.SetValue(1);
					}
					break;
				case CurtainState.Up:
					if(accumTime > CurtainUp) {
						accumTime = 0;
						state = CurtainState.Complete;

						Field field = NObject.Static.Instance.Field;
						Logic.NFeature.Item item = field.MasterPiece.ResultItem;

						// With no Equip on the result, no label effect plays, but state is already
						// Complete, so the curtain is still disabled on the next frame.
						if(item.Equip == null)
							return;

						// Only Red, Black and Master labels start an effect, and each one sends
						// its finish to the same FinishedLabelEffect handler.
						if(item.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Red) {
							field.MasterPiece.Control.LabelEffectRed.Enable();
							field.MasterPiece.Control.LabelEffectRed.Initialize();

							field.MasterPiece.Control.LabelEffectRed.finishCallback = NGameProcess.NField.NFunction.MasterPiece.FinishedLabelEffect;
						} else if(item.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Black) { 

							field.MasterPiece.Control.LabelEffectBlack.Enable();
							field.MasterPiece.Control.LabelEffectBlack.Initialize();

							field.MasterPiece.Control.LabelEffectBlack.finishCallback = NGameProcess.NField.NFunction.MasterPiece.FinishedLabelEffect;
						} else if(item.Equip.LabelFlyweight.eType == Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight.EType.Master) {
							field.MasterPiece.Control.LabelEffectMaster.Enable();
							field.MasterPiece.Control.LabelEffectMaster.Initialize();

							field.MasterPiece.Control.LabelEffectMaster.finishCallback = NGameProcess.NField.NFunction.MasterPiece.FinishedLabelEffect;

						} 
						return;
					} else {
						// Falls from 1 to 0 over CurtainUp seconds; with CurtainUp 0.1 and
						// accumTime 0.05 the value is 0.5.
						float value = Mathf.Lerp(1, 0, accumTime / CurtainUp);
						Curtain.SetValue(value);
					}
					break;
				case CurtainState.Complete:
					// Returns to None and hides the curtain, which ends the sequence.
					state = CurtainState.None;
					Curtain.Disable();
					break;
			}

			accumTime += Time.deltaTime;
		}

		public void FinishFlame() {
			InputblockForward.SetActive(false);
		}
	}
}
