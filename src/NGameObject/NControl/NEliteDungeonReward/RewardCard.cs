/*
 * Drives one reward card through a series of timed phases: entering, flipping face up or face
 * down, waiting, a select animation with an upward move, and reward effects. Each public phase
 * method sets the state, a tick deadline and a per-tick rate. LateUpdate calls every per-frame
 * step, and each step returns unless its own state is current; otherwise it advances the motion
 * and sets the matching Complete state once the deadline passes. The enter, one-more-enter and
 * select animations end through sprite-animation finish callbacks instead. Outside code reads
 * EState to see when a phase is done, and every phase reuses the same timing fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NRandom = UnityEngine.Random;
using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEliteDungeonReward
{
	public class RewardCard : MonoBehaviour
	{
		/// <summary>
		/// Most phases are pairs: an active state that a per-frame step or an animation callback
		/// works on, and a Complete state that no step acts on. The card therefore stays still
		/// until a caller starts another phase.
		/// </summary>
		public enum State
		{
			None = 0,

			Enter,
			EnterComplete,

			FrontMoveRound,
			FrontMoveRoundComplete,

			FrontWaitting,
			FrontWaittingComplete,

			SelectEffect,
			SelectMoving,
			SelectMoveComplete,

			BackMoveRound,
			BackMoveRoundComplete,

			RewardFrontMoveRound,
			RewardFrontMoveRoundComplete,

			RewardFrontWaitting,
			RewardFrontWaittingComplete,

			OneMoreCardEnter,
			OneMoreCardEnterComplete,
		}

		public UBNC.CUIPackedSprite CardAnim;
		public UIWidget AnimTargetRenderQ;

		public GameObject FrontCardObject;
		public UBNC.CUIItemIcon SpriteItemIcon;
		public UBNC.CUIItemIcon SpriteItemGrade;
		public UBNC.CUIText TextItemName;
		public UBNC.CUIPackedSprite CardSelectEffect;
		public UBNC.CUIPackedSprite CardAura;
		public UBNC.CUIPackedSprite CardParticle;

		public GameObject BackCardObject;
		public UBNC.CUIButton BtnCard;
		public List<UBNC.CUIText> ListSelecter;

		public State EState
		{
			get
			{
				return this.state;
			}
		}

		State state = State.None;

		/// <summary>
		/// Deadline of the current timed phase, in Ticker ticks; each timed step finishes its phase
		/// once the current tick reaches this value.
		/// </summary>
		ulong StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
		/// <summary>
		/// Per-tick step of the active motion: degrees per tick for the flips (180 / duration) and
		/// local-y units per tick for the select move (distance / duration).
		/// </summary>
		float rate = 0.0f;
		float moveYDistance = 0.0f;
		/// <summary>
		/// Flip progress in degrees, clamped at 90 while the outgoing face turns and at 180 after
		/// the faces swap.
		/// </summary>
		float curRotate = 0.0f;

		/// <summary>
		/// Tick of the last frame a timed step ran. The gap from this value is what moves the card,
		/// so speed does not depend on frame rate.
		/// </summary>
		ulong StateUpdateTick = 0ul;

		/// <summary>
		/// Resets timing, loads the front face's icon, grade and name while both faces stay hidden,
		/// clears all selecter labels, then plays the enter animation. Enter is set before the
		/// animation starts, so the finish callback's EnterComplete is the value left behind.
		/// </summary>
		public void Open(string itemIconName, string TextItemName, string itemGradename)
		{
			this.rate = 0.0f;
			this.moveYDistance = 0.0f;

			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateUpdateTick = 0ul;

			this.FrontCardObject.SetActive(false);
			SpriteItemIcon.SetSpriteCustomSize(itemIconName, 2.0f);
			this.SpriteItemGrade.gameObject.SetActive(false);
			// A null or empty grade name leaves the grade sprite hidden.
			if (!string.IsNullOrEmpty(itemGradename))
			{
				this.SpriteItemGrade.gameObject.SetActive(true);
				this.SpriteItemGrade.SetSprite(itemGradename);
			}
			this.TextItemName.SetText(TextItemName);

			this.BackCardObject.SetActive(false);

			foreach (var iter in this.ListSelecter)
			{
				iter.gameObject.SetActive(false);
				iter.SetText(string.Empty);
			}		

			this.state = State.Enter;
			this.CardAnim.PlayAnim("EliteDungeonReward_Card_Add", this.Callback_FinishEnterAnim);
			this.CardAnim.gameObject.SetActive(true);

			UIBase.NUtility.RenderQueueObserver ob = this.CardAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			ob.Observe(this.AnimTargetRenderQ, 1);
		}

		/// <summary>
		/// Same as Open, but it leaves the front face's icon, grade and name untouched and ends in
		/// OneMoreCardEnterComplete instead of EnterComplete.
		/// </summary>
		public void OneMoreOpen()
		{
			this.rate = 0.0f;
			this.moveYDistance = 0.0f;

			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateUpdateTick = 0ul;

			this.FrontCardObject.SetActive(false);
			this.BackCardObject.SetActive(false);

			foreach (var iter in this.ListSelecter)
			{
				iter.gameObject.SetActive(false);
				iter.SetText(string.Empty);
			}

			this.CardAnim.gameObject.SetActive(true);
			this.CardAnim.PlayAnim("EliteDungeonReward_Card_Add", new UIBase.NComponent.CUIPackedSprite.CallbackState(Callback_OneMoreEnterComplete));
			UIBase.NUtility.RenderQueueObserver ob = this.CardAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			ob.Observe(this.AnimTargetRenderQ, 1);

			this.state = State.OneMoreCardEnter;
		}

		public void OnBoxCollider()
		{
			this.BtnCard.GetComponent<Collider>().enabled = true;
		}

		public void OffBoxCollider()
		{
			this.BtnCard.GetComponent<Collider>().enabled = false;
		}

		/// <summary>
		/// Ignores every animation state except Finish. On Finish it swaps the animation sprite for
		/// the face-down card and completes the enter phase.
		/// </summary>
		void Callback_FinishEnterAnim(UBNC.CUIPackedSprite.EAnimState state)
		{
			if (state == UBNC.CUIPackedSprite.EAnimState.Finish)
			{
				this.BackCardObject.SetActive(true);
				this.CardAnim.gameObject.SetActive(false);

				this.state = State.EnterComplete;
			}
		}

		void Callback_OneMoreEnterComplete(UBNC.CUIPackedSprite.EAnimState state)
		{
			if (state == UBNC.CUIPackedSprite.EAnimState.Finish)
			{
				this.BackCardObject.SetActive(true);
				this.CardAnim.gameObject.SetActive(false);

				this.state = State.OneMoreCardEnterComplete;
			}
		}

		/// <summary>
		/// Resets both faces to identity rotation so the incremental Rotate calls start from flat,
		/// then spreads 180° over the duration; 500 ticks gives 0.36° per tick. A duration of 0
		/// gives an infinite rate, but the deadline then equals the current tick, so the next
		/// LateUpdate completes the flip without using the rate.
		/// </summary>
		public void FrontTurnCard(ulong durationTick)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;

			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			this.curRotate = 0.0f;
			this.rate = 180.0f / (float)durationTick;

			this.state = State.FrontMoveRound;
		}

		void FrontMoveRound()
		{
			if (this.state != State.FrontMoveRound)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			// At the deadline the final pose is forced: front face shown, back face hidden, both
			// at identity rotation, however far the incremental turning got.
			if (time >= this.StateEndTick)
			{
				this.FrontCardObject.SetActive(true);
				this.FrontCardObject.transform.localRotation = Quaternion.identity;

				this.BackCardObject.SetActive(false);
				this.BackCardObject.transform.localRotation = Quaternion.identity;

				this.state = State.FrontMoveRoundComplete;

				return;
			}

			ulong tickGap = time - this.StateUpdateTick;
			this.StateUpdateTick = time;

			this.frontMoveRount(tickGap);
		}

		/// <summary>
		/// Turns the card by rate × gap degrees; at 0.36° per tick, a 20-tick frame adds 7.2°.
		/// Below 90° the back face spins. When 90° is reached with the back face still active, the
		/// front face is pre-turned by -90° so it starts edge-on and the faces swap. Later frames
		/// turn the front face. RewardFrontMoveRound shares this method.
		/// </summary>
		void frontMoveRount(ulong gabTick)
		{
			float tickGap = this.rate * gabTick;

			this.curRotate += tickGap;

			{
				if (90.0f <= this.curRotate)
				{
					this.curRotate = 90.0f;
				}

				if (90.0f > this.curRotate)
				{
					this.BackCardObject.transform.Rotate(new Vector3(0.0f, tickGap, 0.0f));
				}
				else
				{
					if (this.BackCardObject.activeInHierarchy)
					{
						this.FrontCardObject.transform.Rotate(new Vector3(0.0f, -this.curRotate, 0.0f));

						this.BackCardObject.SetActive(false);
						this.FrontCardObject.SetActive(true);
					}

					this.curRotate += tickGap;

					if (180.0f <= this.curRotate)
					{
						this.curRotate = 180.0f;
					}

					if (180.0f > this.curRotate)
					{
						this.FrontCardObject.transform.Rotate(new Vector3(0.0f, tickGap, 0.0f));
					}
				}
			}
		}

		/// <summary>
		/// A pure timed wait with no motion: once the deadline passes, the step sets
		/// FrontWaittingComplete. Rotations are reset so the card sits flat.
		/// </summary>
		public void FrontWaitting(ulong durationTick)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;

			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			this.state = State.FrontWaitting;
		}

		void FrontWaitting()
		{
			if (this.state != State.FrontWaitting)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (time >= this.StateEndTick)
			{
				this.state = State.FrontWaittingComplete;
				return;
			}
		}

		/// <summary>
		/// Mirror of FrontTurnCard. The front face turns with negative Y rotation up to 90°, then
		/// the back face takes over in the same direction.
		/// </summary>
		public void BackTurnCard(ulong durationTick)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;

			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			this.curRotate = 0.0f;
			this.rate = 180.0f / (float)durationTick;

			this.state = State.BackMoveRound;
		}

		void BackMoveRound()
		{
			if (this.state != State.BackMoveRound)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (time >= this.StateEndTick)
			{
				this.BackCardObject.SetActive(true);
				this.BackCardObject.transform.localRotation = Quaternion.identity;

				this.FrontCardObject.SetActive(false);
				this.FrontCardObject.transform.localRotation = Quaternion.identity;

				this.state = State.BackMoveRoundComplete;
				return;
			}
			else
			{
				ulong tickGap = time - this.StateUpdateTick;
				this.StateUpdateTick = time;

				float temp = this.rate * tickGap;

				this.curRotate += temp;

				if (90.0f <= this.curRotate)
				{
					this.curRotate = 90.0f;
				}

				if (90.0f > this.curRotate)
				{
					this.FrontCardObject.transform.Rotate(new Vector3(0.0f, -temp, 0.0f));
				}
				else
				{
					// The activeInHierarchy check makes the swap run once. The back face is
					// pre-turned by -90° so it appears edge-on and keeps turning the same way.
					if (this.FrontCardObject.activeInHierarchy)
					{
						this.BackCardObject.transform.Rotate(new Vector3(0.0f, -this.curRotate, 0.0f));

						this.BackCardObject.SetActive(true);
						this.FrontCardObject.SetActive(false);
					}

					this.curRotate += temp;

					if (180.0f <= this.curRotate)
					{
						this.curRotate = 180.0f;
					}

					if (180.0f > this.curRotate)
					{
						this.BackCardObject.transform.Rotate(new Vector3(0.0f, -temp, 0.0f));
					}
				  }
			}
		}

		/// <summary>
		/// The deadline and StateUpdateTick are taken now, but movement only starts after the
		/// select animation finishes. The animation's time therefore counts against the move: the
		/// first moving frame's gap includes it, and if the animation outlasts the duration the
		/// card snaps straight to the target.
		/// </summary>
		public void SelectEffect(ulong durationTick, float moveYDistance)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;
			this.state = State.SelectEffect;

			this.moveYDistance = moveYDistance;
			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			// For example, 100 units over 500 ticks gives 0.2 units per tick.
			this.rate = moveYDistance / (float)durationTick;

			this.CardAnim.gameObject.transform.localPosition = Vector3.zero;
			this.CardAnim.PlayAnim("EliteDungeonReward_Card_Select", new UIBase.NComponent.CUIPackedSprite.CallbackState(Callback_FinishSelectAnim));
			this.CardAnim.gameObject.SetActive(true);

			UIBase.NUtility.RenderQueueObserver ob = this.CardAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			ob.Observe(this.AnimTargetRenderQ, 1);
		}

		/// <summary>
		/// Runs from the select animation's finish callback. It shows the back face and hands the
		/// motion to SelectCardUpMove through SelectMoving.
		/// </summary>
		void SelectMove()
		{
			this.BackCardObject.SetActive(true);

			this.state = State.SelectMoving;
		}

		/// <summary>
		/// Raises the whole card's local y by rate × gap each frame, capped at moveYDistance, and
		/// at the deadline sets y to exactly moveYDistance. The target is an absolute y, so a card
		/// starting above it is pulled down to it on the first frame.
		/// </summary>
		void SelectCardUpMove()
		{
			if (this.state != State.SelectMoving)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (time >= this.StateEndTick)
			{
				Vector3 temp = this.gameObject.transform.localPosition;
				temp.y = this.moveYDistance;
				this.gameObject.transform.localPosition = temp;

				this.state = State.SelectMoveComplete;

				return;
			}
			else
			{
				ulong tickGap = time - this.StateUpdateTick;
				this.StateUpdateTick = time;

				float gab = this.rate * tickGap;

				Vector3 temp = this.gameObject.transform.localPosition;
				temp.y += gab;
				if (temp.y >= this.moveYDistance)
					temp.y = this.moveYDistance;

				this.gameObject.transform.localPosition = temp;
			}
		}

		void Callback_FinishSelectAnim(UBNC.CUIPackedSprite.EAnimState state)
		{
			if (state == UBNC.CUIPackedSprite.EAnimState.Finish)
			{
				this.CardAnim.gameObject.SetActive(false);

				this.SelectMove();
			}
		}

		/// <summary>
		/// Puts the card face down and flat without changing state.
		/// </summary>
		public void SelectWaitStart()
		{
			FrontCardObject.transform.localRotation = Quaternion.identity;
			BackCardObject.transform.localRotation = Quaternion.identity;

			this.BackCardObject.SetActive(true);
			this.FrontCardObject.SetActive(false);
		}

		/// <summary>
		/// Writes a name into the first free selecter label. Labels fill in order and are only
		/// cleared together in Open and OneMoreOpen, so the active ones form a prefix. A name
		/// already shown returns early, and when every label is in use the name is dropped.
		/// </summary>
		public void Selected(string charName)
		{
			foreach (var iter in this.ListSelecter)
			{
				if (charName == iter.Label.text)
				{
					return;
				}

				if (!iter.gameObject.activeInHierarchy)
				{
					iter.gameObject.SetActive(true);
					iter.SetText(charName);
					return;
				}
			}
		}

		/// <summary>
		/// Same face-up flip as FrontTurnCard, under separate states so the reward reveal is told
		/// apart from the earlier flip.
		/// </summary>
		public void RewardFrontTurnCard(ulong durationTick)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;

			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			this.curRotate = 0.0f;
			this.rate = 180.0f / (float)durationTick;

			this.state = State.RewardFrontMoveRound;
		}

		void RewardFrontMoveRound()
		{
			if (this.state != State.RewardFrontMoveRound)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (time >= this.StateEndTick)
			{
				this.FrontCardObject.SetActive(true);
				this.FrontCardObject.transform.localRotation = Quaternion.identity;

				this.BackCardObject.SetActive(false);
				this.BackCardObject.transform.localRotation = Quaternion.identity;

				this.state = State.RewardFrontMoveRoundComplete;

				return;
			}

			ulong tickGap = time - this.StateUpdateTick;
			this.StateUpdateTick = time;

			this.frontMoveRount(tickGap);
		}

		/// <summary>
		/// Does not change state; when the effect finishes, Callback_SelectEffect starts the aura
		/// and particle animations.
		/// </summary>
		public void RewardSelectEffect()
		{
			this.CardSelectEffect.gameObject.SetActive(true);

			this.CardSelectEffect.PlayAnim("EliteDungeonReward_Eff_Select", new UIBase.NComponent.CUIPackedSprite.CallbackState(Callback_SelectEffect));
			UIBase.NUtility.RenderQueueObserver ob = this.CardSelectEffect.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
			ob.Observe(this.AnimTargetRenderQ, 1);
		}

		/// <summary>
		/// Aura and particle are started without finish callbacks, and nothing in this class hides
		/// them again.
		/// </summary>
		void Callback_SelectEffect(UBNC.CUIPackedSprite.EAnimState state)
		{
			if (state == UBNC.CUIPackedSprite.EAnimState.Finish)
			{
				this.CardSelectEffect.gameObject.SetActive(false);

				this.CardAura.gameObject.SetActive(true);
				this.CardAura.PlayAnim("EliteDungeonReward_Eff_Aura");
				UIBase.NUtility.RenderQueueObserver ob = this.CardAura.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
				ob.Observe(this.AnimTargetRenderQ, 1);

				this.CardParticle.gameObject.SetActive(true);
				this.CardParticle.PlayAnim("EliteDungeonReward_Eff_Particle");
				ob = this.CardParticle.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
				ob.Observe(this.AnimTargetRenderQ, 1);
			}
		}

		public void RewardFrontWaitting(ulong durationTick)
		{
			this.FrontCardObject.transform.localRotation = Quaternion.identity;
			this.BackCardObject.transform.localRotation = Quaternion.identity;

			this.StateUpdateTick = (ulong)Swift.Infra.Clock.Ticker.TickCount;
			this.StateEndTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + durationTick;
			this.state = State.RewardFrontWaitting;
		}

		void RewardFrontWaitting()
		{
			if (this.state != State.RewardFrontWaitting)
			{
				return;
			}

			ulong time = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (time >= this.StateEndTick)
			{
				this.state = State.RewardFrontWaittingComplete;
				return;
			}
		}

		/// <summary>
		/// Each step returns at once unless its state is current, and none acts on a Complete
		/// state, so at most one step does work per frame.
		/// </summary>
		void LateUpdate()
		{
			this.FrontMoveRound();
			this.FrontWaitting();
			this.BackMoveRound();

			this.SelectCardUpMove();

			this.RewardFrontMoveRound();
			this.RewardFrontWaitting();
		}
	}
}
