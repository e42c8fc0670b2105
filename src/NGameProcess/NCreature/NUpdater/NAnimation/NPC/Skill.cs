/*
 * Fills the frame queues for a weapon-holding creature's skill animation, taken from the activator
 * of the actor's current skill state. It logs an error and returns an empty name when there is no
 * skill state or no animation data for its name. Frames go onto the creature's queue and each
 * character group's queue with added-up end ticks. The head pivot and mirroring rules match those
 * of the NPC Default animation.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation.NPC
{
	using System.Collections.Generic;
	using ClientLogic.NXml;
	using ClientLogic.NXml.NCharacter.NAnimation;
	using ClientLogic.NXml.NCharacter.NAnimation.NData;
	using StateElement = ClientLogic.Table.NFlyweight.NBattle.NSkill.BinaryActive.StateElement;
	using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;
	using NGameObject.NObject;
	using NGameObject.NObject.NCreature;
	using UnityEngine;

	internal class Skill : IAnimation
	{
		public void UpdateAction(Creature creature, int tick, bool direction, out string name)
		{
			StateElement state = creature.Actor.SkillState;
			if (null == state)
			{
				name = string.Empty;
				Debug.LogError("NPC.Skill.UpdateAction Null SkillState");
				return ;
			}
			
			Data data = ClientLogic.NXml.XmlData.Animation.GetData(state.Activator.AnimationName);
			if (null == data)
			{
				name = string.Empty;
				Debug.LogError("NPC.Skill.UpdateAction Null AnimationData : " + state.Activator.AnimationName);
				return ;
			}

			// The AttackSpeed option is read from the user entity's battler, not from this
			// creature. When it is set, frames flagged AttackSpeed are dropped, which shortens the
			// skill.
			bool attackSpeed = Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(EBoolean.AttackSpeed);

			// Example: from tick 0 with delays 100, 80 (flagged) and 60 and the option set, the
			// kept frames end at 100 and 160.
			int checkTick = tick;
			foreach (Frame frame in data.ListFrames)
			{
				if (true == frame.AttackSpeed && true == attackSpeed)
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
					
					Creature.Group group = creature.GroupTree[iter.Value.CharacterGroup];
					Vector2 offset = new Vector2(iter.Value.Offset.x * -1, iter.Value.Offset.y);
					// Root rotation is shifted around the head offset of the frame at the group's
					// current queue length, or (4, 30) if that is absent.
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
						int pivotX = (int)((headX * cos) - (headY * sin));
						int pivotY = (int)((headX * sin) + (headY * cos));
						offset = new Vector2(offset.x + (headX - pivotX), offset.y + (headY - pivotY));
					}
					
					float rotation = iter.Value.Rotation;
					// Mirroring comes after the pivot shift and negates both rotation and X.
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
	}
}
