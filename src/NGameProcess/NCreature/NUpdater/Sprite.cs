namespace NGameProcess.NCreature.NUpdater
{
	using System.Collections.Generic;
	using NGameObject.NObject;
	using UnityEngine;

	/// <summary>
	/// Per-frame sprite driver of one creature: a new action (or new nodes) refills the frame
	/// queues from the creature's animation handler; ended frames are dropped, a looping action
	/// starts over; then every sprite shows the current frame and every group its place.
	/// </summary>
	public static class Sprite
	{
		public static void Update(Creature creature, bool nodeChanged)
		{
			Creature.IActor actor = creature.Actor;
			Creature.TMemento memento = creature.Memento;
			int tick = (int)Swift.Infra.Clock.Ticker.TickCount;
			bool direction = actor.Direction;

			bool changed = nodeChanged
				|| false == memento.Open
				|| memento.Direction != direction
				|| memento.BaseType != actor.ActionBase
				|| memento.ExtraType != actor.ActionExtra
				|| memento.JumpType != actor.ActionJump
				|| memento.Vehicle != actor.Vehicle
				|| memento.StandMotionIndex != actor.StandMotionIndex
				|| memento.DeadState != creature.DeadState
				|| memento.SkillState != actor.SkillState;
			if (changed)
			{
				memento.Open = true;
				memento.Direction = direction;
				memento.BaseType = actor.ActionBase;
				memento.ExtraType = actor.ActionExtra;
				memento.JumpType = actor.ActionJump;
				memento.Vehicle = actor.Vehicle;
				memento.StandMotionIndex = actor.StandMotionIndex;
				memento.DeadState = creature.DeadState;
				memento.SkillState = actor.SkillState;
				startAction(creature, tick, direction);
			}
			else if (popEnded(creature, tick))
			{
				// The last frame of a looping action ended: it starts over from now.
				startAction(creature, tick, direction);
			}

			EzSpriteRoot.WINDING_ORDER order = direction ? EzSpriteRoot.WINDING_ORDER.CCW : EzSpriteRoot.WINDING_ORDER.CW;
			string animName = memento.AnimationName;
			int animFrame = 0;
			if (0 < creature.AnimationFrameQueue.Count)
			{
				var frame = creature.AnimationFrameQueue.Peek().flyweight;
				animName = frame.SpriteName;
				animFrame = frame.SpriteIndex;
			}
			memento.AnimName = animName;
			memento.AnimFrame = animFrame;

			play(creature.SortAction, animName, animFrame, order);
			play(creature.SortDefault, animName, animFrame, order);
			play(creature.SortFace, animName, animFrame, order);
			play(creature.SortFront, animName, animFrame, order);

			foreach (KeyValuePair<ClientLogic.NXml.NCharacter.CharacterSetting.Group, Creature.Group> pair in creature.GroupTree)
			{
				if (0 == pair.Value.FrameQueue.Count || null == pair.Value.Object)
				{
					continue;
				}
				Creature.Group.Frame groupFrame = pair.Value.FrameQueue.Peek();
				Transform transform = pair.Value.Object.transform;
				transform.localPosition = new Vector3(groupFrame.location.x, groupFrame.location.y, transform.localPosition.z);
				transform.localRotation = Quaternion.Euler(0f, 0f, groupFrame.rotation);
			}
		}

		/// <summary>
		/// Drops the frames whose time is over, keeping the last one; true when that last one is
		/// over too and loops.
		/// </summary>
		private static bool popEnded(Creature creature, int tick)
		{
			Queue<Creature.Animation.Frame> queue = creature.AnimationFrameQueue;
			while (1 < queue.Count && queue.Peek().endTick <= tick)
			{
				queue.Dequeue();
			}
			foreach (Creature.Group group in creature.GroupTree.Values)
			{
				while (1 < group.FrameQueue.Count && group.FrameQueue.Peek().endTick <= tick)
				{
					group.FrameQueue.Dequeue();
				}
			}
			return 1 == queue.Count && queue.Peek().endTick <= tick && queue.Peek().loop;
		}

		private static void startAction(Creature creature, int tick, bool direction)
		{
			creature.AnimationFrameQueue.Clear();
			foreach (Creature.Group group in creature.GroupTree.Values)
			{
				group.FrameQueue.Clear();
			}
			string name;
			NAnimation.Static.Instance.Container.GetAnimation(creature).UpdateAction(creature, tick, direction, out name);
			creature.Memento.AnimationName = name;
		}

		/// <summary>
		/// Shows the frame of the clip on every sprite of the sort; a sprite without the clip is
		/// hidden. A sprite already on that clip, frame and winding is left alone.
		/// </summary>
		private static void play(Creature.Animation.Sort sort, string animName, int animFrame, EzSpriteRoot.WINDING_ORDER order)
		{
			if (string.IsNullOrEmpty(animName))
			{
				return;
			}
			foreach (Creature.Animation.Sort.SpritePair pair in sort.SpriteObjectList)
			{
				if (animName == pair.Info.LastAnim && animFrame == pair.Info.LastFrame && order == pair.Info.LastWinding)
				{
					continue;
				}
				pair.Info.LastAnim = animName;
				pair.Info.LastFrame = animFrame;
				pair.Info.LastWinding = order;

				pair.Object.SetWindingOrder(order);
				if (null == pair.Object.GetAnim(animName))
				{
					pair.Object.Hide(true);
					continue;
				}
				pair.Object.Hide(false);
				pair.Object.PlayAnim(animName, animFrame);
			}
		}

		/// <summary>
		/// Adds the vehicle sprite's body move, mirrored with the rider, to the root offset.
		/// </summary>
		public static Vector2 UpdateVehicleRootOffSet(Creature creature, bool direction, Creature.Animation.Sort.SpritePair iter, Vector2 rootOffSet)
		{
			ClientLogic.Sprite.SpritePoint point = iter.Object.GetComponent<ClientLogic.Sprite.SpritePoint>();
			if (null == point || null == point.Info || false == point.Info.isBodyRealMove)
			{
				return rootOffSet;
			}
			Vector2 move = new Vector2(point.Info.bodyRealMove.x, point.Info.bodyRealMove.y);
			if (false == direction)
			{
				move.x = -move.x;
			}
			return rootOffSet + move;
		}
	}
}
