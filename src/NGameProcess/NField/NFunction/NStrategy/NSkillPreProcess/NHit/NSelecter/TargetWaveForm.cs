/*
 * Picks which agents a wave-shaped skill hits and when, one wave at a time, by adding delayed
 * contacts to result.ContactList. Execute keeps state in result.SuspectManager across calls. Wave
 * index 0 rebuilds one Suspect per live target agent and per target position, and each Suspect
 * holds a linked list of area candidates. Later waves only re-measure and reorder those lists.
 * Both paths then walk each list, stop at the first node beyond the wave's reach, and turn each
 * node the area selects into a Contact. That node is then unlinked so it cannot be hit twice.
 * Later waves read the lists the index 0 call built.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NSelecter
{
    using System.Collections.Generic;
    using Coordinate = NPhysics.NMatrix.Coordinate;

    public class TargetWaveForm : ISelecter
    {
        public string Type
        {
            get
            {
                return "TargetWaveForm";
            }
        }

        // Methods
        public int GetTargetFrontMaxWidth(NGameObject.NObject.NField.NSkillPreProcessor.Result result, Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            // Defers to the skill's area object, cast from flyweight.origin.Area, for the maximum
            // width; result is not used.
            NArea.IArea area = flyweight.origin.Area as NArea.IArea;
            return area.GetTargetFromMaxWidth(flyweight);
        }

        /// <summary>
        /// Called once per wave with the current tick. That tick is the base for every Contact.tick
        /// added here. flyweight.waveForm carries the wave index, the reach (toDistance) and the
        /// start time (fromTimeLength).
        /// </summary>
        public void Execute(ulong tick, NGameObject.NObject.NField.NSkillPreProcessor.Result result, Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select flyweight)
        {
            Logic.NFeature.IAgent attacker = result.attacker;
            var Relative = flyweight.origin.Relative as NRelative.IRelative;
            // This list lives on result, so suspects built at wave 0 carry over to later waves.
            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect> suspectManager = result.SuspectManager;
            // Scratch list reused for each suspect and cleared after use, so candidates never
            // carry over from one suspect to the next.
            List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data> tempDataList = new List<NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data>();
            // Wave 0 builds the suspects from scratch; any other index reuses the lists left by
            // earlier waves.
            if (0 == flyweight.waveForm.index)
            {
                // Drops any suspects left from earlier calls before rebuilding.
                suspectManager.Clear();
                foreach (Logic.NFeature.NResult.Target.AgentInfo agentInfo in result.target.AgentList)
                {
                    NGameObject.NObject.NField.Agent agent2 = agentInfo.agent.Pair as NGameObject.NObject.NField.Agent;
                    // An agent becomes a suspect origin only if its Pair is a field Agent and its
                    // battler is enabled; others are skipped.
                    if ((agent2 != null) && agent2.LogicAgent.Property.Battler.IsEnable)
                    {
                        var vector = agent2.transform.position;
                        // A hit offset moves the origin by its relative X and Y; for example, an
                        // agent at x 300 with RelativeX 20 gives an origin at x 320.
                        if (null != agentInfo.hitOffset)
                        {
                            vector += new UnityEngine.Vector3((float)agentInfo.hitOffset.RelativeX, (float)agentInfo.hitOffset.RelativeY);
                        }
                        suspectManager.Add(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect(vector, agent2.ActionNew.LookDirection));
                    }
                }
                // Plain target positions become suspects too. Their facing comes from comparing
                // the attacker's x with the position's X through Coordinate.GetDirection.
                foreach (Logic.NFeature.NResult.Target.Position position in result.target.PositionList)
                {
                    bool flag;
                    Coordinate.GetDirection((int)result.target.AttackerPosition.x, position.X, out flag);
                    suspectManager.Add(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect(new UnityEngine.Vector3((float)position.X, (float)position.Y), flag));
                }
                foreach (var suspect in suspectManager)
                {
                    // SelectAll appends the area candidates for this origin and facing into
                    // tempDataList, which the Comparer then orders.
                    NArea.Area.SelectAll(tick, attacker, suspect.position, suspect.direction, flyweight, tempDataList);
                    tempDataList.Sort(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data.Comparer());
                    // Keeps at most twice MaxCount candidates; for example, MaxCount 3 keeps the
                    // first 6 after sorting. With MaxCount 0 the counter starts at 0, goes
                    // negative and never reaches 0, so every candidate is kept.
                    int maxCount = flyweight.origin.MaxCount * 2;
                    
                    foreach (NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data tempData in tempDataList)
                    {
                        suspect.PutTail(tempData);
                        maxCount--;
                        if (0 == maxCount)
                        {
                            break;
                        }
                    }
                    // Cleared here so the next suspect's SelectAll starts from an empty list.
                    tempDataList.Clear();
                }
            }
            else
            {
                // Later waves re-measure each remaining candidate from its agent's current
                // transform position.
                foreach (var suspect in suspectManager)
                {
                    var node = suspect.head;
                    while (null != node)
                    {
                        NGameObject.NObject.NField.Agent agent = node.data.agent.Pair as NGameObject.NObject.NField.Agent;
                        // A node whose Pair is no longer a field Agent is unlinked. Unlink's
                        // return value is taken as the next node, so the walk goes on.
                        if (agent == null)
                        {
                            node = suspect.Unlink(node);
                            continue;
                        }
                        // Distance is measured on x only, between the suspect's origin and the
                        // agent's x plus any hit offset RelativeX.
                        var x = (int)agent.transform.position.x;
                        if (null != node.data.hitOffset)
                        {
                            x += node.data.hitOffset.RelativeX;
                        }
                        int distance;
                        Coordinate.GetDistance((int)suspect.position.x, x, out distance);
                        node.data.distance = distance;
                        tempDataList.Add(node.data);
                        node = node.Next;
                    }
                    // Every remaining node was copied into tempDataList, so the list is emptied
                    // here and rebuilt in Comparer order by PutTail.
                    suspect.head = null;
                    suspect.tail = null;
                    tempDataList.Sort(new NGameObject.NObject.NField.NSkillPreProcessor.Result.Suspect.Data.Comparer());
                    foreach (var data in tempDataList)
                    {
                        suspect.PutTail(data);
                    }
                    tempDataList.Clear();
                }
            }
            // Both paths end here: each suspect's list is walked from its head, and selected nodes
            // become contacts.
            foreach (var suspect in suspectManager)
            {
                bool flag2 = false;
                var node = suspect.head;
                while (null != node)
                {
                    NGameObject.NObject.NField.Agent agent = node.data.agent.Pair as NGameObject.NObject.NField.Agent;
                    // A node whose agent is gone ends the walk for this suspect.
                    if (agent == null)
                    {
                        flag2 = true;
                        break;
                    }
                    // The walk also ends once this suspect's popCount reaches MaxCount.
                    if (suspect.popCount >= flyweight.origin.MaxCount)
                    {
                        flag2 = true;
                        break;
                    }
                    var vector = agent.transform.position;
                    var width = agent.LogicAgent.Property.Actor.Flyweight.Width;
                    var height = agent.LogicAgent.Property.Actor.Flyweight.Height;
                    // A hit offset shifts the position and also replaces the hit box: its Width
                    // and Height are used instead of the actor's.
                    if (null != node.data.hitOffset)
                    {
                        vector.x += node.data.hitOffset.RelativeX;
                        vector.y += node.data.hitOffset.RelativeY;
                        width = node.data.hitOffset.Width;
                        height = node.data.hitOffset.Height;
                    }
                    // Stops at the first node beyond the wave's reach plus half the target's
                    // width, and nodes after it stay linked for a later wave. With toDistance 100
                    // and width 40, distance 120 passes and 121 stops.
                    if (node.data.distance > (flyweight.waveForm.toDistance + (width / 2)))
                    {
                        break;
                    }
                    NArea.IArea area = flyweight.origin.Area as NArea.IArea;
                    NArea.Area.EFourDirection direction = NArea.Area.EFourDirection.Left;
                    // A suspect direction of true maps to Right and false to Left, in the form the
                    // area expects.
                    if (suspect.direction)
                    {
                        direction = NArea.Area.EFourDirection.Right;
                    }
                    // The area decides the hit from the origin, the facing, the measured distance
                    // and the target box.
                    if (area.IsSelected(suspect.position, direction, node.data.distance, vector, width, height, flyweight))
                    {
                        // Scales distance against half the rect width over the wave's time length,
                        // then subtracts the time this wave started at. Integer division
                        // truncates. For example, distance 50, TimeLength 600 and Rect.Width 200
                        // give 50*600/100 = 300; minus fromTimeLength 100, that is 200.
                        int hitDelay = ((node.data.distance * flyweight.origin.WaveForm.TimeLength) / (flyweight.origin.Rect.Width / 2)) - flyweight.waveForm.fromTimeLength;
                        // A negative delay is raised to 0 so the cast to ulong cannot wrap.
                        if (hitDelay < 0)
                        {
                            hitDelay = 0;
                        }
                        var item = new NGameObject.NObject.NField.NSkillPreProcessor.Result.Contact();
                        // The contact lands hitDelay ticks after the current tick.
                        item.tick = tick + ((ulong)hitDelay);
                        item.agent = node.data.agent;
                        item.hitOffset = node.data.hitOffset;
                        result.ContactList.Add(item);
                        // Unlinking the hit node keeps a later wave from hitting it again; Unlink
                        // returns the node to continue from.
                        node = suspect.Unlink(node);
                    }
                    else
                    {
                        // A node the area does not select stays for later waves, and the walk
                        // moves on.
                        node = node.Next;
                    }
                    if (flag2)
                    {
                        suspect.Clear();
                    }
                }
            }
        }
    }
}
