/*
 * Plays the reward effect for combined-duty list items, one queued entry at a time, from Unity's
 * per-frame Update. Callers enqueue Data entries and call RewardEffectStart, and Update then runs
 * a small state machine. None takes the head entry, places and starts the effect sprite, plays the
 * clear sounds and blocks input. Update1 waits listChangeTime, posts the reward message and
 * dequeues the entry, and Update2 waits for the animation to end before releasing input. The popup
 * control from the field supplies the list, effect sprites and flags to every step.
 */
using System.Linq;

namespace NGameObject.NControl.NCombinedDuty
{
	public class Reward : UnityEngine.MonoBehaviour
	{
		/// <summary>
		/// Seconds counted in Update1 since the current entry's effect began; reset to 0 for each
		/// entry.
		/// </summary>
		private float accumTime;
		public CombinedDutyListItem dutyItem;
		/// <summary>
		/// Pending entries. The head stays queued while it is shown and is dequeued only in
		/// Update1, or at once if it failed, so Peek in state None always sees the current entry.
		/// </summary>
		public System.Collections.Generic.Queue<Data> queue = new System.Collections.Generic.Queue<Data>();

		private State state;
		/// <summary>
		/// Delay in seconds before the list changes; overwritten for each entry with 0.82 for a
		/// single reward or 0.42 when rewarding all.
		/// </summary>
		public float listChangeTime = 0.82f;
		/// <summary>
		/// Set by RewardEffectStart and cleared when state None finds the queue empty; entries
		/// enqueued after that wait for the next start call.
		/// </summary>
		private bool start;
		
		private UIBase.NComponent.CUIPackedSprite effectSprite;

		private NBase.NObject.NFlyweight.Asset clearSoundSoundAssetFlyweight;
		private NBase.NObject.NFlyweight.Asset clearBaseSoundSoundAssetFlyweight;

		public class Data
		{
			public bool success;
			public CombinedDutyListItem dutyListItem;
		}

		private enum State
		{
			None,
			Begin,
			Update1,
			Update2,
		}

		public void RewardEffectStart()
		{
			this.start = true;
		}

		/// <summary>
		/// The states are checked in order within one call, so a transition falls through. None
		/// moving to Update1 also runs Update1 in the same frame, adding that frame's deltaTime,
		/// and Update1 finishing runs the Update2 check at once.
		/// </summary>
		public void Update()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			var control = field.CombinedDutyPopup.Control;

			if (this.start == false)
			{
				return;
			}

			if (this.state == State.None)
			{
				if (this.queue.Count == 0)
				{
					this.start = false;
					return;
				}

				var data = this.queue.Peek();
				// Failed entries play no effect and are dequeued one per frame; they only scroll
				// the list, and only when rewarding all.
				if (data.success == false)
				{
					if (control.isRewardAll == true)
					{
						// Each step adds Interval before moving, so the offsets grow: with
						// Interval 20 the four moves are 130, 150, 170 and 190, each made only
						// while the popup is active in the hierarchy.
						var distance = 110f;
						if (control.gameObject.activeInHierarchy == true)
						{
							distance += control.UIList.Interval;
							control.UIList.ScrollView.MoveRelative(new UnityEngine.Vector2(0, distance));
						}

						if (control.gameObject.activeInHierarchy == true)
						{
							distance += control.UIList.Interval;
							control.UIList.ScrollView.MoveRelative(new UnityEngine.Vector2(0, distance));
						}

						if (control.gameObject.activeInHierarchy == true)
						{
							distance += control.UIList.Interval;
							control.UIList.ScrollView.MoveRelative(new UnityEngine.Vector2(0, distance));
						}

						if (control.gameObject.activeInHierarchy == true)
						{
							distance += control.UIList.Interval;
							control.UIList.ScrollView.MoveRelative(new UnityEngine.Vector2(0, distance));
						}
					}

					this.queue.Dequeue();
					return;
				}

				this.dutyItem = data.dutyListItem;

				// Rewarding all uses a separate effect sprite and the shorter delay; both branches
				// restart the sprite animation from frame 0.
				if (control.isRewardAll == false)
				{
					this.effectSprite = control.DutyEffect;
					this.listChangeTime = 0.82f;

					this.effectSprite.gameObject.SetActive(true);
					effectSprite.Sprite.CurAnimIndex = 0;
					effectSprite.Sprite.Animating = true;
				}
				else
				{
					this.effectSprite = control.DutyEffectRewardAll;
					this.listChangeTime = 0.42f;

					this.effectSprite.gameObject.SetActive(true);
					effectSprite.Sprite.CurAnimIndex = 0;
					effectSprite.Sprite.Animating = true;
				}

				// Parenting to the duty item and zeroing localPosition puts the effect on the
				// item. Restoring the original parent keeps that world position, because setting
				// Transform.parent preserves it, so the effect sits at the item's spot in its own
				// parent's space.
				var originalParent = this.effectSprite.transform.parent;
				this.effectSprite.transform.parent = this.dutyItem.transform;
				this.effectSprite.gameObject.transform.localPosition = UnityEngine.Vector3.zero;
				this.effectSprite.transform.parent = originalParent;

				// Sets x to 75 and raises y by half the item's default height plus 15; for a
				// DefaultSize.y of 100, y rises by 65.
				var localPosition = this.effectSprite.transform.localPosition;
				localPosition.x = 75;
				localPosition.y += (this.dutyItem.DefaultSize.y/2f) + 15;
				this.effectSprite.transform.localPosition = localPosition;

				UnityEngine.GameObject obj = null;
				obj = control.UIList.gameObject;
				Swift.Infra.Trace.Assert(obj != null);

				// The effect is clipped to the list's enclosing UIPanel, which passes its world
				// corners 1, 2 and 0 in that order.
				var panel = NGUITools.FindInParents<UIPanel>(obj);
				var wcs = panel.worldCorners;

				var wc1 = wcs[1];
				var wc2 = wcs[2];
				var wc3 = wcs[0];

				var unit = this.effectSprite.Sprite;
				// Components are added only when absent, so repeated rewards reuse one Clipper and
				// one observer on the sprite.
				var clipper = unit.gameObject.GetComponent<Clipper>();
				if (clipper == null)
				{
					clipper = unit.gameObject.AddComponent<Clipper>();
				}
				clipper.Initialize(unit, wc1, wc2, wc3);

				var renderQueueOrder = this.effectSprite.Sprite.gameObject.GetComponent<UIBase.NUtility.RenderQueueObserver>();
				if (renderQueueOrder == null)
				{
					renderQueueOrder = this.effectSprite.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
				}
				// Ties the effect's render queue to the item's title widget with offset 1.
				renderQueueOrder.target = this.dutyItem.sortTitle.GetComponent<UIWidget>();
				renderQueueOrder.offset = 1;

				// Input stays blocked until Update2 sees the animation end.
				control.InputBlockForward.SetActive(true);

				this.accumTime = 0;

				// The asset handle is cached after the first successful Insert. If Insert returns
				// null, the sound is skipped and loading is tried again on the next entry.
				if (this.clearSoundSoundAssetFlyweight == null)
				{
					this.clearSoundSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/UI/Elite_Clear", true);
				}

				if (this.clearSoundSoundAssetFlyweight != null)
				{
					NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(this.clearSoundSoundAssetFlyweight, @"Sound/UI/Elite_Clear", 1000);
				}

				if (this.clearBaseSoundSoundAssetFlyweight == null)
				{
					this.clearBaseSoundSoundAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(@"Sound/UI/Elite_ClearBase", true);
				}

				if (this.clearBaseSoundSoundAssetFlyweight != null)
				{
					NBase.NObject.Static.Instance.SceneSound.PlayConcurrent(this.clearBaseSoundSoundAssetFlyweight, @"Sound/UI/Elite_ClearBase", 1000);
				}

				this.state = State.Update1;
			}

			if (this.state == State.Update1)
			{
				// accumTime is added after the comparison, so this branch ends on the first frame
				// whose accumulated time has reached listChangeTime.
				if (this.accumTime < this.listChangeTime)
				{
					this.accumTime += UnityEngine.Time.deltaTime;
					return;
				}

				this.accumTime = 0;

				dutyItem.frameCover.gameObject.SetActive(true);

				this.accumTime = 0;
				control.receivingReward = false;
				NGameProcess.NField.NFunction.CombinedDuty.ChangeToLast(this.dutyItem);
				if (this.dutyItem.RewardFlyweight != null)
				{
					var messageFly = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(this.dutyItem.RewardFlyweight.Message.Value);
					var languageFly = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(this.dutyItem.RewardFlyweight.Message.Value);

					// The value shown is the first nonzero of experience, money and cash, then the
					// first item element's count, or else 0; with Experience 0 and Money 500 it is
					// 500.
					int rewardValue = 0;
					if (this.dutyItem.RewardFlyweight.Reward.Experience.Value != 0)
					{
						rewardValue = this.dutyItem.RewardFlyweight.Reward.Experience.Value;
					}
					else if (this.dutyItem.RewardFlyweight.Reward.Money.Value != 0)
					{
						rewardValue = this.dutyItem.RewardFlyweight.Reward.Money.Value;
					}
					else if (this.dutyItem.RewardFlyweight.Reward.Cash.Value != 0)
					{
						rewardValue = this.dutyItem.RewardFlyweight.Reward.Cash.Value;
					}
					else if (this.dutyItem.RewardFlyweight.Reward.ItemElements.Count != 0)
					{
						var item = this.dutyItem.RewardFlyweight.Reward.ItemElements.First();
						rewardValue = item.Count.Value;
					}

					// Both tables are searched with the same code, and nothing is posted unless
					// both hold it; the language text serves as the format string, with the value
					// as {0}.
					if (languageFly != null && messageFly != null)
					{
						var formatMessage = string.Format(languageFly.Msg.Value, rewardValue);
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(formatMessage, messageFly.MessageType.Flyweight);
					}
				}
				
				// Online duties post an extra fixed system message after the reward message.
				if (control.Type == CombinedDutyPopup.DutyType.OnlineDuty)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventDuty_RewardFail_MissionComplete_O_Association_O");
				}

				dutyItem = null;
				this.queue.Dequeue();

				// The list is refreshed only after the last queued entry, so a batch triggers a
				// single UpdateList.
				if (this.queue.Count == 0)
				{
					NGameProcess.NField.NFunction.CombinedDuty.UpdateList();
				}

				this.state = State.Update2;
			}

			if (this.state == State.Update2)
			{
				// Waits for the animation started in state None to finish before hiding the sprite
				// and releasing input; state None then takes the next entry.
				if (effectSprite.Sprite.IsAnimating() == true)
				{
					return;
				}

				this.effectSprite.gameObject.SetActive(false);
				control.InputBlockForward.SetActive(false);

				this.state = State.None;
			}
		}
	}
}
