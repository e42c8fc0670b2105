/*
 * Holds client-side state for the skill being prepared: the open Skill, hits grouped under sorted
 * ulong keys, limited attack shots, priority area targets, a charge command and time-slow data.
 * OpenSkill and CloseSkill both clear the priority targets and the charge command, so these do not
 * carry over from one skill to the next. Separately, InsertTimeLimit records, per skill index, the
 * end ticks of activations still running and refuses a new activation once maxCount of them
 * overlap. That record survives OpenSkill and CloseSkill and is emptied only by ClearTimeLimit.
 */
using system = System;

namespace NGameObject.NObject.NField
{
    public class SkillPreProcessor
    {
        bool active = true;

        system::Collections.Generic.Dictionary<ushort, system::Collections.Generic.List<ulong>> timeLimitTree = new system::Collections.Generic.Dictionary<ushort, system::Collections.Generic.List<ulong>>();

        public SkillPreProcessor()
        {
            this.active = true;
            this.Skill = null;
            // SortedList keeps hit lists ordered by their ulong key in ascending order.
            this.HitManager = new system::Collections.Generic.SortedList<ulong, system::Collections.Generic.List<NSkillPreProcessor.Result.Hit>>();
            this.LimitedAttackShotList = new system::Collections.Generic.List<NSkillPreProcessor.Result.LimitedAttackShot>();
            this.PriorityAreaTarget = new system::Collections.Generic.Dictionary<uint, Logic.NFeature.NResult.Target.AgentInfo>();
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  public.
        ///////////////////////////////////////////////////////////////////////////////////////
        public bool Active
        {
            get
            {
                // While Common.IsAI reports the field's PC as AI, Active reads false whatever was
                // last assigned; the stored flag matters only otherwise.
                var @field = Static.Instance.Field;
                if (NGameProcess.NField.NFunction.NAction.Common.IsAI(@field.PC))
                    return false;
                    
                return this.active;
            }
            set
            {
                this.active = value;
            }
        }
        public NSkillPreProcessor.Skill Skill { get; private set; }
        public system::Collections.Generic.SortedList<ulong, system::Collections.Generic.List<NSkillPreProcessor.Result.Hit>> HitManager { get; private set; }
        public system::Collections.Generic.List<NSkillPreProcessor.Result.LimitedAttackShot> LimitedAttackShotList { get; private set; }
        public system::Collections.Generic.Dictionary<uint, Logic.NFeature.NResult.Target.AgentInfo> PriorityAreaTarget { get; private set; }
        public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command ChargeCommand { get; set; }

        public TTimeSlow TimeSlow { get; set; }
        public bool UseSkillDistanceInAir { get; set; }

        public void OpenSkill(NSkillPreProcessor.Skill skill)
        {
            this.Skill = skill;
            this.PriorityAreaTarget.Clear();
            this.ChargeCommand = null;
        }

        public void CloseSkill()
        {
            this.ChargeCommand = null;
            this.Skill = null;
            this.PriorityAreaTarget.Clear();
        }

        public void ChangeTarget(Logic.NFeature.NResult.Target target)
        {
            // Does nothing while Active is false, which includes the AI case, or when no skill is
            // open.
            if (Active == false)
                return;
                
            if (this.Skill == null)
                return;
                
            this.Skill.target = target;
            // The result held by the skill state is retargeted as well, but only when both the
            // state and its result exist.
            if (null != this.Skill.state && null != this.Skill.state.result)
                this.Skill.state.result.target = target;
        }

        public void SetPriorityAreaTarget(Logic.NFeature.NResult.Target target)
        {
            this.PriorityAreaTarget.Clear();
            foreach (var info in target.AgentList)
            {
                // Keyed by each agent's Handle; Dictionary.Add throws if two entries in AgentList
                // share the same handle.
                this.PriorityAreaTarget.Add(info.agent.Handle, info);
            }
        }

        //! ret : true: 발동할 수 있다. false: 발동할 수 없다.
        public bool InsertTimeLimit(ulong curTick, Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight, int maxCount, ulong endTick)
        {
            //! 겹치기 방지.( 무한정 )
            if (0 >= maxCount)
                return false;

            system::Collections.Generic.List<ulong> tickList = null;
            // First activation of this skill index: record its end tick and allow it, so with any
            // positive maxCount the first call always returns true.
            if (false == this.timeLimitTree.TryGetValue(skillFlyweight.Index, out tickList))
            {
                //! 처음 발동했다.

                //! 기록해둔다.
                tickList = new system::Collections.Generic.List<ulong>();
                {
                    //! 스킬이 종료하는 시간을 적어두자.
                    tickList.Add(endTick);
                }
                {
                    this.timeLimitTree.Add(skillFlyweight.Index, tickList);
                }
                
                return true;
            }

            //! 기존 기록에서 이미 끝난 기록들은 지워버리자.
            {
                // Keeps only end ticks strictly later than curTick, so an entry equal to curTick
                // counts as finished. Example: list {100, 250} with curTick 200 leaves {250}.
                var newList = new system::Collections.Generic.List<ulong>();
                foreach (var item in tickList)
                {
                    if (curTick < item)
                    {
                        newList.Add(item);
                    }
                }
                // The contents are replaced in place, so the list stored in timeLimitTree stays
                // the same object.
                tickList.Clear();
                tickList.AddRange(newList);
            }

            // Example: with maxCount 2 and one live entry, 2 > 1, so endTick is added and true is
            // returned. With two live entries, 2 > 2 fails and false is returned without recording
            // anything.
            if (maxCount > tickList.Count)
            {
                tickList.Add(endTick);
                return true;
            }

            //! limit count를 넘기 때문에 사용불가.
            return false;
        }

        /// <summary>
        /// Forgets every skill's running activations, so the next InsertTimeLimit for any index
        /// takes the first-activation path.
        /// </summary>
        public void ClearTimeLimit()
        {
            this.timeLimitTree.Clear();
        }

        ///////////////////////////////////////////////////////////////////////////////////////
        //  inner class.
        ///////////////////////////////////////////////////////////////////////////////////////
        public class TTimeSlow
        {
            /// <summary>
            /// Only carries two tick values; nothing in this class reads or writes them.
            /// </summary>
            public TTimeSlow() { }

            ///////////////////////////////////////////////////////////////////////////////////////
            //  public.
            ///////////////////////////////////////////////////////////////////////////////////////
            public ulong FakeTick { get; set; }
            public ulong LastUpdateTick { get; set; }
        } 
    }
}
