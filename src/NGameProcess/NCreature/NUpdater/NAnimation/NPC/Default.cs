/*
 * Fills the frame queues for a weapon-holding creature's non-skill animation. UpdateAction looks
 * up the animation for its action and the actor's weapon type. It lets UpdateVehicle swap in the
 * vehicle's passenger animation and applies the option and second-jump overrides. It then enqueues
 * one timed frame per kept frame on the creature and one per character group on that group's
 * queue. UpdateVehicle also drives the vehicle sprites and sets the root offset, so those effects
 * stay even when a later override replaces the returned data.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NPC
{
	using System.Collections.Generic;
	using ClientLogic.NXml;
	using ClientLogic.NXml.NCharacter.NAnimation;
	using ClientLogic.NXml.NCharacter.NAnimation.NData;
	using BinaryAnimation = ClientLogic.Table.NFlyweight.NVehicle.Vehicle.BinaryAnimation;
	using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
	using NGameObject.NObject;
	using NGameObject.NObject.NCreature;
	using UnityEngine;
	
	internal class Default : IAnimation
	{
		/// <summary>
		/// The action this instance resolves; it is set once in the constructor.
		/// </summary>
		private Creature.Animation.Action animationAction;

		public Default(Creature.Animation.Action animationAction)
		{
			this.animationAction = animationAction;
		}

		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			Creature.Animation animationData = NGameObject.NObject.Static.Instance.CreatureAnimationContainer.Search(this.animationAction, creature.Actor.WeaponType);
			Data data = ClientLogic.NXml.XmlData.Animation.GetData(animationData.Name);
			data = this.UpdateVehicle(creature, direction, data);

			// PolingMoon and RisingSun apply only to Stand without a vehicle. RisingSun is checked
			// second and clears polingMoon, so when both options are set only RisingSun's frame
			// filter applies. Each keeps the current data if its swing animation is not found.
			bool polingMoon = false;
			if (true == creature.Actor.CheckOption(EBoolean.PolingMoon) &&
			(null == creature.Actor.Vehicle) &&
			(Creature.Animation.Action.Stand == this.animationAction))
			{
				polingMoon = true;
				Data aniiamtionData = ClientLogic.NXml.XmlData.Animation.GetData("Swing T3");
				if (null != aniiamtionData)
				{
					data = aniiamtionData;
				}
			}

			bool risingSun = false;
			if (true == creature.Actor.CheckOption(EBoolean.RisingSun) &&
			(null == creature.Actor.Vehicle) &&
			(Creature.Animation.Action.Stand == this.animationAction))
			{
				risingSun = true;
				polingMoon = false;
				Data aniiamtionData = ClientLogic.NXml.XmlData.Animation.GetData("Swing T2");
				if (null != aniiamtionData)
				{
					data = aniiamtionData;
				}
			}

			// A second-jump animation on the field replaces the data chosen above for every
			// action. The PolingMoon or RisingSun frame filter still applies to the new data.
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if ((null != field) &&
			(null != field.SecondJump) &&
			(null != field.SecondJump.Flyweight) &&
			(false == string.IsNullOrEmpty(field.SecondJump.Flyweight.Animation)))
			{
				data = ClientLogic.NXml.XmlData.Animation.GetData(field.SecondJump.Flyweight.Animation);
			}
			
			// End ticks add up from the given tick. With tick 100 and delays 120 and 90, the
			// frames end at 220 and 310. Skipped frames add no delay.
			int checkTick = tick;
			foreach (Frame frame in data.ListFrames)
			{
				// PolingMoon keeps only frames with sprite index 0, and RisingSun only frames with
				// index 1.
				if ((true == polingMoon) && (0 != frame.SpriteIndex))
				{
					continue;
				}

				if ((true == risingSun) && (1 != frame.SpriteIndex))
				{
					continue;
				}
				
				checkTick += (int)frame.Delay;
				creature.AnimationFrameQueue.Enqueue(new Creature.Animation.Frame()
				{
					endTick = checkTick,
					loop = data.Loop,
					flyweight = frame
				});
				
				foreach (KeyValuePair<string, ClientLogic.NXml.NCharacter.NAnimation.NData.Group> iter in frame.mapGroup)
				{
					if (null == iter.Value.CharacterGroup)
					{
						continue;
					}
					
					// The group is looked up in GroupTree by its character group; the XML X offset
					// is mirrored by negating it.
					Creature.Group group = creature.GroupTree[iter.Value.CharacterGroup];
					Vector2 offset = new Vector2(iter.Value.Offset.x * -1, iter.Value.Offset.y);
					// A rotated Root group is shifted so it turns around the head instead of its
					// origin. The head offset comes from the frame whose index equals this group's
					// current queue length. It defaults to (4, 30) when that index is past the
					// list or the frame has no Head group.
					if ((0 != iter.Value.Rotation) && iter.Key.Equals("Root"))
					{
						Vector2 headLocation = new Vector2(4, 30);
						int count = group.FrameQueue.Count;
						if (count < data.ListFrames.Count)
						{
							foreach (KeyValuePair<string, ClientLogic.NXml.NCharacter.NAnimation.NData.Group> head in data.ListFrames[count].mapGroup)
							{
								if (true == head.Key.Equals("Head"))
								{
									headLocation = head.Value.Offset;
									break;
								}
							}
						}
						
						int headX = (int)headLocation.x * -1;
						int headY = (int)headLocation.y;
						
						float rad = iter.Value.Rotation * Mathf.Deg2Rad;
						float sin = Mathf.Sin(rad);
						float cos = Mathf.Cos(rad);
						// Example: head (4, 30) gives headX -4 and headY 30. At 90 degrees the
						// casts, which truncate toward zero, give a pivot of (-30, -4), so the
						// offset moves by (26, 34).
						int pivotX = (int)((headX * cos) - (headY * sin));
						int pivotY = (int)((headX * sin) + (headY * cos));
						offset = new Vector2(offset.x + (headX - pivotX), offset.y + (headY - pivotY));
					}
					
					float rotation = iter.Value.Rotation;
					// Mirrored frames negate both the rotation and the final X offset, after the
					// pivot shift.
					if (true == frame.ConvertDirection)
					{
						rotation *= -1;
						offset.x *= -1;
					}
					
					group.FrameQueue.Enqueue(new Creature.Group.Frame()
					{
						endTick = checkTick,
						location = offset,
						rotation = rotation,
						loop = data.Loop,
						flyweight = frame
					});
				}
			}

			name = data.AnimationName;
			Common.SetVerticalAnimation(creature);
		}

		/// <summary>
		/// Returns the vehicle's passenger animation for the current sprite name. It returns the
		/// input data unchanged when there is no vehicle, no frames, or no matching vehicle
		/// animation, and then also resets the root offset to zero. With no vehicle or no frames it
		/// also clears the vehicle memento: the name becomes empty and the frame -1.
		/// </summary>
		public Data UpdateVehicle(Creature creature, bool direction, Data animationData)
		{
			if((null == creature.Actor.Vehicle) || (0 == animationData.ListFrames.Count))
			{
				creature.Memento.VehicleAnimName = string.Empty;
				creature.Memento.VehicleAnimFrame = -1;
				creature.SetRootOffset(Vector3.zero);
				return animationData;
			}

			string animationName = animationData.ListFrames[0].SpriteName;
			// Chair vehicles always look up "Effect" instead of the first frame's sprite name.
			if (true == creature.Actor.Vehicle.Chair)
			{
				animationName = "Effect";
			}
	
			BinaryAnimation animation = null;
			creature.Actor.Vehicle.AnimationTree.TryGetValue(animationName, out animation);
			if (null == animation)
			{
				creature.SetRootOffset(Vector3.zero);
				return animationData;
			}
			
			// Direction false gives the vehicle sprites clockwise winding; true gives
			// counter-clockwise.
			EzSpriteRoot.WINDING_ORDER order = EzSpriteRoot.WINDING_ORDER.CCW;
			if (false == direction)
			{
				order = EzSpriteRoot.WINDING_ORDER.CW;
			}
			
			Vector2 rootOffSet = Vector2.zero;
			foreach (Creature.Animation.Sort.SpritePair iter in creature.SortVehicle.SpriteObjectList)
			{
				iter.Object.SetWindingOrder(order);
				
				// Sprites without this animation are hidden and skipped. The others are shown, and
				// they switch to the animation only if it is not already playing, so a running
				// animation is not restarted.
				if (null == iter.Object.GetAnim(animationName))
				{
					if (false == iter.Object.IsHidden())
					{
						iter.Object.Hide(true);
					}
					continue;
				}
				
				if (true == iter.Object.IsHidden())
				{
					iter.Object.Hide(false);
				}

				EzUVAnimation animation2 = iter.Object.GetCurAnim();
				if((null == animation2) || (false == animation2.name.Equals(animationName)))
				{
					iter.Object.PlayAnim(animationName);
					animation2 = iter.Object.GetCurAnim();
				}
				
				// With ActionBase 6 and zero vertical speed the vehicle animation is paused;
				// otherwise it is resumed.
				if ((6 == creature.Actor.ActionBase) && (0 == creature.Actor.VerticalSpeed))
				{
					iter.Object.PauseAnim();
				}
				else
				{
					iter.Object.UnpauseAnim();
				}

				// Chair vehicles add every shown sprite into the root offset. Other vehicles use
				// only the sprite whose node matches the vehicle's base frame node.
				if ((null != creature.Actor.Vehicle) && (true == creature.Actor.Vehicle.Chair))
				{
					rootOffSet = NUpdater.Sprite.UpdateVehicleRootOffSet(creature, direction, iter, rootOffSet);
					continue;
				}

				if (iter.Info.Node == creature.Actor.Vehicle.BaseFrame.NodeFlyweight)
				{
					rootOffSet = NUpdater.Sprite.UpdateVehicleRootOffSet(creature, direction, iter, rootOffSet);
				}
			}

			creature.SetRootOffset(rootOffSet);
			
			Data data = ClientLogic.NXml.XmlData.Animation.GetData(animation.PassengerAnim);
			return data;
		}
	}
}
