/*
 * Target-selection strategies for the skill hit preprocessor. Each Execute reads the attacker and
 * target data held in result and appends Contact entries (tick, agent, hit offset) to
 * result.ContactList. GetTargetFrontMaxWidth reports a width taken from the area configuration or
 * from the target flyweight. The Select flyweight supplies two plugged-in strategies that the
 * selectors combine in different ways: Relative (IRelative) decides which agents may be picked,
 * and Area (IArea) does the geometric tests. SelfWaveForm keeps candidate lists in
 * result.SuspectManager between calls, building them when waveForm.index is 0 and consuming them
 * on later indices, so index 0 has to run first for a cast.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using ClientLogic.NDebug;
using Coordinate = NPhysics.NMatrix.Coordinate;

namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    /// <summary>
    /// Selects nothing: the front width is 0 and Execute leaves ContactList untouched.
    /// </summary>
    public class None : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "None";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            return 0;
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {

        }
    }

    /// <summary>
    /// Adds the attacker itself as a contact at the current tick, with a null hit offset, when the
    /// Relative strategy accepts it as its own target.
    /// </summary>
    public class Self : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "Self";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            return 0;
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative relative = flyweight.origin.Relative as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contactList = result.ContactList;

            // CanSelect gets the attacker as both agent and target. Enemy rejects agent == target
            // outright and None rejects everything, so with those relatives no contact is added;
            // Friend can accept it.
            if (!relative.CanSelect(tick, attacker, attacker))
            {
                return;
            }

            NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
            contact.tick = tick;
            contact.agent = attacker;
            contact.hitOffset = null;
            contactList.Add(contact);
        }
    }

    /// <summary>
    /// Sweeps a wave outward from the attacker over several calls, one per waveForm.index, giving
    /// each hit a delayed tick that grows with its distance along the wave axis.
    /// </summary>
    public class SelfWaveForm : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "SelfWaveForm";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;
            // The width comes from the Area strategy, as in TargetArea and TargetAreaActor.
            return area.GetTargetFromMaxWidth(flyweight);
        }

        /// <summary>
        /// Picks the axis a suspect's wave travels on. Without a jump (Vertical.use false) it is
        /// Left or Right from the suspect's own facing; with one it is Up or Down from Vertical.up,
        /// which every suspect shares.
        /// </summary>
        NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.EFourDirection getFourDirection(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect suspect)
        {
            Logic.NFeature.NResult.Target.TVertical vertical = result.target.Vertical;
            if (!vertical.use)
            {
                // 没有起跳就是水平方向即可
                if (suspect.direction)
                {
                    return NSelecter.NArea.Area.EFourDirection.Right;
                }
                else
                {
                    return NSelecter.NArea.Area.EFourDirection.Left;
                }
            }
            else
            {
                // 起跳就是垂直方面,起跳时刻需要保存当前的垂直位置。判断方向时要判断出垂直的方向
                if (vertical.up)
                {
                    return NSelecter.NArea.Area.EFourDirection.Up;
                }
                else
                {
                    return NSelecter.NArea.Area.EFourDirection.Down;
                }
            }
        }

        /// <summary>
        /// Runs in three phases. On index 0 it rebuilds the suspect list and gathers sorted
        /// candidates. On later indices it recomputes and re-sorts the distances of the remaining
        /// candidates. Then, on every index, it pops the candidates that the current wave segment
        /// reaches and emits delayed contacts.
        /// </summary>
        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative relative = flyweight.origin.Relative as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect> lSuspectManager = result.SuspectManager;
            // A scratch list that each suspect reuses and that is cleared after each one; it is
            // allocated anew on every call.
            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data> lData = new List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data>();

            if (flyweight.waveForm.index == 0)
            {
                // Index 0 discards any suspects left from an earlier cast and starts a single
                // suspect at the attacker's recorded position and facing.
                lSuspectManager.Clear();
                lSuspectManager.Add(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect(result.target.AttackerPosition, result.target.AttackerDirection));

                foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect suspect in lSuspectManager)
                {
                    NSelecter.NArea.Area.EFourDirection direction = getFourDirection(result, suspect);
                    // Area.SelectAll fills lData with candidates around the suspect's origin,
                    // looking in the wave direction.
                    NSelecter.NArea.Area.SelectAll(tick, attacker, suspect.position, direction, flyweight, lData);

                    // Return waves sort with RevertComparer instead of Comparer. Only this first
                    // sort looks at Return; later indices always re-sort with Comparer.
                    if (!flyweight.waveForm.Return)
                    {
                        lData.Sort(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data.Comparer());
                    }
                    else
                    {
                        lData.Sort(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data.RevertComparer());
                    }

                    // Keeps at most twice MaxCount candidates, e.g. MaxCount 3 keeps the first 6
                    // after sorting. The counter is only tested for equality with 0, so a MaxCount
                    // of 0 starts it at 0, it drops to -1 on the first item and every candidate is
                    // kept.
                    Int32 maxCount = flyweight.origin.MaxCount * 2;
                    foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data data in lData)
                    {
                        suspect.PutTail(data);
                        --maxCount;
                        if (0 == maxCount)
                        {
                            break;
                        }
                    }

                    lData.Clear();
                }

            }
            else
            {
                // Later indices rework each suspect's remaining list in place, before the hit pass
                // below.
                foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect suspect in lSuspectManager)
                {
                    NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Node node = suspect.head;

                    while (node != null)
                    {
                        NGameObject.NObject.NField.Agent target = node.data.agent.Pair as NGameObject.NObject.NField.Agent;
                        if (null == target)
                        {
                            // A candidate whose agent no longer has a field Agent pair is dropped;
                            // Unlink returns the node to continue from.
                            node = suspect.Unlink(node);
                            continue;
                        }

                        // This distance is computed along the wave axis, hit offset included, and
                        // it is written back to data.distance, which the sorting below uses.
                        Int32 distance = 0;
                        NSelecter.NArea.Area.EFourDirection direction = getFourDirection(result, suspect);
                        // Horizontal waves measure along x and vertical waves along y, each
                        // shifted by the hit offset when one is present. For example, suspect x
                        // 100, target x 250 and RelativeX -30 give GetDistance(100, 220).
                        if (NSelecter.NArea.Area.EFourDirection.Left == direction || NSelecter.NArea.Area.EFourDirection.Right == direction)
                        {
                            Int32 x = (Int32)target.transform.position.x;
                            if(null != node.data.hitOffset)
                            {
                                x += node.data.hitOffset.RelativeX;
                            }
                            
                            Coordinate.GetDistance((Int32)suspect.position.x, x, out distance);
                        }
                        else
                        {
                            Int32 y = (Int32)target.transform.position.y;
                            if (null != node.data.hitOffset)
                            {
                                y += node.data.hitOffset.RelativeY;
                            }

                            Coordinate.GetDistance((Int32)suspect.position.y, y, out distance);
                        }

                        node.data.distance = distance;
                        lData.Add(node.data);

                        // 移动下一个目标
                        node = node.Next;
                    }

                    // 清空链表结构中的所有节点
                    suspect.head = null;
                    // Resetting head and tail before PutTail makes the list consist only of the
                    // re-sorted lData entries.
                    suspect.tail = null;

                    lData.Sort(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data.Comparer());
                    foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data data in lData)
                    {
                        suspect.PutTail(data);
                    }

                    lData.Clear();
                }                
            }

            // The hit pass runs on every index. It walks each suspect's sorted list from the head,
            // emits a contact for each node the area accepts and unlinks that node, so later
            // indices do not hit it again.
            foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect suspect in lSuspectManager)
            {
                bool isOver = false;
                NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Node node = suspect.head;
                while (node != null)
                {
                    NGameObject.NObject.NField.Agent target = node.data.agent.Pair as NGameObject.NObject.NField.Agent;
                    if (null == target)
                    {
                        // A candidate that has lost its Agent pair ends this suspect: the walk
                        // stops and the suspect is cleared below.
                        isOver = true;
                        break;
                    }

                    // 嫌疑单元命中人数已经达到上线
                    if (suspect.popCount >= flyweight.origin.MaxCount)
                    {
                        // Reaching MaxCount also marks the suspect for Clear, so it produces no
                        // more hits on later indices.
                        isOver = true;
                        break;
                    }

                    // 目标打击点
                    Vector3 hitPosition = target.transform.position;
                    // The hit box defaults to the actor flyweight size; a hit offset replaces both
                    // Width and Height, as well as shifting the position.
                    Int32 hitWidth = target.LogicAgent.Property.Actor.Flyweight.Width;
                    Int32 hitHeight = target.LogicAgent.Property.Actor.Flyweight.Height;
                    if (null != node.data.hitOffset)
                    {
                        hitPosition.x += node.data.hitOffset.RelativeX;
                        hitPosition.y += node.data.hitOffset.RelativeY;
                        hitWidth = node.data.hitOffset.Width;
                        hitHeight = node.data.hitOffset.Height;
                    }

                    // 目标距离出了时限范围
                    if (node.data.distance > flyweight.waveForm.toDistance + (hitWidth / 2))
                    {
                        // This break does not set isOver, so this node and every node after it
                        // stay listed for the next index. For example, toDistance 200 and a
                        // hitWidth of 80 give a reach of 240, so a node at distance 250 waits.
                        break;
                    }

                    // 发现新目标
                    NSelecter.NArea.Area.EFourDirection direction = getFourDirection(result, suspect);
                    NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;
                    // IsSelected receives the axis distance computed earlier plus the hit box. A
                    // rejected node stays in the list and the walk moves to the next one.
                    if (area.IsSelected(suspect.position, direction, node.data.distance, hitPosition, hitWidth, hitHeight, flyweight))
                    {
                        Int32 timeLength = 0;
                        // The delay scales distance against half the rect width. Forward: distance
                        // 100 with TimeLength 500 and Rect.Width 400 gives 100*500/200 = 250.
                        // Return: (200-100)*500/200 = 250, plus ReturnPauseTimeLength. Rect.Width
                        // must be at least 2, or the divisor is 0.
                        if (flyweight.waveForm.Return)
                        {
                            timeLength = (flyweight.origin.Rect.Width / 2 - node.data.distance) * flyweight.origin.WaveForm.TimeLength / (flyweight.origin.Rect.Width / 2);
                            timeLength += flyweight.origin.WaveForm.ReturnPauseTimeLength;
                        }
                        else
                        {
                            timeLength = node.data.distance * flyweight.origin.WaveForm.TimeLength / (flyweight.origin.Rect.Width / 2);
                        }

                        // Subtracting fromTimeLength makes the delay count from the start of this
                        // wave segment, e.g. 250 - 200 places the contact 50 ticks after tick.
                        timeLength -= flyweight.waveForm.fromTimeLength;

                        NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                        // A negative timeLength is raised to 0 so the cast to UInt64 cannot wrap.
                        if (timeLength < 0)
                        {
                            timeLength = 0;
                        }
                        contact.tick = tick + (UInt64)timeLength;
                        contact.agent = node.data.agent;
                        contact.hitOffset = node.data.hitOffset;
                        result.ContactList.Add(contact);
                       
                        // Unlinking the hit node both advances the walk and keeps this suspect
                        // from hitting the same agent again.
                        node = suspect.Unlink(node);
                    }
                    else
                    {
                        node = node.Next;
                    }
                }

                if (isOver)
                {
                    // Clear runs after the walk has ended, so the loop never iterates a list that
                    // has already been cleared.
                    suspect.Clear();
                }                
            }
        }
    }

    /// <summary>
    /// Hits every listed target agent that has a Pair, is enabled and is accepted by the Relative
    /// strategy, all at the current tick, with no area test and no count limit.
    /// </summary>
    public class TargetActor : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "TargetActor";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            // Half the target flyweight's MaxWidth, rounded toward zero by integer division, e.g.
            // 301 gives 150.
            return result.target.Flyweight.MaxWidth.Value / 2;
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            Logic.NFeature.NResult.Target target = result.target;
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative relative = flyweight.origin.Relative as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contactList = result.ContactList;

            // Each contact carries the AgentInfo hit offset unchanged, null included.
            foreach (Logic.NFeature.NResult.Target.AgentInfo info in target.AgentList)
            {
                if(null == info.agent.Pair)
                {
                    continue;
                }

                if(false == info.agent.Property.Battler.IsEnable)
                {
                    continue;
                }

                if (!relative.CanSelect(tick, attacker, info.agent))
                {
                    continue;
                }

                NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                contact.tick = tick;
                contact.agent = info.agent;
                contact.hitOffset = info.hitOffset;
                contactList.Add(contact);
            }
        }
    }

    /// <summary>
    /// For each listed target agent and each listed position, it runs Area.SelectMaxCount around
    /// that point. Listed agents that the Relative strategy accepts are also added directly as
    /// contacts.
    /// </summary>
    public class TargetArea : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "TargetArea";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;
            return area.GetTargetFromMaxWidth(flyweight);
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative relative = flyweight.origin.Relative as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contactList = result.ContactList;
            Vector3 attackerPosition = result.target.AttackerPosition;
            Boolean attackerDirection = result.target.AttackerDirection;

            // 选择所有的玩家
            foreach (Logic.NFeature.NResult.Target.AgentInfo agentInfo in result.target.AgentList)
            {
                NGameObject.NObject.NField.Agent objTarget = agentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
                if (null == objTarget)
                {
                    continue;
                }

                if (false == objTarget.LogicAgent.Property.Battler.IsEnable)
                {
                    continue;
                }

                // 查找目标位置
                Vector3 targetPosition = objTarget.transform.position;
                // The hit offset moves the centre used for the facing and the area selection. The
                // direct contact keeps the unmoved agent and carries the offset itself.
                if (null != agentInfo.hitOffset)
                {
                    targetPosition.x += agentInfo.hitOffset.RelativeX;
                    targetPosition.y += agentInfo.hitOffset.RelativeY;
                }

                // 不要使用目标的点位置，直接使用选择到的目标ID，减少循环
                if (relative.CanSelect(tick, attacker, objTarget.LogicAgent))
                {
                    NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                    contact.tick = tick;
                    contact.agent = agentInfo.agent;
                    contact.hitOffset = agentInfo.hitOffset;
                    contactList.Add(contact);
                }

                // 查找目标方位
                Boolean targetDirection;
                // The area's facing is the side of the attacker that the target lies on, judged
                // from x only.
                Coordinate.GetDirection((Int32)attackerPosition.x, (Int32)targetPosition.x, out targetDirection);

                // The last argument is null here, whereas TargetAreaSkipTarget passes the centre
                // agent's logic agent.
                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.SelectMaxCount(tick, attacker, targetPosition, targetDirection, flyweight, result, null);
            }

            // 选择所有的位置
            foreach (Logic.NFeature.NResult.Target.Position position in result.target.PositionList)
            {
                // 查找目标位置
                Vector3 targetPosition = new Vector3(position.X, position.Y);

                // 查找目标方位
                Boolean targetDirection;
                Coordinate.GetDirection((Int32)attackerPosition.x, position.X, out targetDirection); 

                // 目标方向不再使用位置方向，统一使用使用者的方向
                targetDirection = attackerDirection;

                // Positions carry no agent, so only the area pass applies, using the attacker's
                // own facing.
                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.SelectMaxCount(tick, attacker, targetPosition, targetDirection, flyweight, result, null);
            }
        }
    }

    // 根据配置的区域，选择区域怪
    public class TargetAreaActor : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "TargetAreaActor";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;
            return area.GetTargetFromMaxWidth(flyweight);
        }

        /// <summary>
        /// Each listed agent must itself pass the area test, in the attacker's facing, and then the
        /// Relative check. At most MaxCount contacts are added, and no area selection runs around
        /// them.
        /// </summary>
        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            // Any exception ends the selection early and is handed to
            // Debugger.MarkAsKnownException; contacts already appended stay in ContactList.
            try
            {
                Logic.NFeature.IAgent attacker = result.attacker;
                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative relative = flyweight.origin.Relative as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NRelative.IRelative;

                List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contactList = result.ContactList;
                Vector3 attackerPosition = result.target.AttackerPosition;
                Boolean attackerDirection = result.target.AttackerDirection;

                // The contact budget is tested only for equality with 0 before each agent. So
                // MaxCount 0 adds nothing, and a negative MaxCount never reaches 0 and sets no
                // limit.
                Int32 count = flyweight.origin.MaxCount;

                // 选择所有的玩家
                foreach (Logic.NFeature.NResult.Target.AgentInfo agentInfo in result.target.AgentList)
                {
                    if(0 == count)
                    {
                        break;
                    }

                    NGameObject.NObject.NField.Agent objTarget = agentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
                    if (null == objTarget)
                    {
                        continue;
                    }

                    if (false == objTarget.LogicAgent.Property.Battler.IsEnable)
                    {
                        continue;
                    }

                    if (null == objTarget.transform)
                    {
                        continue;
                    }

                    Vector3 targetPosition = objTarget.transform.position;
                    // The hit box defaults to the actor flyweight size; the offset's Width and
                    // Height replace it when an offset is present.
                    Int32 targetWidth = objTarget.LogicAgent.Property.Actor.Flyweight.Width;
                    Int32 targetHeight = objTarget.LogicAgent.Property.Actor.Flyweight.Height;
                    if (null != agentInfo.hitOffset)
                    {
                        targetPosition.x += agentInfo.hitOffset.RelativeX;
                        targetPosition.y += agentInfo.hitOffset.RelativeY;
                        targetWidth = agentInfo.hitOffset.Width;
                        targetHeight = agentInfo.hitOffset.Height;
                    }

                    // 开始选择合格目标场景单位，距离单位，范围(Area)
                    Int32 distance;
                    // The distance is measured on x only, from the attacker's recorded position to
                    // the target position shifted by any offset.
                    Coordinate.GetDistance((Int32)attackerPosition.x, (Int32)targetPosition.x, out distance);

                    NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;

                    // AttackerDirection true maps to Right and false to Left; Up and Down are
                    // never used here.
                    NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.EFourDirection direction = NSelecter.NArea.Area.EFourDirection.Left; 
                    if(attackerDirection)
                    {
                        direction = NSelecter.NArea.Area.EFourDirection.Right;
                    }

                    // The area test runs before the Relative check.
                    if (!area.IsSelected(attackerPosition, direction, distance, targetPosition, targetWidth, targetHeight, flyweight))
                    {
                        continue;
                    }

                    // 开始选择合格目标场景单位，距离单位，攻击目标(Actor)
                    // 不要使用目标的点位置，直接使用选择到的目标ID，减少循环
                    if (!relative.CanSelect(tick, attacker, objTarget.LogicAgent))
                    {
                        continue;
                    }

                    NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact contact = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                    contact.tick = tick;
                    contact.agent = agentInfo.agent;
                    contact.hitOffset = agentInfo.hitOffset;
                    contactList.Add(contact);

                    // Only appended contacts use up the budget; skipped agents do not.
                    --count;
                }
            }
            catch (Exception e)
            {
                Debugger.MarkAsKnownException(e);
            }
        }
    }

    /// <summary>
    /// Adds no direct contacts and runs no Relative check of its own. Each enabled listed agent
    /// only serves as a centre for Area.SelectMaxCount, which also receives that agent's logic
    /// agent. Listed positions are handled as in TargetArea but with a different facing.
    /// </summary>
    public class TargetAreaSkipTarget : ISelecter, Swift.Infra.NFlyweight.IStrategy
    {
        public string Type
        {
            get
            {
                return "TargetAreaSkipTarget";
            }
        }

        public int GetTargetFrontMaxWidth(
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea area = flyweight.origin.Area as NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.IArea;
            return area.GetTargetFromMaxWidth(flyweight);
        }

        public void Execute(
            UInt64 tick,
            NGameObject.NObject.NField.NSkillPreProcessor.Result result,
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;

            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact> contactList = result.ContactList;
            Vector3 attackerPosition = result.target.AttackerPosition;
            Boolean attackerDirection = result.target.AttackerDirection;

            // 选择所有的玩家
            foreach (Logic.NFeature.NResult.Target.AgentInfo agentInfo in result.target.AgentList)
            {
                NGameObject.NObject.NField.Agent objTarget = agentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
                if (null == objTarget)
                {
                    continue;
                }

                if (false == objTarget.LogicAgent.Property.Battler.IsEnable)
                {
                    continue;
                }

                // 查找目标位置
                Vector3 targetPosition = objTarget.transform.position;
                // Unlike TargetAreaActor, the offset shifts only the centre here; no hit box size
                // is read.
                if (null != agentInfo.hitOffset)
                {
                    targetPosition.x += agentInfo.hitOffset.RelativeX;
                    targetPosition.y += agentInfo.hitOffset.RelativeY;
                }
   
                // 查找目标方位
                Boolean targetDirection;
                Coordinate.GetDirection((Int32)attackerPosition.x, (Int32)targetPosition.x, out targetDirection);

                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.SelectMaxCount(tick, attacker, targetPosition, targetDirection, flyweight, result, objTarget.LogicAgent);
            }

            // 选择所有的位置
            foreach (Logic.NFeature.NResult.Target.Position position in result.target.PositionList)
            {
                // 查找目标位置
                Vector3 targetPosition = new Vector3(position.X, position.Y);

                // 查找目标方位
                Boolean targetDirection;
                // Positions keep the facing that GetDirection derives from the attacker's x and
                // the position's X, rather than the attacker's own facing used in TargetArea.
                Coordinate.GetDirection((Int32)attackerPosition.x, position.X, out targetDirection);

                NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter.NArea.Area.SelectMaxCount(tick, attacker, targetPosition, targetDirection, flyweight, result, null);
            }
        }
    }
}
