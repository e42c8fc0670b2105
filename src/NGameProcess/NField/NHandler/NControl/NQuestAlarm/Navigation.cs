/*
 * Runs quest navigation for the quest selected in the quest alarm. After checks on the player
 * agent and on bag space, it picks the task to aim at. If a loaded NPC matching that task's target
 * stands within 16 units of the player, it contacts that NPC at once. Otherwise it hands the task
 * to Navigation.OpenQuest.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestAlarm
{
	public class Navigation : NBase.NObject.IHandler
	{
		public void OnDown()
		{

		}
		public void OnLongDown()
		{

		}
		public void OnHover()
		{

		}
		public void OnUp()
		{
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;
			if (null == instance)
			{
				return;
			}

			NGameObject.NControl.NMainInterface.QuestAlarm questAlarm = instance.MainInterface.Control.QuestAlarm;
			NGameObject.NObject.NField.Agent pc = instance.PC;

			if (null == questAlarm.SelectQuest)
			{
				return;
			}

			// 조작금지 체크
			if (false == pc.ActionNew.IsEnter)
			{
				// An agent that has not entered returns silently, before any message is shown.
				return;
			}

			// Being dead, an inactive Stock.Base, or Control.Enable being set each block
			// navigation with a system message.
			if (pc.ActionNew.IsDead || false == pc.ActionNew.Stock.Base.IsActive || true == pc.LogicAgent.Property.Control.Enable)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Quest_CanNotUseNavigation");
				return;
			}

			// 빈인벤토리 체크
			if (Logic.Static.Entity.User.Bag.Size <= Logic.Static.Entity.User.Bag.NumerableItemCount)
			{
				// 인벤토리 공간이 부족합니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFull");
				// 대상 NPC를 만나려면, 인벤토리에 1칸 이상의 빈 공간이 필요합니다.
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("QuestNavigation_InventoryFullRetry");
				// The bag counts as full once NumerableItemCount reaches Size, for example 40 of
				// 40 slots. Two messages are shown and navigation stops.
				return;
			}

			Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight selectTaskFlyweight = null;

			Logic.NFeature.NProperty.Quest.Task task = null;
			Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue(questAlarm.SelectQuest.QuestIndex, out task);

			if (null != task)
			{
				selectTaskFlyweight = task.TaskFlyweight;

				// 수동 변경 가능한 Task 해당 시 치환 처리
				if (NGameProcess.NField.NFunction.Quest.CheckPassive(task.TaskFlyweight) && null != selectTaskFlyweight.NextTask)
				{
					// Only a task the user already has can be swapped for its NextTask. Without
					// one, selectTaskFlyweight stays null and falls back to RootTask below.
					selectTaskFlyweight = selectTaskFlyweight.NextTask;
				}
			}

			if (null == selectTaskFlyweight)
			{
				selectTaskFlyweight = questAlarm.SelectQuest.RootTask;
			}

			// A null target skips the NPC search and goes straight to OpenQuest.
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcFlyweight = NGameProcess.NField.NFunction.Quest.SearchTarget(selectTaskFlyweight);
			if (null != npcFlyweight)
			{
				// Scans every registered agent. The first one that passes all the checks below is
				// contacted and the method returns.
				System.Collections.Generic.Dictionary<uint, Logic.NFeature.IAgent>.Enumerator it = Logic.NFeature.NAgent.Static.Container.GetEnumerator();
				while (it.MoveNext())
				{
					System.Collections.Generic.KeyValuePair<uint, Logic.NFeature.IAgent> pair = it.Current;
					NGameObject.NObject.NField.Agent agent = pair.Value.Pair as NGameObject.NObject.NField.Agent;

					// NPC가 존재하는지 체크
					if (null == agent || false == agent.ActionNew.IsEnter)
					{
						continue;
					}
					// NPC만을 뽑아낸다
					if (null == agent.LogicAgent.Property.Dummy)
					{
						continue;
					}

					// 퀘스트 관련 NPC인지 체크
					if (agent.LogicAgent.Property.Dummy.Flyweight != npcFlyweight)
					{
						continue;
					}

					// 명백한 오류값을 방지하기 위해 NPC 검사를 실시한다
					if (!(agent.LogicAgent is Logic.NFeature.NAgent.NPC))
					{
						continue;
					}

					// 거리를 구하고
					float distance = UnityEngine.Vector2.Distance(agent.transform.position, instance.PC.transform.position);

					// NPC와 콘텍트 가능한 거리인지 판단하여
					if (16 <= distance)
					{
						// Vector2.Distance uses only x and y of both positions. A distance of 15.9
						// contacts the NPC, while 16 or more moves on to the next agent.
						continue;
					}

					// NPC와 접촉한다
					NGameProcess.NField.NFunction.Agent.ContactNPC(agent);
					return;
				}
			}

			// Reached only when no NPC was contacted. OpenQuest reports the target area and dummy
			// through its out parameters.
			Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight targetAreaFlyweight = null;
			Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetFlyweight = null;

			// 퀘스트 지역 체크 NPC 이동해야 하는 지역으로 이동
			if (false == NGameProcess.NField.NFunction.Navigation.OpenQuest(selectTaskFlyweight, out targetAreaFlyweight, out targetFlyweight))
			{
				if (null == targetAreaFlyweight)
				{
					return;
				}
			}
		}
	}
}
