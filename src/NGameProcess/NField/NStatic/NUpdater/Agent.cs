/*
 * Updates the field's agents and then expires the player's pending invitations. Agents without a
 * game object or creature are skipped, as are command types once their action has been updated.
 * The remaining agents are advanced at the server tick, or at the fake tick while slow time runs.
 * Their quest visibility, icon and animation are refreshed when flagged. Invite types and requests
 * to drop are first gathered in the player's remove lists, so no collection changes while it is
 * being enumerated.
 */
using UnityEngine;

using System.Collections.Generic;
using NBase;

using NGameObject.NObject.NField;

using Logic.NFeature;
using Logic.NFeature.NAgent;
using agent = Logic.NFeature.NAgent;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class Agent
	{
		public static void Update()
		{
			// agent action.
			var enumerator = Logic.NFeature.NAgent.Static.Container.GetEnumerator();
			while(enumerator.MoveNext())
			{
				var pair = enumerator.Current;
				
				var gameAgent = pair.Value.Pair as NGameObject.NObject.NField.Agent;
				if(gameAgent == null || gameAgent.Creature == null) continue;
				
				// 행동 업데이트.
				_Common.UpdateAction(pair.Value);
				
				// UpdateAction can detach the game object, so the pair is checked again before
				// going on.
				if(pair.Value.Pair == null) continue;
				
				if( (byte)agent.Type.Command==gameAgent.LogicAgent.Type ) continue;
				if( (byte)agent.Type.CommandAgent==gameAgent.LogicAgent.Type ) continue;
				
				// 액션.
				var tick = Logic.Static.Entity.ServerTick;
				var timeSlow = NGameObject.NObject.Static.Instance.Field.TimeSlow;
				if(timeSlow.Active)
				{
					// 정상화되었을 때.
					if(timeSlow.Timeover)
					{
						NGameProcess.NField.NFunction.Action.RestoreSlowToNormal(gameAgent);
					}
					// 슬로우 처리.
					else
					{
						// While slow time is active and not yet over, the fake tick replaces the
						// server tick. Once it times out, the agent is restored and runs at the
						// real tick.
						tick = timeSlow.FakeTick;
					}
				}

				var animation = true;
				// Base servants are advanced without animation.
				if((byte)agent.Type.Servant==gameAgent.LogicAgent.Type && gameAgent.LogicAgent.Property.Dummy.Flyweight.Servant.BaseServant) animation = false;
				NGameProcess.NField.NFunction.Action.Update(tick, gameAgent, animation);
				
				// 액션 하면서 삭제 됐을때.
				if(gameAgent.IsPending) continue;
				
				if(gameAgent.RefreshQuest)
				{
					// 에이젼트 Visible 제어 추가
					NGameProcess.NField.NFunction.Quest.UpdateQuestNpcVisible(gameAgent.LogicAgent);

					// 퀘스트 아이콘.
					NGameProcess.NField.NFunction.Quest.RefreshNpcQuestIcon(gameAgent);

					// 퀘스트 상태에 따라 버츄얼 이펙트 애니메이션 목록 조정.
					NGameProcess.NField.NFunction.Quest.UpdateNpcAnimation(gameAgent.LogicAgent);
					
					gameAgent.RefreshQuest = false;
				}

				NGameProcess.NField.NFunction.Quest.UpdateQuestIcon(gameAgent);
			}

			//초대 임시 목록 삭제
			var player = Logic.Static.Entity.User.Property.Player;
			System.DateTime serverTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			var enumerator_request = player.RequestTree.GetEnumerator();
			while(enumerator_request.MoveNext())
			{
				var pair_request = enumerator_request.Current;

				var enumerator_type = pair_request.Value.InviteTypeTree.GetEnumerator();
				while(enumerator_type.MoveNext())
				{
					var pair_type = enumerator_type.Current;

					System.TimeSpan span = serverTime - pair_type.Value;

					// This compares the Seconds component of the elapsed span: 12 seconds elapsed
					// gives 12, so that invite type is queued for removal.
					if (10 < span.Seconds)
					{
						player.InviteTypeRemoveList.Add(pair_type.Key);
					}
				}
				var enumerator_type_remove = player.InviteTypeRemoveList.GetEnumerator();
				while(enumerator_type_remove.MoveNext())
				{
					var pair_type_remove = enumerator_type_remove.Current;
					pair_request.Value.InviteTypeTree.Remove(pair_type_remove);
				}
				player.InviteTypeRemoveList.Clear();

				// A request left with no invite types is dropped as a whole, keyed by its
				// AcceptCharNo.
				if (0 >= pair_request.Value.InviteTypeTree.Count)
				{
					player.RequestRemoveList.Add(pair_request.Value.AcceptCharNo);
				}
			}


			var enumerator_remove = player.RequestRemoveList.GetEnumerator();
			while(enumerator_remove.MoveNext())
			{
				var pair_remove = enumerator_remove.Current;
				player.RequestTree.Remove(pair_remove);
			}

			// Both lists are cleared again so that the next frame starts empty.
			player.InviteTypeRemoveList.Clear();
			player.RequestRemoveList.Clear();
		}
	};
}
