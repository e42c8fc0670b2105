/*
 * Runs the disassembly panel's white-flash state machine, one step per frame. Start blocks input
 * and shows the effect. FadeOut brightens it over 0.5 s, then resets the list, counts and button
 * at full white. Stay holds for 0.5 s, and FadeIn fades the effect out over 0.5 s. Complete hides
 * the effect, unblocks input, opens the result popup and returns to Ready. accumTime is reset at
 * each transition.
 */
using UnityEngine;

using NGameObject.NObject.NField.NControl;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class Disassemble
	{
		public static void Update()
		{
			var field = NGameObject.NObject.Static.Instance.Field;

			var panel = field.DisassembleNew;
			if(panel == null || null == panel.Control) return;

			if(DisassembleNew.State.Ready == panel.state) return;

			if(DisassembleNew.State.Start == panel.state)
			{
				// 인풋 차단 활성화.
				panel.Control.InputblockForward.SetActive(true);
				
				// 화이트 이펙트 활성화.
				panel.Control.EffectWhite.gameObject.SetActive(true);
				panel.Control.EffectWhite.SetAlpha(0.0f);
				
				panel.accumTime = 0.0f;
				panel.state = DisassembleNew.State.FadeOut;
			}
			else if(DisassembleNew.State.FadeOut == panel.state)
			{
				// 화이트 이펙트 페이드 인.
				float alpha = Mathf.Lerp(0.0f, 1.0f, panel.accumTime / 0.5f);
				panel.Control.EffectWhite.SetAlpha(alpha);
				
				panel.accumTime += Time.deltaTime;
				
				if(panel.accumTime > 0.5f)
				{
					panel.accumTime = 0.0f;
					
					// 분해 물품 리스트 리셋, 분해갯수, 메소갯수, 푸른 물품리스트 리셋.		
					panel.Control.EffectWhite.SetAlpha(1.0f);
					panel.Control.List.RemoveAll();
					panel.Control.ItemCount.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + "0", false);
					panel.Control.Metho.SetText("0", false);
					panel.Control.TotalMetho = 0;
					panel.Control.EmptyMessage.SetActive(true);
					panel.SelectedTree.Clear();
					
					// 분해하기 버튼 리셋.
					field.DisassembleNew.Control.DisassembleButton.Basic.SetActive(true);
					field.DisassembleNew.Control.DisassembleButton.Active.SetActive(false);
					
					panel.state = DisassembleNew.State.Stay;
				}
			}
			else if(DisassembleNew.State.Stay == panel.state)
			{
				panel.Control.EffectWhite.SetAlpha(1.0f);
				
				panel.accumTime += Time.deltaTime;
				if(panel.accumTime > 0.5f)
				{
					panel.accumTime = 0.0f;
					panel.state = DisassembleNew.State.FadeIn;
				}
			}
			else if(DisassembleNew.State.FadeIn == panel.state)
			{
				// 화이트 이펙트 페이드 아웃.
				float alpha = Mathf.Lerp(1.0f, 0.0f, panel.accumTime / 0.5f);
				panel.Control.EffectWhite.SetAlpha(alpha);
				
				panel.accumTime += Time.deltaTime;
				
				if(panel.accumTime > 0.5f)
				{
					panel.accumTime = 0.0f;
					panel.state = DisassembleNew.State.Complete;
				}
			}
			else if(DisassembleNew.State.Complete == panel.state)
			{
				// 화이트 이펙트 비활성화.
				panel.Control.EffectWhite.SetAlpha(0.0f);
				panel.Control.EffectWhite.gameObject.SetActive(false);
				
				// 인풋 차단 비활성화.
				panel.Control.InputblockForward.SetActive(false);
				
				// 결과 팝업 보이기. (분해시 획득 포인트 추가 팝업)
				NFunction.Disassemble.OpenResultPopup(panel.ResultTree, panel.GoldleafCount);
				
				// Back in Ready, later frames return early until the state is set to Start again.
				panel.state = DisassembleNew.State.Ready;
			}
		}
	};
}
