namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using SkillFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
    using StateElement = Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement;
    using ResultFlyweight = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight;
    using Command = Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command;
    using Target = Logic.NFeature.NResult.Target;
    using PreSkill = NGameObject.NObject.NField.NSkillPreProcessor.Skill;
    using PreResult = NGameObject.NObject.NField.NSkillPreProcessor.Result;

    /// <summary>
    /// Plays the player's own skill on the client before the server answers: the skill's states
    /// run one after another on the player (their actions from the server are not taken while
    /// the pre-processor is active), and each state's result commands are queued by tick in
    /// SkillPreProcessor.HitManager, where Update runs their selecter and calculater strategies.
    /// </summary>
    public static class SkillPreProcess
    {
        private static NGameObject.NObject.NField.SkillPreProcessor Processor
        {
            get { return NGameObject.NObject.Static.Instance.Field.SkillPreProcessor; }
        }

        // With the AttackSpeed option a length of the sub column, when set, replaces the normal one.
        private static int Length(int normal, int sub)
        {
            bool attackSpeed = Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AttackSpeed);
            return (attackSpeed && 0 <= sub) ? sub : normal;
        }

        /// <summary>
        /// The mana the skill needs, in permill of the maximum when the table says so.
        /// </summary>
        public static bool CheckNeedMana(SkillFlyweight flyweight)
        {
            if (flyweight.Active.Null)
                return true;

            long need = flyweight.Active.NeedMana;
            if (flyweight.Active.UseNeedManaPermill)
                need = (long)Logic.Static.Entity.User.Property.Battler.Result.MaxMana * need / 1000;
            return Logic.Static.Entity.User.Property.Actor.Mana >= need;
        }

        /// <summary>
        /// Whether the player's state lets the skill start at the given state: alive, in the air
        /// only for jump skills, in a town only for town skills, and with the health the state
        /// asks for.
        /// </summary>
        public static bool CheckValidState(SkillFlyweight flyweight, int order)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive active = flyweight.Active;
            if (active.Null || order >= active.State.Count)
                return false;

            NGameObject.NObject.NField.Agent pc = field.PC;
            if (pc.ActionNew.IsDead)
                return false;
            if (pc.ActionNew.Stock.Jump.IsJumping && false == active.Jump)
                return false;
            if (field.World.Flyweight.Town && false == active.TownArea)
                return false;

            long needHealth = active.NeedHealth + active.State[order].NeedHealth;
            return Logic.Static.Entity.User.Property.Actor.Health64 > needHealth;
        }

        /// <summary>
        /// Starts the skill from the state at order. input tells a skill the player pressed, whose
        /// held direction keys choose the side of a sweeping skill; keepOn counts one more use of
        /// the skill already running instead of starting it again.
        /// </summary>
        public static void Execute(SkillFlyweight useFlyweight, SkillFlyweight skillFlyweight, Target target, int order, bool input, bool keepOn)
        {
            NGameObject.NObject.NField.SkillPreProcessor processor = Processor;
            if (false == processor.Active || useFlyweight.Active.Null || order >= useFlyweight.Active.State.Count)
                return;

            if (keepOn && null != processor.Skill && processor.Skill.flyweight == useFlyweight)
            {
                ++processor.Skill.KeepOnUseCount;
                return;
            }

            ulong tick = Logic.Static.Entity.ServerTick;
            Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.TimeLimitSub timeLimit = useFlyweight.Active.TimeLimit;
            if (false == timeLimit.Null && false == processor.InsertTimeLimit(tick, skillFlyweight, timeLimit.MaxCount, tick + (ulong)timeLimit.TimeLength))
                return;

            PreSkill skill = new PreSkill();
            skill.startTick = tick;
            skill.flyweight = useFlyweight;
            skill.target = target;
            if (input)
            {
                NGameObject.NObject.NField.Toggle toggle = NGameObject.NObject.Static.Instance.Field.Toggle;
                skill.ChoiceLeft = toggle.Left;
                skill.ChoiceRight = toggle.Right;
            }

            // The states from order on, chained in table order.
            PreSkill.State prev = null;
            for (int i = order; i < useFlyweight.Active.State.Count; ++i)
            {
                PreSkill.State state = new PreSkill.State();
                state.flyweight = useFlyweight.Active.State[i];
                state.repeatCount = state.flyweight.RepeatCount;
                state.skill = skill;
                state.prev = prev;
                if (null == prev)
                    skill.state = state;
                else
                    prev.next = state;
                prev = state;
            }

            processor.OpenSkill(skill);
            StartState(skill.state, tick);
        }

        // The state plays on the player and queues its result's commands from the given tick.
        private static void StartState(PreSkill.State state, ulong tick)
        {
            PreSkill skill = state.skill;
            state.run = true;
            state.startTick = tick;
            skill.StateIngCount = 0;

            int order = skill.flyweight.Active.State.IndexOf(state.flyweight);
            Logic.NTable.NFlyweight.NBattle.Activator.BinaryFlyweight activator = state.flyweight.Activator;
            ulong endTick = tick + (ulong)Length(activator.TotalTimeLength, activator.SubTotalTimeLength);

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.NProperty.NAction.NExtra.Skill stock = new Logic.NFeature.NProperty.NAction.NExtra.Skill();
            stock.FromTick = tick;
            stock.EndTick = endTick;
            stock.Index = skill.flyweight.Index;
            stock.Order = (byte)order;
            stock.MarkerHandle = field.AllocateMarker();
            Action.SetExtra(field.PC, stock);

            if (null == state.flyweight.Result)
                return;
            state.result = NewResult(state, state.flyweight.Result, skill.target);
            Schedule(tick, state.result);
        }

        private static PreResult NewResult(PreSkill.State state, ResultFlyweight flyweight, Target target)
        {
            PreResult result = new PreResult();
            result.attacker = Logic.Static.Entity.User;
            result.skillState = state;
            result.flyweight = flyweight;
            result.target = target;
            return result;
        }

        // Every command of the result is queued at the tick it acts.
        private static void Schedule(ulong tick, PreResult result)
        {
            SortedList<ulong, List<PreResult.Hit>> hitManager = Processor.HitManager;
            foreach (Command command in result.flyweight.CommandList)
            {
                PreResult.Hit hit = new PreResult.Hit();
                hit.tick = tick + (ulong)Length(command.timeLength, command.subTimeLength);
                hit.flyweight = command;
                hit.result = result;

                List<PreResult.Hit> list;
                if (false == hitManager.TryGetValue(hit.tick, out list))
                {
                    list = new List<PreResult.Hit>();
                    hitManager.Add(hit.tick, list);
                }
                list.Add(hit);
            }
        }

        /// <summary>
        /// A result that follows another (a projectile landing, a later wave) acts from tick on.
        /// </summary>
        public static void RegistResult(ulong tick, ResultFlyweight flyweight, Target target)
        {
            if (null == flyweight)
                return;
            PreSkill skill = Processor.Skill;
            Schedule(tick, NewResult(null == skill ? null : skill.state, flyweight, target));
        }

        /// <summary>
        /// A shot that hits at most limitHitCount of its targets when it lands at endTick; it is
        /// kept in flight until then.
        /// </summary>
        public static void RegistLimitedAttackResult(ulong fromTick, ulong endTick, Target target, PreResult fromResult, ResultFlyweight flyweight, int limitHitCount, int fromX, int fromY, int toX, int toY, ushort shotEffect, ushort resultEffect, uint markerHandle)
        {
            PreResult.LimitedAttackShot shot = new PreResult.LimitedAttackShot();
            shot.fromTick = fromTick;
            shot.endTick = endTick;
            shot.fromResult = fromResult;
            shot.target = target;
            shot.flyweight = flyweight;
            shot.limitHitCount = limitHitCount;
            shot.fromX = fromX;
            shot.fromY = fromY;
            shot.toX = toX;
            shot.toY = toY;
            shot.shotEffect = shotEffect;
            shot.resultEffect = resultEffect;
            shot.markerHandle = markerHandle;
            Processor.LimitedAttackShotList.Add(shot);

            if (0 <= limitHitCount && target.AgentList.Count > limitHitCount)
                target.AgentList.RemoveRange(limitHitCount, target.AgentList.Count - limitHitCount);
            RegistResult(endTick, flyweight, target);
        }

        /// <summary>
        /// The next wave of a curved wave shot: its attacker position is raised by the height the
        /// wave climbed (diffSize), unless the wave wrapped around the terrain.
        /// </summary>
        public static void RegistCurvedResult(ulong tick, ResultFlyweight flyweight, Target target, int diffSize, bool wrap)
        {
            if (false == wrap)
                target.AttackerPosition.y += diffSize;
            RegistResult(tick, flyweight, target);
        }

        /// <summary>
        /// Every frame: the running state ends or repeats, and the commands whose tick has come run
        /// their selecter and then their calculater.
        /// </summary>
        public static void Update()
        {
            NGameObject.NObject.NField.SkillPreProcessor processor = Processor;
            ulong tick = Logic.Static.Entity.ServerTick;

            PreSkill skill = processor.Skill;
            if (null != skill && null != skill.state)
            {
                PreSkill.State state = skill.state;
                Logic.NTable.NFlyweight.NBattle.Activator.BinaryFlyweight activator = state.flyweight.Activator;
                ulong endTick = state.startTick + (ulong)Length(activator.TotalTimeLength, activator.SubTotalTimeLength);
                if (endTick <= tick)
                {
                    ++skill.StateIngCount;
                    if (skill.StateIngCount < state.repeatCount)
                    {
                        int count = skill.StateIngCount;
                        StartState(state, endTick);
                        skill.StateIngCount = count;
                    }
                    else if (null != state.next)
                    {
                        skill.state = state.next;
                        StartState(skill.state, endTick);
                    }
                    else
                    {
                        CloseSkill();
                    }
                }
            }

            processor.LimitedAttackShotList.RemoveAll(shot => shot.endTick <= tick);

            SortedList<ulong, List<PreResult.Hit>> hitManager = processor.HitManager;
            while (0 < hitManager.Count && hitManager.Keys[0] <= tick)
            {
                List<PreResult.Hit> list = hitManager.Values[0];
                hitManager.RemoveAt(0);
                foreach (PreResult.Hit hit in list)
                {
                    Command command = hit.flyweight;
                    NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter selecter = command.select.origin.Type as NStrategy.NSkillPreProcess.NHit.NSelecter.ISelecter;
                    if (null != selecter)
                        selecter.Execute(hit.tick, hit.result, command.select);

                    NStrategy.NSkillPreProcess.NHit.NCalculater.ICalculater calculater = command.calculate.Type as NStrategy.NSkillPreProcess.NHit.NCalculater.ICalculater;
                    if (null != calculater)
                        calculater.Execute(hit.tick, hit.result, command);
                }
            }
        }

        public static void CloseSkill()
        {
            Processor.CloseSkill();
        }

        /// <summary>
        /// Drops every queued command and shot in flight.
        /// </summary>
        public static void ClearResult()
        {
            Processor.HitManager.Clear();
            Processor.LimitedAttackShotList.Clear();
        }

        public static void ClearTimeLimit()
        {
            Processor.ClearTimeLimit();
        }

        /// <summary>
        /// The button that skips the running state was pressed.
        /// </summary>
        public static void SkipActivatorForButton()
        {
            PreSkill skill = Processor.Skill;
            if (null == skill || null == skill.state || false == skill.state.flyweight.SkipForUseButton)
                return;
            SkipState(skill);
        }

        /// <summary>
        /// A result of the running state asked to skip it.
        /// </summary>
        public static void SkipActivatorForResult()
        {
            PreSkill skill = Processor.Skill;
            if (null == skill || null == skill.state || false == skill.state.flyweight.SkipForResult)
                return;
            SkipState(skill);
        }

        // The running state ends now and the next one starts; without one the skill closes.
        private static void SkipState(PreSkill skill)
        {
            skill.SkipState(skill.state);
            if (null == skill.state)
            {
                CloseSkill();
                return;
            }
            StartState(skill.state, Logic.Static.Entity.ServerTick);
        }
    }
}
