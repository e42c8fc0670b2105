/*
 * Expands '#'-delimited tag names in display text into values from the player or from quest and
 * duty task records. The Static singleton maps tag strings to ITag handlers; Convert splits text
 * on '#' and replaces each segment that exactly matches a key with that handler's GetValue result.
 * Handlers find the Nth passive, process, drop or navigation entry by counting through an
 * enumeration, follow the record's pair to its client-side record and localize its name; when
 * nothing fits they return the tag text itself. PassiveCode and BeforePassiveCode may instead
 * return a quest passive memo, expanded with memo lookup switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NGameProcess.NField.NFunction.NTag
{
    using Language = ClientLogic.Table.NFlyweight.NLanguage.Language;
    using Task = Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;
    using Dummy = Logic.NTable.NFlyweight.NDummy.Dummy;
    using Item = Logic.NTable.NFlyweight.NItem.Item;
    using World = Logic.NTable.NFlyweight.NWorld.World;

    /// <summary>
    /// Ignores both arguments and returns the current player's character name, so the result
    /// depends only on player state, not on the task being shown.
    /// </summary>
    public class UserName : ITag
    {
        public UserName() { }
        public string GetValue(object flyweight, string tag)
        {
            string name = Logic.Static.Entity.User.Property.Player.CharName;
            return name;
        }
    }
    /// <summary>
    /// Resolves the player's job to its client-side job record through the pair reference and
    /// returns that record's localized job name; the flyweight and tag arguments are not read.
    /// </summary>
    public class JobName : ITag
    {
        public JobName() { }
        public string GetValue(object flyweight, string tag)
        {
            ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight flyweightJob = Logic.Static.Entity.User.Property.Player.Job.pair as ClientLogic.Table.NFlyweight.NCharacter.Job.Flyweight;
            string name = Language.Static.Instance.GetMessage(flyweightJob.JobName.Value);
            return name;
        }
    }
    /// <summary>
    /// Returns the player's Level.Level.Index value as a decimal string, for example 15 becomes
    /// "15"; the passed task is not read.
    /// </summary>
    public class UserLevel : ITag
    {
        public UserLevel() { }
        public string GetValue(object flyweight, string tag)
        {
            string level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value.ToString();
            return level;
        }
    }
    /// <summary>
    /// Handles only duty task records, returning the localized name of the world attached to the
    /// task's passive. Any other record type, or a passive with no world, yields the tag text
    /// unchanged.
    /// </summary>
    public class PassiveWorld : ITag
    {
        public PassiveWorld() { }
        public string GetValue(object flyweight, string tag)
        {
			if (flyweight is Logic.NTable.NFlyweight.NDuty.Task.Flyweight)
			{
				Logic.NTable.NFlyweight.NDuty.Task.Flyweight task = flyweight as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
				if (task.Passive.WorldFlyweight == null)
				{
					return tag;
				}
				// The logic-side world record's pair leads to the client world record, whose
				// WorldName goes through the language table to become display text.
				ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldClient = task.Passive.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
				string name = Language.Static.Instance.GetMessage(worldClient.WorldName);
				return name;
			}
            return tag;
        }
    }
    /// <summary>
    /// Names the passive target at a fixed zero-based position among a quest task's passives, or
    /// the world or monster target of a duty task; the position comes from the registry, for
    /// example passive_code_2 is built as PassiveCode(2).
    /// </summary>
    public class PassiveCode : ITag
    {
        /// <summary>
        /// Zero-based index of the passive element to read; only the quest task branch uses it.
        /// </summary>
        private int offset;
        public PassiveCode(int offset)
        {
            this.offset = offset;
        }
		public string GetValue(object flyweight, string tag)
		{
			if (flyweight is Task)
			{
				Task task = flyweight as Task;
				int count = 0;
				// The post-increment compares before counting up, so the element at zero-based
				// position offset matches: with offset 2, counts 0 and 1 are skipped and the third
				// element is used. With fewer elements the loop ends and the tag is returned.
				foreach (Task.PassiveElement passive in task.Passive)
				{
					if (count++ != offset)
					{
						continue;
					}
					ClientLogic.Table.NXml.Quest.Flyweight flyweightQuest = task.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
					string passiveMemo = null;
					System.Collections.Generic.Dictionary<int, string> passiveDictionary = null;
					// A memo text stored for this task's sub index and passive position overrides
					// the data-driven name unless memo lookup is locked. Both dictionary lookups
					// must succeed; a missing sub index or position falls through to the table
					// data.
					if (false == Static.Instance.LockPassiveMemo && flyweightQuest.PassiveMemo.TryGetValue((ushort)task.SubIndex, out passiveDictionary) && passiveDictionary.TryGetValue(offset, out passiveMemo))
					{
						// The memo may itself contain tags, so it is expanded against the same
						// task with memo lookup locked, which keeps tags inside the memo from
						// reaching for memos again.
						passiveMemo = Static.Instance.ConvertWithoutPassiveMemo(task, passiveMemo);
						return passiveMemo;
					}

					// Monster passives name the single monster when Flyweight is set; otherwise
					// they draw from FlyweightList.
					if (passive.eSort == Task.EPassive.Monster)
					{
						if (passive.Flyweight != null)
						{
							Dummy.BinaryFlyweight dummy = passive.Flyweight as Dummy.BinaryFlyweight;
							ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
							string name = Language.Static.Instance.GetMessage(dummyClient.Language);
							return name;
						}
						else
						{
							// Returns inside the first loop pass, so only the first monster in the
							// list is named; an empty list skips the loop.
							System.Text.StringBuilder builder = new System.Text.StringBuilder();
							foreach (object flyweightElementPassive in passive.FlyweightList)
							{
								Dummy.BinaryFlyweight dummy = flyweightElementPassive as Dummy.BinaryFlyweight;
								ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
								string dummyName = Language.Static.Instance.GetMessage(dummyClient.Language);
								builder.Append(dummyName);
								return builder.ToString();
							}

						}
						// Reached only when the monster list is empty: quests whose Event is not
						// Null show the generic event-monster message.
						if (task.Quest.Event.Null == false)
						{
							return Language.Static.Instance.GetMessage("QuestNavigation_EventMonster");
						}
					}
					// Any passive whose target is an item, whatever its sort, shows the item's
					// localized name. A matched element that fits none of these cases lets the
					// loop run out, and the tag is returned.
					if (passive.Flyweight is Item.BinaryFlyweight)
					{
						Item.BinaryFlyweight item = passive.Flyweight as Item.BinaryFlyweight;
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						string name = Language.Static.Instance.GetMessage(itemClient.Language);
						return name;
					}
				}
			}
			else if (flyweight is Logic.NTable.NFlyweight.NDuty.Task.Flyweight)
			{
				// Duty tasks carry one passive target, so offset plays no part here; a world
				// target gives the world name, a monster target gives the monster name, and any
				// other target gives the tag.
				Logic.NTable.NFlyweight.NDuty.Task.Flyweight task = flyweight as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
				if (task.Passive.TargetFlyweight is Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight)
				{
					Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = task.Passive.TargetFlyweight as Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight;
					ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldClient = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
					string name = Language.Static.Instance.GetMessage(worldClient.WorldName);
					return name;
				}
				else if (task.Passive.TargetFlyweight is Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight)
				{
					Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = task.Passive.TargetFlyweight as Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight;
					ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
					string name = Language.Static.Instance.GetMessage(dummyClient.Language);
					return name;
				}

			}
			return tag;
		}
    }
    /// <summary>
    /// Shows the Count of the passive at position offset as a string; for a duty task it shows its
    /// single passive count regardless of offset. Other record types, or an offset past the last
    /// passive, return the tag.
    /// </summary>
    public class PassiveCount : ITag
    {
        private int offset;
        public PassiveCount(int offset)
        {
            this.offset = offset;
        }
        public string GetValue(object flyweight, string tag)
        {
			if (flyweight is Task)
			{
                Task task = flyweight as Task;
                int count = 0;
                foreach (Task.PassiveElement passive in task.Passive)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    return passive.Count.ToString();
                }
			}
			else if (flyweight is Logic.NTable.NFlyweight.NDuty.Task.Flyweight)
			{
				Logic.NTable.NFlyweight.NDuty.Task.Flyweight task = flyweight as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
				return task.Passive.Count.Value.ToString();
			}

            return tag;
        }
    }
    /// <summary>
    /// Names the item or monster attached to the process element at position offset of a quest
    /// task; an element without a target, a target of another type, an offset past the end, or a
    /// non-quest record all return the tag.
    /// </summary>
    public class ProcessCode : ITag
    {
        private int offset;
        public ProcessCode(int offset)
        {
            this.offset = offset;
        }
        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                int count = 0;
                foreach (Task.PassiveElement process in task.Process)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    if (process.Flyweight == null)
                    {
                        return tag;
                    }
                    else if (process.Flyweight is Item.BinaryFlyweight)
                    {
                        Item.BinaryFlyweight item = process.Flyweight as Item.BinaryFlyweight;
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(itemClient.Language);
                        return name;
                    }
                    else if (process.Flyweight is Dummy.BinaryFlyweight)
                    {
                        Dummy.BinaryFlyweight dummy = process.Flyweight as Dummy.BinaryFlyweight;
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                        return name;
                    }
                }
                return tag;
            }
            return tag;
        }
    }
    /// <summary>
    /// Returns the Count of the process element at position offset as a string, or the tag when the
    /// record is not a quest task or there are fewer elements.
    /// </summary>
    public class ProcessCount : ITag
    {
        private int offset;
        public ProcessCount(int offset)
        {
            this.offset = offset;
        }
        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                int count = 0;
                foreach (Task.PassiveElement process in task.Process)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    return process.Count.ToString();
                }
            }
            return tag;
        }
    }
    /// <summary>
    /// Names one monster from a quest task's drop groups, picked by two zero-based positions:
    /// dropOffset chooses the drop group and dummyOffset the monster within it, so drop_dummy_1_2
    /// reads the third monster of the second group.
    /// </summary>
    public class DropDummy : ITag
    {
        private int dropOffset;
        private int dummyOffset;
        public DropDummy(int dropOffset, int dummyOffset)
        {
            this.dropOffset = dropOffset;
            this.dummyOffset = dummyOffset;
        }

        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                // Exits early when the group position is out of range: with 2 drop groups,
                // dropOffset 2 fails because 2 <= 2, and the tag is returned.
                if (task.Drop.Count <= this.dropOffset)
                {
                    return tag;
                }
                int count = 0;
                foreach (Task.DropElement drop in task.Drop)
                {
                    if (count++ != dropOffset)
                    {
                        continue;
                    }
                    // The inner walk uses the same post-increment match over the chosen group's
                    // monsters.
                    int dummyCount = 0;
                    foreach (Task.DropElement.DummyElement dummy in drop.Dummy)
                    {
                        if(dummyCount++ != dummyOffset)
                        {
                            continue;
                        }
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.Code.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                        return name;
                    }
                    // Reached when the group has fewer monsters than dummyOffset + 1: quests with
                    // an event show the generic event-monster message, others hit break and return
                    // the tag.
                    if(task.Quest.Event.Null == false)
                    {
                        return Language.Static.Instance.GetMessage("QuestNavigation_EventMonster");
                    }
                    break;
                }
            }
            return tag;
        }
    }

    /// <summary>
    /// Names the monster referenced by the quest task's active part, or returns the tag when that
    /// reference is null or the record is not a quest task.
    /// </summary>
    public class ActiveDummyCurrent : ITag
    {
        public ActiveDummyCurrent() { }

        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.Active.DummyCode == null)
                {
                    return tag;
                }
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = task.Active.DummyCode.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                return name;
            }
            return tag;
        }
    }
    /// <summary>
    /// Works like ActiveDummyCurrent but reads the following task; a missing next task and a next
    /// task without an active monster both return the tag, tested in that order so NextTask is
    /// non-null before it is dereferenced.
    /// </summary>
    public class ActiveDummyNext : ITag
    {
        public ActiveDummyNext() { }

        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.NextTask == null || task.NextTask.Active.DummyCode == null)
                {
                    return tag;
                }
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = task.NextTask.Active.DummyCode.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                return name;
            }
            return tag;
        }
    }

    /// <summary>
    /// Names the world at position offset in the quest task's navigation list; navigation flagged
    /// Null, too few worlds, or a non-quest record return the tag. The registry holds positions 0
    /// through 5.
    /// </summary>
    public class NavigationWorld : ITag
    {
        private int offset;
        public NavigationWorld(int offset)
        {
            this.offset = offset;
        }

        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.Navigation.Null)
                {
                    return tag;
                }
                int count = 0;
                foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world in task.Navigation.World)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldClient = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                    return Language.Static.Instance.GetMessage(worldClient.WorldName);
                }
            }
            return tag;
        }
    }



    /// <summary>
    /// Drop-group monster lookup as in DropDummy, applied to the task before this one. It has no
    /// up-front group count check and no event fallback: an out-of-range group or monster position
    /// ends at the tag.
    /// </summary>
    public class BeforeDropDummy : ITag
    {
        private int dropOffset;
        private int dummyOffset;
        public BeforeDropDummy(int dropOffset, int dummyOffset)
        {
            this.dropOffset = dropOffset;
            this.dummyOffset = dummyOffset;
        }
        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.BeforeTask == null)
                {
                    return tag;
                }
                int count = 0;
                foreach (Task.DropElement drop in task.BeforeTask.Drop)
                {
                    if (count++ != dropOffset)
                    {
                        continue;
                    }
                    int dummyCount = 0;
                    foreach (Task.DropElement.DummyElement dummy in drop.Dummy)
                    {
                        if (dummyCount++ != dummyOffset)
                        {
                            continue;
                        }
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.Code.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                        return name;
                    }
                    // Only the chosen group is examined; break skips the remaining groups.
                    break;
                }
            }
            return tag;
        }
    }

    /// <summary>
    /// Passive naming as in PassiveCode, applied to the previous task. The memo is looked up in the
    /// previous task's quest under BeforeSubIndex and expanded against the previous task, so its
    /// tags resolve in that task's context.
    /// </summary>
    public class BeforePassiveCode : ITag
    {
        private int offset;
        public BeforePassiveCode(int offset)
        {
            this.offset = offset;
        }
        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.BeforeTask == null)
                {
                    return tag;
                }
                int count = 0;
                foreach (Task.PassiveElement passive in task.BeforeTask.Passive)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    ClientLogic.Table.NXml.Quest.Flyweight flyweightQuest = task.BeforeTask.Quest.pair as ClientLogic.Table.NXml.Quest.Flyweight;
                    string passiveMemo = null;
                    System.Collections.Generic.Dictionary<int, string> passiveDictionary = null;
                    if (false == Static.Instance.LockPassiveMemo && flyweightQuest.PassiveMemo.TryGetValue((ushort)task.BeforeSubIndex, out passiveDictionary) && passiveDictionary.TryGetValue(offset, out passiveMemo))
                    {
                        passiveMemo = Static.Instance.ConvertWithoutPassiveMemo(task.BeforeTask, passiveMemo);
                        return passiveMemo;
                    }

                    // Here the item check is an else-if, so it runs only for non-monster passives,
                    // and there is no event-monster fallback; an unmatched element reaches break
                    // and yields the tag.
                    if (passive.eSort == Task.EPassive.Monster)
                    {
                        if (passive.Flyweight != null)
                        {
                            Dummy.BinaryFlyweight dummy = passive.Flyweight as Dummy.BinaryFlyweight;
                            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                            string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                            return name;
                        }
                        else
                        {
                            System.Text.StringBuilder builder = new System.Text.StringBuilder();
                            foreach (object flyweightElementPassive in passive.FlyweightList)
                            {
                                Dummy.BinaryFlyweight dummy = flyweightElementPassive as Dummy.BinaryFlyweight;
                                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                                string dummyName = Language.Static.Instance.GetMessage(dummyClient.Language);
                                builder.Append(dummyName);
                                return builder.ToString();
                            }

                        }
                    }
                    else if (passive.Flyweight is Item.BinaryFlyweight)
                    {
                        Item.BinaryFlyweight item = passive.Flyweight as Item.BinaryFlyweight;
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(itemClient.Language);
                        return name;
                    }
                    break;
                }
                return tag;
            }
            return tag;
        }
    }
    /// <summary>
    /// Process naming as in ProcessCode, applied to the task before this one; a missing previous
    /// task returns the tag before any lookup.
    /// </summary>
    public class BeforeProcessCode : ITag
    {
        private int offset;
        public BeforeProcessCode(int offset)
        {
            this.offset = offset;
        }
        public string GetValue(object flyweight, string tag)
        {
            if (flyweight is Task)
            {
                Task task = flyweight as Task;
                if (task.BeforeTask == null)
                {
                    return tag;
                }
                int count = 0;
                foreach (Task.PassiveElement process in task.BeforeTask.Process)
                {
                    if (count++ != offset)
                    {
                        continue;
                    }
                    if (process.Flyweight == null)
                    {
                        return tag;
                    }
                    else if (process.Flyweight is Item.BinaryFlyweight)
                    {
                        Item.BinaryFlyweight item = process.Flyweight as Item.BinaryFlyweight;
                        ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(itemClient.Language);
                        return name;
                    }
                    else if (process.Flyweight is Dummy.BinaryFlyweight)
                    {
                        Dummy.BinaryFlyweight dummy = process.Flyweight as Dummy.BinaryFlyweight;
                        ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyClient = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                        string name = Language.Static.Instance.GetMessage(dummyClient.Language);
                        return name;
                    }
                }
                return tag;
            }
            return tag;
        }
    }



    /// <summary>
    /// Process-wide registry and expander; its single instance, reached through Instance, owns both
    /// the tag table and the memo lock flag that PassiveCode and BeforePassiveCode read.
    /// </summary>
    public class Static
    {
        /// <summary>
        /// Maps exact tag strings to handlers; matching is whole-segment and case-sensitive, since
        /// a Dictionary keyed by string uses ordinal comparison by default.
        /// </summary>
        private Dictionary<string, ITag> tagContainer = new Dictionary<string, ITag>();
        public Dictionary<string, ITag> TagContainer{ get{ return this.tagContainer; } }
        /// <summary>
        /// When true, PassiveCode and BeforePassiveCode skip quest passive memos and build names
        /// from table data; ConvertWithoutPassiveMemo sets it around a nested expansion.
        /// </summary>
        public bool LockPassiveMemo { get; set; }
        /// <summary>
        /// Registers every supported key. Positions cover 0 to 3 for passives and processes, 0 to 3
        /// by 0 to 2 for drop groups and monsters, and 0 to 5 for navigation worlds; a key outside
        /// these, such as passive_code_4, is not registered and passes through as text.
        /// Dictionary.Add throws on a duplicate key, so each new key must be unique.
        /// </summary>
        public Static()
        {
            this.tagContainer.Add("user_name", new UserName());
            this.tagContainer.Add("job_name", new JobName());
            this.tagContainer.Add("user_level", new UserLevel());
            this.tagContainer.Add("passive_world", new PassiveWorld());
            // The unsuffixed passive_code and passive_count keys are aliases for position 0, each
            // with its own handler instance.
            this.tagContainer.Add("passive_code", new PassiveCode(0));
            this.tagContainer.Add("passive_count", new PassiveCount(0));
            this.tagContainer.Add("passive_code_0", new PassiveCode(0));
            this.tagContainer.Add("passive_code_1", new PassiveCode(1));
            this.tagContainer.Add("passive_code_2", new PassiveCode(2));
            this.tagContainer.Add("passive_code_3", new PassiveCode(3));
            this.tagContainer.Add("passive_count_0", new PassiveCount(0));
            this.tagContainer.Add("passive_count_1", new PassiveCount(1));
            this.tagContainer.Add("passive_count_2", new PassiveCount(2));
            this.tagContainer.Add("passive_count_3", new PassiveCount(3));
            this.tagContainer.Add("process_code_0", new ProcessCode(0));
            this.tagContainer.Add("process_code_1", new ProcessCode(1));
            this.tagContainer.Add("process_code_2", new ProcessCode(2));
            this.tagContainer.Add("process_code_3", new ProcessCode(3));
            this.tagContainer.Add("process_count_0", new ProcessCount(0));
            this.tagContainer.Add("process_count_1", new ProcessCount(1));
            this.tagContainer.Add("process_count_2", new ProcessCount(2));
            this.tagContainer.Add("process_count_3", new ProcessCount(3));
            this.tagContainer.Add("drop_dummy_0_0", new DropDummy(0, 0));
            this.tagContainer.Add("drop_dummy_0_1", new DropDummy(0, 1));
            this.tagContainer.Add("drop_dummy_0_2", new DropDummy(0, 2));
            this.tagContainer.Add("drop_dummy_1_0", new DropDummy(1, 0));
            this.tagContainer.Add("drop_dummy_1_1", new DropDummy(1, 1));
            this.tagContainer.Add("drop_dummy_1_2", new DropDummy(1, 2));
            this.tagContainer.Add("drop_dummy_2_0", new DropDummy(2, 0));
            this.tagContainer.Add("drop_dummy_2_1", new DropDummy(2, 1));
            this.tagContainer.Add("drop_dummy_2_2", new DropDummy(2, 2));
            this.tagContainer.Add("drop_dummy_3_0", new DropDummy(3, 0));
            this.tagContainer.Add("drop_dummy_3_1", new DropDummy(3, 1));
            this.tagContainer.Add("drop_dummy_3_2", new DropDummy(3, 2));
            this.tagContainer.Add("active_dummy_current", new ActiveDummyCurrent());
            this.tagContainer.Add("active_dummy_next", new ActiveDummyNext());
            this.tagContainer.Add("before_passive_code_0", new BeforePassiveCode(0));
            this.tagContainer.Add("before_passive_code_1", new BeforePassiveCode(1));
            this.tagContainer.Add("before_passive_code_2", new BeforePassiveCode(2));
            this.tagContainer.Add("before_passive_code_3", new BeforePassiveCode(3));
            this.tagContainer.Add("before_process_code_0", new BeforeProcessCode(0));
            this.tagContainer.Add("before_process_code_1", new BeforeProcessCode(1));
            this.tagContainer.Add("before_process_code_2", new BeforeProcessCode(2));
            this.tagContainer.Add("before_process_code_3", new BeforeProcessCode(3));
            this.tagContainer.Add("before_drop_dummy_0_0", new BeforeDropDummy(0, 0));
            this.tagContainer.Add("before_drop_dummy_0_1", new BeforeDropDummy(0, 1));
            this.tagContainer.Add("before_drop_dummy_0_2", new BeforeDropDummy(0, 2));
            this.tagContainer.Add("before_drop_dummy_1_0", new BeforeDropDummy(1, 0));
            this.tagContainer.Add("before_drop_dummy_1_1", new BeforeDropDummy(1, 1));
            this.tagContainer.Add("before_drop_dummy_1_2", new BeforeDropDummy(1, 2));
            this.tagContainer.Add("before_drop_dummy_2_0", new BeforeDropDummy(2, 0));
            this.tagContainer.Add("before_drop_dummy_2_1", new BeforeDropDummy(2, 1));
            this.tagContainer.Add("before_drop_dummy_2_2", new BeforeDropDummy(2, 2));
            this.tagContainer.Add("before_drop_dummy_3_0", new BeforeDropDummy(3, 0));
            this.tagContainer.Add("before_drop_dummy_3_1", new BeforeDropDummy(3, 1));
            this.tagContainer.Add("before_drop_dummy_3_2", new BeforeDropDummy(3, 2));
            this.tagContainer.Add("navigation_world_0", new NavigationWorld(0));
            this.tagContainer.Add("navigation_world_1", new NavigationWorld(1));
            this.tagContainer.Add("navigation_world_2", new NavigationWorld(2));
            this.tagContainer.Add("navigation_world_3", new NavigationWorld(3));
            this.tagContainer.Add("navigation_world_4", new NavigationWorld(4));
            this.tagContainer.Add("navigation_world_5", new NavigationWorld(5));
        }
        /// <summary>
        /// Created by the static field initializer, so the registry is filled before Instance
        /// returns it.
        /// </summary>
        private static Static instance = new Static();
        /// <summary>
        /// Sets the lock, expands, then clears the lock; the flag ends false whatever its earlier
        /// value.
        /// </summary>
        public string ConvertWithoutPassiveMemo(object flyweight, string inputText)
        {
            this.LockPassiveMemo = true;
            string output = this.Convert(flyweight, inputText);
            this.LockPassiveMemo = false;
            return output;
        }
        /// <summary>
        /// Splitting on '#' drops every '#' from the output: "Hi #user_name#!" splits into "Hi ",
        /// "user_name" and "!", and a player named Ann yields "Hi Ann!". Segments that are not
        /// keys, ordinary text included, are copied unchanged.
        /// </summary>
        public string Convert(object flyweight, string inputText)
        {
            string[] inputSegment = inputText.Split('#');
            // Text with no '#', including an empty string, gives a single segment and is returned
            // as is without any lookup.
            if (inputSegment.Length <= 1)
            {
                return inputText;
            }
            System.Text.StringBuilder mStringBuilder = new System.Text.StringBuilder();
            foreach (string tag in inputSegment)
            {
                ITag temp = null;
                // Lookups go through the shared Instance, so every caller sees the same registry.
                Static.Instance.TagContainer.TryGetValue(tag, out temp);
                if (temp == null)
                {
                    mStringBuilder.Append(tag);
                }
                else
                {
                    // The segment itself is passed as the tag, so a handler can fall back to
                    // echoing the key.
                    mStringBuilder.Append(temp.GetValue(flyweight, tag));
                }
            }
            return mStringBuilder.ToString();
        }
        /// <summary>
        /// Single shared access point for the registry and its memo lock.
        /// </summary>
        public static Static Instance { get { return instance; } }
    }
}
