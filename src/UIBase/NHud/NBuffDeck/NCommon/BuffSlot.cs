/*
 * Slot view for a buff deck. It holds two buttons, one for when the action can be taken and one
 * for when it cannot, plus an icon, a cooldown-finish effect, an optional CoolTime and two sets of
 * tween settings. SetState shows exactly one of the two buttons.
 */
namespace UIBase.NHud.NBuffDeck.NCommon
{
	public class BuffSlot : UnityEngine.MonoBehaviour
	{
		public UIBase.NComponent.CUIButton Button;
		public UIBase.NComponent.CUIButton UnAvailableButton;
		public UIBase.NComponent.CUIDynamicTexture Icon;

		public UIBase.NComponent.CUISpriteAnim CoolTimeFinshEffect;

		/// <summary>クールタイム(スキルのみ設定)</summary>
		public NGameObject.NControl.NCommon.CoolTime CoolTime;

		#region -Animation時のパラメータ
		public AnimInfo EnableAnimInfo;
		public AnimInfo DisableAnimInfo;
		#endregion

		/// <summary>
		/// そのスロットのアクションが現在可能かどうか.
		/// </summary>
		/// <param name="available"></param>
		public void SetState(bool available)
		{
			if (available) {
				Button.gameObject.SetActive(true);
				UnAvailableButton.gameObject.SetActive(false);
			}
			else {
				Button.gameObject.SetActive(false);
				UnAvailableButton.gameObject.SetActive(true);
			}
		}

		#region -Sub Class
		/// <summary>
		/// Bundles start delay, length, easing method and target scale for one tween.
		/// </summary>
		public class AnimInfo
		{
			public AnimInfo(float delayTime, float duration, UITweener.Method method, UnityEngine.Vector3 goalScale)
			{
				DelayTime = delayTime;
				Duration = duration;
				Method = method;
				GoalScale = goalScale;
			}
			public float DelayTime { get; set; }
			public float Duration { get; set; }
			public UITweener.Method Method { get; set; }
			public UnityEngine.Vector3 GoalScale { get; set; }
		}
		#endregion
	}

}
