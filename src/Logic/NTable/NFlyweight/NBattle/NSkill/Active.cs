/*
 * Describes one active skill's table row as a tree of named columns. Each field is built with its
 * column name and this object as owner, then given a default or marked nullable. Nested
 * SubFlyweight classes group related columns, and AElement classes form repeated element lists.
 * After loading, OnAfterLoad fills the option blocks of the two sub-groups that are present.
 * OnAfterLink, which does its work once per instance, walks the State list to derive the plain
 * TimeLength and SubTimeLength totals. It also copies per-hit timing from each referenced
 * Activator onto the matching Result hits.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Column container for the active part of a skill; the owning Skill.Flyweight passes itself to
    /// OnAfterLink so hit items can point back to it.
    /// </summary>
    public class Active : SubFlyweight
    {
        public Integer NeedHealth;
        public Integer NeedMana;
        public Integer NeedHeight;
        public CodeRef<Logic.NTable.NFlyweight.NDummy.ServantSet.Flyweight> ConsumeServant;
        public Bool Jump;
        public Bool JumpLockIgonre;
        public Bool Ground;
        public Bool Vertical;
        public Bool PortalArea;
        public Bool TownArea;
        /// <summary>
        /// Plain int, not a table column: it stays 0 until OnAfterLink stores the sum of every
        /// state's Activator time multiplied by its repeat count.
        /// </summary>
        public int TimeLength;
        /// <summary>
        /// Plain int computed by OnAfterLink alongside TimeLength; it stays 0 until then, and
        /// becomes -1 when State has no elements.
        /// </summary>
        public int SubTimeLength;
        public Bool ChangeTarget;
        public CodeRef<Target.Flyweight> Target;
        public CodeRef<Tag.Flyweight> CooltimeNotUseBuffTag;
        public CodeRef<Tag.Flyweight> BlockBuffTag;
        /// <summary>
        /// The four RemoveBuffTag columns each pair with the RemoveBuffTimeLength of the same
        /// suffix; every tag is nullable and every length defaults to 0.
        /// </summary>
        public CodeRef<Tag.Flyweight> RemoveBuffTag;
        public Integer RemoveBuffTimeLength;
        public CodeRef<Tag.Flyweight> RemoveBuffTag2;
        public Integer RemoveBuffTimeLength2;
        public CodeRef<Tag.Flyweight> RemoveBuffTag3;
        public Integer RemoveBuffTimeLength3;
        public CodeRef<Tag.Flyweight> RemoveBuffTag4;
        public Integer RemoveBuffTimeLength4;
        public Logic.NTable.NSubFlyweight.CoolTime.Flyweight Cooltime;
        public Elements<StateElement> State;
        public Logic.NTable.NSubFlyweight.Casting.Flyweight Casting;
        public Bool TargetActorDirection;
        public Elements<OptionalElement> Optional;
        public Bool UseNeedManaPermill;
        public LinkAttackSub LinkAttack;
        public LinkPrepareSub LinkPrepare;
        public LinkSkillSub LinkSkill;
        public Elements<DecreaseCooltimeElement> LinkSkillDecreaseCooltime;
        public Bool UseKeepCooltime;
        public Bool CheckFlash;
        public TimeLimitSub TimeLimit;
        public DecreaseCooltimeSub DecreaseCooltime;
        public AimSub Aim;
        public RegistSub Regist;
        public Bool PassiveCheck; 
        public Elements<LimitFieldElement> LimitField;
        public FromButtonSub FromButton;
        public Integer ChoiceWithButtonCount;
        public Bool CheckSkillIng;
        public ServantMoveSub ServantMove;    

        /// <summary>
        /// All columns are created first, then configured in the region below; the region calls
        /// methods on these fields, so it must stay after their construction.
        /// </summary>
        public Active(string name, AFlyweight flyweight)
            : base(name, flyweight)
        {
            NeedMana = new Integer("NeedMana", this);
            NeedHealth = new Integer("NeedHealth", this);
            NeedHeight = new Integer("NeedHeight", this);
            ConsumeServant = new CodeRef<Logic.NTable.NFlyweight.NDummy.ServantSet.Flyweight>("ConsumeServant", this);
            Jump = new Bool("Jump", this);
            JumpLockIgonre = new Bool("JumpLockIgonre", this);
            Ground = new Bool("Ground", this);
            Vertical = new Bool("Vertical", this);
            PortalArea = new Bool("PortalArea", this);
            TownArea = new Bool("TownArea", this);
            ChangeTarget = new Bool("ChangeTarget", this);
            Target = new CodeRef<Target.Flyweight>("Target", this);
            CooltimeNotUseBuffTag = new CodeRef<Tag.Flyweight>("CooltimeNotUseBuffTag", this);
            BlockBuffTag = new CodeRef<Tag.Flyweight>("BlockBuffTag", this);
            RemoveBuffTag = new CodeRef<Tag.Flyweight>("RemoveBuffTag", this);
            RemoveBuffTimeLength = new Integer("RemoveBuffTimeLength", this);
            Cooltime = new Logic.NTable.NSubFlyweight.CoolTime.Flyweight("Cooltime", this);
            State = new Elements<StateElement>("State", this);
            Casting = new Logic.NTable.NSubFlyweight.Casting.Flyweight("Casting", this);
            TargetActorDirection = new Bool("TargetActorDirection", this);
            Optional = new Elements<OptionalElement>("Optional", this);
            UseNeedManaPermill = new Bool("UseNeedManaPermill", this);
            LinkAttack = new LinkAttackSub("LinkAttack", this);
            LinkPrepare = new LinkPrepareSub("LinkPrepare", this);
            LinkSkill = new LinkSkillSub("LinkSkill", this);
            LinkSkillDecreaseCooltime = new Elements<DecreaseCooltimeElement>("LinkSkillDecreaseCooltime", this);
            UseKeepCooltime = new Bool("UseKeepCooltime", this);
            CheckFlash = new Bool("CheckFlash", this);
            TimeLimit = new TimeLimitSub("TimeLimit", this);
            DecreaseCooltime = new DecreaseCooltimeSub("DecreaseCooltime", this);
            Aim = new AimSub("Aim", this);
            Regist = new RegistSub("Regist", this);
            RemoveBuffTag2 = new CodeRef<Tag.Flyweight>("RemoveBuffTag2", this);
            RemoveBuffTimeLength2 = new Integer("RemoveBuffTimeLength2", this);
            RemoveBuffTag3 = new CodeRef<Tag.Flyweight>("RemoveBuffTag3", this);
            RemoveBuffTimeLength3 = new Integer("RemoveBuffTimeLength3", this);
            RemoveBuffTag4 = new CodeRef<Tag.Flyweight>("RemoveBuffTag4", this);
            RemoveBuffTimeLength4 = new Integer("RemoveBuffTimeLength4", this);      
            PassiveCheck = new Bool("PassiveCheck", this);
            LimitField = new Elements<LimitFieldElement>("LimitField", this);
            FromButton = new FromButtonSub("FromButton", this);
            ChoiceWithButtonCount = new Integer("ChoiceWithButtonCount", this);
            CheckSkillIng = new Bool("CheckSkillIng", this);
            ServantMove = new ServantMoveSub("ServantMove", this);
            
	        #region Subordinate SetDefault
	        NeedHealth.SetDefault(0);
	        NeedHeight.SetDefault(-1);
	        ConsumeServant.SetNullable();
	        Jump.SetDefault(false);
	        JumpLockIgonre.SetDefault(false);
	        // Ground, PortalArea and TownArea are the only Bool columns in this class that default
	        // to true; the other defaulted Bool columns default to false.
	        Ground.SetDefault(true);
	        Vertical.SetDefault(false);
	        PortalArea.SetDefault(true);
	        TownArea.SetDefault(true);
	        CooltimeNotUseBuffTag.SetNullable();
	        BlockBuffTag.SetNullable();
	        RemoveBuffTag.SetNullable();
	        RemoveBuffTimeLength.SetDefault(0);
	        ChangeTarget.SetDefault(false);
	        UseNeedManaPermill.SetDefault(false);
	        // LinkAttack and Regist being nullable is what lets OnAfterLoad test their Null flag
	        // and skip loading their Option when the row leaves them out.
	        LinkAttack.SetNullable();
	        LinkPrepare.SetNullable();
	        LinkSkill.SetNullable();
	        UseKeepCooltime.SetDefault(false);
	        CheckFlash.SetDefault(false);
	        TimeLimit.SetNullable();
	        DecreaseCooltime.SetNullable();
	        Aim.SetNullable();
	        Regist.SetNullable();
	        RemoveBuffTag2.SetNullable();
	        RemoveBuffTimeLength2.SetDefault(0);
	        RemoveBuffTag3.SetNullable();
	        RemoveBuffTimeLength3.SetDefault(0);
	        RemoveBuffTag4.SetNullable();
	        RemoveBuffTimeLength4.SetDefault(0); 
	        PassiveCheck.SetDefault(false);
	        FromButton.SetNullable();
	        ChoiceWithButtonCount.SetDefault(0);
	        CheckSkillIng.SetDefault(false); 
	        ServantMove.SetNullable();  
	        #endregion
        }
        
        /// <summary>
        /// One step of the skill's sequence, pairing an Activator with a Result; OnAfterLink scales
        /// the Activator's time by RepeatCount and matches the two sides' hits by Order.
        /// </summary>
        public class StateElement : AElement
        {
            public Integer Order;
            public CodeRef<Logic.NTable.NFlyweight.NBattle.Activator.Flyweight> Activator;
            public CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight> Result;
            public Integer RepeatCount;
            public Integer NeedHealth;
            public Integer NeedMana;
            public Bool SkipForUseButton;
            public Bool SkipForResult;
            public Bool SkipForNoTarget;
            public Bool ChoiceKeyDownLeft;
            public Bool ChoiceKeyDownRight;
            public Text SkipWithButton;
            public Text ChoiceWithButton;

            public StateElement()
            {
                // Order, Activator and Result get no default here, unlike the other columns of the
                // element.
                Order = new Integer("Order", this);
                Activator = new CodeRef<Logic.NTable.NFlyweight.NBattle.Activator.Flyweight>("Activator", this);
                Result = new CodeRef<Logic.NTable.NFlyweight.NBattle.NResult.Result.Flyweight>("Result", this);
                RepeatCount = new Integer("RepeatCount", this);
                NeedHealth = new Integer("NeedHealth", this);
                NeedMana = new Integer("NeedMana", this);
                SkipForUseButton = new Bool("SkipForUseButton", this);
                SkipForResult = new Bool("SkipForResult", this);
                SkipForNoTarget = new Bool("SkipForNoTarget", this);
                ChoiceKeyDownLeft = new Bool("ChoiceKeyDownLeft", this);
                ChoiceKeyDownRight = new Bool("ChoiceKeyDownRight", this);
                SkipWithButton = new Text("SkipWithButton", this);
                ChoiceWithButton = new Text("ChoiceWithButton", this);

                #region Subordinate SetDefault	                
                // With the default of 1, a state contributes its Activator time once in
                // OnAfterLink; a RepeatCount of 0 makes it add nothing to either total.
                RepeatCount.SetDefault(1);		                
                NeedMana.SetDefault(0);		                
                NeedHealth.SetDefault(0);		                
                SkipForUseButton.SetDefault(false);		                
                SkipForResult.SetDefault(false);		                
                SkipForNoTarget.SetDefault(false);		                
                ChoiceKeyDownLeft.SetDefault(false);		                
                ChoiceKeyDownRight.SetDefault(false);		                
                // SkipWithButton falls back to the text "None", while ChoiceWithButton falls back
                // to an empty string.
                SkipWithButton.SetDefault("None");		                
                ChoiceWithButton.SetDefault(string.Empty);		                
                #endregion
            }
        }

        public class OptionalElement : AElement
        {
            public Text Condition;
            /// <summary>
            /// Unlike Condition, this enum is not created with a column name and owner, so it is
            /// not one of the element's named columns and keeps its default enum value unless other
            /// code assigns it.
            /// </summary>
            public Logic.NTable.NSubFlyweight.Option.Type.EBoolean eCondition;

            public OptionalElement()
            {
                Condition = new Text("Condition", this);
            }
        }

        /// <summary>
        /// Optional link group: a tag reference plus an Option block whose values are read
        /// separately by OnAfterLoad.
        /// </summary>
        public class LinkAttackSub : SubFlyweight
        {
            public CodeRef<Tag.Flyweight> Tag;
            public Logic.NTable.NSubFlyweight.Option Option;

            public LinkAttackSub(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Tag = new CodeRef<Tag.Flyweight>("Tag", this);
                // Option is built without a column name or owner; its values come from row keys
                // with the fixed prefix "Active.LinkAttack." in OnAfterLoad.
                Option = new Logic.NTable.NSubFlyweight.Option();
            }
        }

        public class LinkPrepareSub : SubFlyweight
        {
            public CodeRef<Tag.Flyweight> Tag;
            public Integer TimeLength;

            public LinkPrepareSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Tag = new CodeRef<Tag.Flyweight>("Tag", this);
                TimeLength = new Integer("TimeLength", this);
            }
        }

        /// <summary>
        /// A single skill reference, reused as the element type of both LinkSkillSub.Skill and
        /// ServantMoveSub.MoveIgnoreSkill.
        /// </summary>
        public class SkillElement : AElement
        {
            public CodeRef<Skill.Flyweight> Code;
            public SkillElement()
            {
                Code = new CodeRef<Skill.Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Its TimeLength and SubTimeLength defaults, 0 and -1, match the starting values
        /// OnAfterLink uses for the outer Active's totals.
        /// </summary>
        public class LinkSkillSub : SubFlyweight
        {
            public Integer TimeLength;
            public Integer SubTimeLength;
            public Elements<SkillElement> Skill;
            public LinkSkillSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                TimeLength = new Integer("TimeLength", this);
                SubTimeLength = new Integer("SubTimeLength", this);
                Skill = new Elements<SkillElement>("Skill", this);
                TimeLength.SetDefault(0);
                SubTimeLength.SetDefault(-1);
            }
        }

        /// <summary>
        /// Nullable in Active, and neither of its columns gets a default.
        /// </summary>
        public class TimeLimitSub : SubFlyweight
        {
            public Integer MaxCount;
            public Integer TimeLength;
            public TimeLimitSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                MaxCount = new Integer("MaxCount", this);
                TimeLength = new Integer("TimeLength", this);
            }
        }

        /// <summary>
        /// Single nullable entry used by Active.DecreaseCooltime; DecreaseCooltimeElement has the
        /// same two columns in list form.
        /// </summary>
        public class DecreaseCooltimeSub : SubFlyweight
        {
            public CodeRef<Skill.Flyweight> Skill;
            public Integer TimeLength;
            public DecreaseCooltimeSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Skill = new CodeRef<Skill.Flyweight>("Skill", this);
                TimeLength = new Integer("TimeLength", this);
            }
        }

        /// <summary>
        /// List form used by Active.LinkSkillDecreaseCooltime, so several skills can each get their
        /// own time length.
        /// </summary>
        public class DecreaseCooltimeElement : AElement
        {
            public CodeRef<Skill.Flyweight> Skill;
            public Integer TimeLength;
            public DecreaseCooltimeElement()
            {
                Skill = new CodeRef<Skill.Flyweight>("Skill", this);
                TimeLength = new Integer("TimeLength", this);
            }
        }

        public class AimSub : SubFlyweight
        {
            public Integer MaxTimeLength;
            public Integer MaxAngle;
            public AimSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                MaxTimeLength = new Integer("MaxTimeLength", this);
                MaxAngle = new Integer("MaxAngle", this);
            }
        }

        /// <summary>
        /// Nullable group whose Option block is filled by OnAfterLoad from row keys prefixed
        /// "Active.Regist."; Enable gets no default.
        /// </summary>
        public class RegistSub : SubFlyweight
        {
            public Bool Enable;
            public Logic.NTable.NSubFlyweight.Option Option;
            public RegistSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Enable = new Bool("Enable", this);
                Option = new Logic.NTable.NSubFlyweight.Option();
            }
        }

        /// <summary>
        /// Each element holds one Type text, and LimitField can hold any number of them.
        /// </summary>
        public class LimitFieldElement : AElement
        {
            public Text Type;
            public LimitFieldElement()
            {
                Type = new Text("Type", this);
            }
        }

        /// <summary>
        /// Nullable group holding a Use flag and a list of button entries.
        /// </summary>
        public class FromButtonSub : SubFlyweight
        {
            public Bool Use;
            public Elements<ButtonElement> Buttons;
            public FromButtonSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Use = new Bool("Use", this);
                Buttons = new Elements<ButtonElement>("Buttons", this);
            }
            public class ButtonElement : AElement
            {
                public Text Condition;
                public Text Code1;
                public Text Code2;
                /// <summary>
                /// Code1 is left without a default, while Code2 and Condition fall back to empty
                /// strings.
                /// </summary>
                public ButtonElement()
                {
                    Code1 = new Text("Code1", this);
                    Code2 = new Text("Code2", this);
                    Condition = new Text("Condition", this);
                    Code2.SetDefault(string.Empty);
                    Condition.SetDefault(string.Empty);
                }
            }
        }

        /// <summary>
        /// Nullable group in Active; Use gets no default, while MasterPosition defaults to false
        /// and the three size columns default to 0.
        /// </summary>
        public class ServantMoveSub : SubFlyweight
        {
            public Bool Use;
            public Bool MasterPosition;
            public Integer Width;
            public Integer UpHeight;
            public Integer DownHeight;
            public Elements<SkillElement> MoveIgnoreSkill;            
            public ServantMoveSub(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                Use = new Bool("Use", this);
                MasterPosition = new Bool("MasterPosition", this);
                Width = new Integer("Width", this);
                UpHeight = new Integer("UpHeight", this);
                DownHeight = new Integer("DownHeight", this);
                MoveIgnoreSkill = new Elements<SkillElement>("MoveIgnoreSkill", this);
                MasterPosition.SetDefault(false);
                Width.SetDefault(0);
                UpHeight.SetDefault(0);
                DownHeight.SetDefault(0);
            }
        }

        /// <summary>
        /// Once-only guard for OnAfterLink; it belongs to this instance, so each Active links on
        /// its own.
        /// </summary>
        bool link = false;

        /// <summary>
        /// Runs after the row is read; for each of LinkAttack and Regist that is not Null, it loads
        /// that group's Option from the row under its fixed key prefix. A group that is absent is
        /// skipped, so its Option keeps the state it was constructed with.
        /// </summary>
        public void OnAfterLoad(string prefix, Dictionary<string, string> row)
        {
            if (!LinkAttack.Null)
            {
                LinkAttack.Option.Load(@"Active.LinkAttack.", row);
            }
            if (!Regist.Null)
            {
                Regist.Option.Load(@"Active.Regist.", row);
            }            
        }

        /// <summary>
        /// Derives TimeLength and SubTimeLength from the State list and gives every Result hit its
        /// owning skill and its timing. The timing comes from the Activator hit with the same
        /// Order. It reads each state's Activator and Result flyweights through their references,
        /// so those references must resolve when it runs.
        /// </summary>
        public void OnAfterLink(Skill.Flyweight skill)
        {
            // A repeat call returns at once, so totals are not added twice and hit items are not
            // reassigned; the flag is set before any of the work.
            if (link) return;
            link = true;

            int totalTimeLength = 0;
            // Starting values: with an empty State list, TimeLength ends as 0 and SubTimeLength as
            // -1.
            int subTotalTimeLength = -1;
            foreach (var state in State)
            {
                Activator.Flyweight activateTable = state.Activator.Flyweight;
                // Example: an Activator with TotalTimeLength 400 and RepeatCount 3 gives et =
                // 1200, and est also starts at 1200.
                var et = activateTable.TotalTimeLength.Value * state.RepeatCount.Value;
                var est = activateTable.TotalTimeLength.Value * state.RepeatCount.Value;
                // A SubTotalTimeLength of 0 or more replaces the main length for the sub total:
                // with SubTotalTimeLength 250 and RepeatCount 3, est becomes 750 while et stays
                // 1200. A negative value keeps est equal to et.
                if (0 <= activateTable.SubTotalTimeLength.Value) est = activateTable.SubTotalTimeLength.Value * state.RepeatCount.Value;
                totalTimeLength += et;
                subTotalTimeLength += est;
                CodeRef<Activator.Flyweight> activateRef = state.Activator;                
                CodeRef<NResult.Result.Flyweight> resultRef = state.Result;
                // Every hit of the state's Result is matched against the hits of the same state's
                // Activator.
                foreach (var hitItem in resultRef.Flyweight.Hit)
                {
                    bool found = false;
                    // Skill is assigned before the search, so hits with no matching Order still
                    // get their owning skill.
                    hitItem.Skill = skill;
                    foreach (var activateHitItem in activateRef.Flyweight.Hit)
                    {
                        // The break means the first Activator hit with an equal Order wins; any
                        // later hit with the same Order is never read.
                        if (activateHitItem.Order.Value == hitItem.Order.Value)
                        {
                            found = true;
                            hitItem.TimeLength = activateHitItem.TimeLength.Value;
                            hitItem.SubTimeLength = activateHitItem.SubTimeLength.Value;
                            break;
                        }
                    }
                    // When no Activator hit has this Order, the hit's TimeLength and SubTimeLength
                    // stay as they were. The failure message joins the Activator code, the Result
                    // code and the hit order with slashes.
                    if (!found)
                    {
                        Swift.Infra.NSheet.Static.Error.ValidateFail(@"Activator can't search hit order " + activateRef.Flyweight.Code.Value + "/" + resultRef.Flyweight.Code.Value + "/" + hitItem.Order.Value);
                    }
                }
            }
            // Totals are stored only after every state has been summed, and this happens once per
            // instance because of the link guard.
            TimeLength = totalTimeLength;
            SubTimeLength = subTotalTimeLength;
        }
    }
}
