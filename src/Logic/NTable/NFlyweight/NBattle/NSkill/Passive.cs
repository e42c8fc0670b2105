/*
 * Describes a skill's passive behaviour in two forms. Passive and its nested SubFlyweight types
 * are the table form: each constructor creates its fields by name and marks them nullable or gives
 * them defaults. BinaryPassive is the runtime form. BinaryPassive.Serialize walks a Passive and
 * writes a Null flag, the Option block and the Process count. For each Process it writes one
 * presence flag plus payload for each of Attack, Dodge and UseSkill, then a flag and three skill
 * codes for ConvergenceSkill. Deserialize reads that same sequence back, and references travel as
 * code strings that are resolved lazily through the Result and Skill containers.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Logic.NTable.NSubFlyweight;
using Logic.NTable.NFlyweight.NBattle.NResult;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Table-side definition of a passive; every field is registered under the name string passed
    /// to it with this as owner, and BinaryPassive.Serialize reads these fields directly.
    /// </summary>
    public class Passive : SubFlyweight
    {
        public Option Option;
        /// <summary>
        /// Repeated list of Process steps; Serialize writes its count before the entries so
        /// Deserialize knows how many items to read.
        /// </summary>
        public Elements<Process> ProcesssElements;

        public ConvergenceSkillSub ConvergenceSkill;
        public Passive(string name, AFlyweight flyweight): base(name, flyweight)
        {
            Option = new Option();

            ProcesssElements = new Elements<Process>("Process", this);
            
            ConvergenceSkill = new ConvergenceSkillSub("ConvergenceSkill", this);
            // ConvergenceSkill is nullable, so a passive may have none; Serialize checks its Null
            // flag before touching the three codes.
            ConvergenceSkill.SetNullable();
        }

        public class Attack : SubFlyweight
        {
            /// <summary>
            /// Reference to a Result flyweight; only its Code value is written, and the binary side
            /// turns that code back into a Result through SearchCode.
            /// </summary>
            public CodeRef<Result.Flyweight> Result;
            public Integer HitCount;
            public Integer RatePercent;
            public Integer MaxUseCount;
            public Integer UseTimeLength;
            public Bool UseAssassinsMarkShot;
            public Integer BaseServantMotion;
            public Attack(string name, AFlyweight flyweight): base(name, flyweight)
            {
                Result = new CodeRef<Result.Flyweight>("Result", this);
                HitCount = new Integer("HitCount", this);
                RatePercent = new Integer("RatePercent", this);
                MaxUseCount = new Integer("MaxUseCount", this);
                UseTimeLength = new Integer("UseTimeLength", this);
                UseAssassinsMarkShot = new Bool("UseAssassinsMarkShot", this);
                BaseServantMotion = new Integer("BaseServantMotion", this);
                
                // HitCount and RatePercent default to 0, UseAssassinsMarkShot to false and
                // BaseServantMotion to -1.
                UseAssassinsMarkShot.SetDefault(false);
                HitCount.SetDefault(0);
                RatePercent.SetDefault(0);
                BaseServantMotion.SetDefault(-1);
            }
        }

        public class Dodge : SubFlyweight
        {
            public CodeRef<Result.Flyweight> Result;
            public Dodge(string name, AFlyweight flyweight): base(name, flyweight)
            {
                Result = new CodeRef<Result.Flyweight>("Result", this);
            }
        }

        public class UseSkill : SubFlyweight
        {
            public CodeRef<Result.Flyweight> Result;
            public UseSkill(string name, AFlyweight flyweight): base(name, flyweight)
            {
                Result = new CodeRef<Result.Flyweight>("Result", this);
            }
        }

        /// <summary>
        /// Three references to Skill flyweights, each serialized as its code string only, in the
        /// order PCSkillRootCode, CancleSkillRootCode, ToCode.
        /// </summary>
        public class ConvergenceSkillSub : SubFlyweight
        {
            public CodeRef<Skill.Flyweight> PCSkillRootCode;
            public CodeRef<Skill.Flyweight> CancleSkillRootCode;
            public CodeRef<Skill.Flyweight> ToCode;

            public ConvergenceSkillSub(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                PCSkillRootCode = new CodeRef<Skill.Flyweight>("PCSkillRootCode", this);
                CancleSkillRootCode = new CodeRef<Skill.Flyweight>("CancleSkillRootCode", this);
                ToCode = new CodeRef<Skill.Flyweight>("ToCode", this);
            }
        }

        /// <summary>
        /// One step of the passive. Attack, Dodge and UseSkill are each nullable and serialized
        /// independently, so a step may carry any combination of them, including none.
        /// </summary>
        public class Process : AElement
        {
            public Text Type;
            public Attack Attack;
            public Dodge Dodge;
            public UseSkill UseSkill;
            public Process()
            {
                Type = new Text("Type", this);
                Attack = new Attack("Attack", this);
                Dodge = new Dodge("Dodge", this);
                UseSkill = new UseSkill("UseSkill", this);

                Attack.SetNullable();
                Dodge.SetNullable();
                UseSkill.SetNullable();
            }
        }

    }

    /// <summary>
    /// Runtime form filled by Deserialize. Option and ProcesssElements start as empty instances and
    /// stay empty after a null passive. ConvergenceSkill starts null and is created only when its
    /// presence flag is true.
    /// </summary>
    public class BinaryPassive
    {
        public bool Null;
        public Option Option = new Option();
        public List<Process> ProcesssElements = new List<Process>();
        public ConvergenceSkillSub ConvergenceSkill;

        /// <summary>
        /// Writes a Passive in the fixed order that Deserialize reads back. Example: a non-null
        /// passive with one Process that holds only a Dodge, and with no ConvergenceSkill, is
        /// written as false, the Option data, 1, false, true, the dodge result code, false, false.
        /// </summary>
        static public void Serialize(Passive flyweight, AWriter writer)
        {
            var NullTemp = flyweight.Null;
            writer.Write(NullTemp);
            // A null passive writes only the true flag and nothing more, so the reader must stop
            // right after that flag as well.
            if (NullTemp)
            {
                return;
            }

            Option.Serialize(flyweight.Option, writer);

            var ProcesssElementsCountTemp = flyweight.ProcesssElements.Count;
            writer.Write(ProcesssElementsCountTemp);
            foreach (var i in flyweight.ProcesssElements)
            {
                // Each optional part is a bool presence flag, and its payload follows only when
                // the flag is true.
                if (!i.Attack.Null)
                {
                    var branchAttack = true;

                    writer.Write(branchAttack);

                    // Only the referenced Result's code is stored, not the Result itself.
                    var ResultTemp = i.Attack.Result.Flyweight.Code.Value;
                    writer.Write(ResultTemp);

                    var HitCountTemp = i.Attack.HitCount.Value;
                    writer.Write(HitCountTemp);

                    var RatePercentTemp = i.Attack.RatePercent.Value;
                    writer.Write(RatePercentTemp);

                    var MaxUseCountTemp = i.Attack.MaxUseCount.Value;
                    writer.Write(MaxUseCountTemp);

                    var UseTimeLengthTemp = i.Attack.UseTimeLength.Value;
                    writer.Write(UseTimeLengthTemp);

                    var UseAssassinsMarkShotTemp = i.Attack.UseAssassinsMarkShot.Value;
                    writer.Write(UseAssassinsMarkShotTemp);

                    var BaseServantMotionTemp = i.Attack.BaseServantMotion.Value;
                    writer.Write(BaseServantMotionTemp);
                }
                else
                {
                    var branchAttack = false;
                    writer.Write(branchAttack);
                }

                if (!i.Dodge.Null)
                {
                    var branchDodge = true;

                    writer.Write(branchDodge);

                    var ResultTemp = i.Dodge.Result.Flyweight.Code.Value;
                    writer.Write(ResultTemp);
                }
                else
                {
                    var branchDodge = false;
                    writer.Write(branchDodge);
                }

                if (!i.UseSkill.Null)
                {
                    var branchUseSkill = true;

                    writer.Write(branchUseSkill);

                    var ResultTemp = i.UseSkill.Result.Flyweight.Code.Value;
                    writer.Write(ResultTemp);
                }
                else
                {
                    var branchUseSkill = false;
                    writer.Write(branchUseSkill);
                }

            }

            // ConvergenceSkill uses the same presence-flag pattern; its three codes are written in
            // the order Deserialize assigns them.
            if (!flyweight.ConvergenceSkill.Null)
            {
                var branchConvergenceSkill = true;

                writer.Write(branchConvergenceSkill );

                var ConvergenceSkillPCSkillRootCodeTemp = flyweight.ConvergenceSkill.PCSkillRootCode.Flyweight.Code.Value;
                writer.Write(ConvergenceSkillPCSkillRootCodeTemp);
                var ConvergenceSkillCancleSkillRootCodeTemp  = flyweight.ConvergenceSkill.CancleSkillRootCode.Flyweight.Code.Value;
                writer.Write(ConvergenceSkillCancleSkillRootCodeTemp );
                var ConvergenceSkillToCodeTemp  = flyweight.ConvergenceSkill.ToCode.Flyweight.Code.Value;
                writer.Write(ConvergenceSkillToCodeTemp );
            }
            else
            {
                var branchConvergenceSkill = false;

                writer.Write(branchConvergenceSkill);
            }
        }
        
        /// <summary>
        /// Mirrors Serialize step by step, so any change in write order or value type there shifts
        /// every later read here. Items are appended to the existing ProcesssElements list, so
        /// calling this twice on one instance adds the entries again.
        /// </summary>
        static public void Deserialize(BinaryPassive flyweight, AReader reader)
        {
            bool NullTemp;
            reader.Read(out NullTemp);
            flyweight.Null = NullTemp;
            if (flyweight.Null)
            {
                return;
            }

            Option.Deserialize(flyweight.Option, reader);

            int ProcesssElementsCountTemp;
            reader.Read(out ProcesssElementsCountTemp);
            for(int i=0; i<ProcesssElementsCountTemp; i++)
            {
                // Attack, Dodge and UseSkill are set only when their flags are true, so absent
                // parts stay null; Type is not part of the stream and is left unassigned.
                var item = new Process();

                bool branchAttack;
                reader.Read(out branchAttack);
                if (branchAttack)
                {
                    string ResultTemp;
                    reader.Read(out ResultTemp);
                    int HitCountTemp;
                    reader.Read(out HitCountTemp);
                    int RatePercentTemp;
                    reader.Read(out RatePercentTemp);
                    int MaxUseCountTemp;
                    reader.Read(out MaxUseCountTemp);
                    int UseTimeLengthTemp;
                    reader.Read(out UseTimeLengthTemp);
                    bool UseAssassinsMarkShotTemp;
                    reader.Read(out UseAssassinsMarkShotTemp);
                    int BaseServantMotionTemp;
                    reader.Read(out BaseServantMotionTemp);

                    // All seven Attack values are read before the object is built; the code string
                    // is kept in ResultCode and resolved later through the Result property.
                    var temp = new Attack();
                    temp.ResultCode = ResultTemp;
                    temp.HitCount= HitCountTemp;
                    temp.RatePercent= RatePercentTemp;
                    temp.MaxUseCount= MaxUseCountTemp;
                    temp.UseTimeLength= UseTimeLengthTemp;
                    temp.UseAssassinsMarkShot= UseAssassinsMarkShotTemp;
                    temp.BaseServantMotion= BaseServantMotionTemp;
                    item.Attack=temp;
                }
                bool branchDodge;
                reader.Read(out branchDodge);
                if (branchDodge)
                {
                    string ResultTemp;
                    reader.Read(out ResultTemp);

                    var temp = new Dodge();
                    temp.ResultCode = ResultTemp;
                    item.Dodge=temp;
                }
                bool branchUseSkill;
                reader.Read(out branchUseSkill);
                if (branchUseSkill)
                {
                    string ResultTemp;
                    reader.Read(out ResultTemp);

                    var temp = new UseSkill();
                    temp.ResultCode = ResultTemp;
                    item.UseSkill=temp;
                }
                flyweight.ProcesssElements.Add(item);
            }

            bool ConvergenceSkillTemp;
            reader.Read(out ConvergenceSkillTemp);

            // When the flag is false ConvergenceSkill stays null, so code reading PCSkillRootSkill
            // and the other lookups has to check it first.
            if (ConvergenceSkillTemp)
            {
                flyweight.ConvergenceSkill = new ConvergenceSkillSub();

                string PCSkillRootCodeTemp;
                reader.Read(out PCSkillRootCodeTemp);

                flyweight.ConvergenceSkill.PCSkillRootCode = PCSkillRootCodeTemp;

                string CancleSkillRootCodeTemp;
                reader.Read(out CancleSkillRootCodeTemp);

                flyweight.ConvergenceSkill.CancleSkillRootCode = CancleSkillRootCodeTemp;

                string ToCodeTemp;
                reader.Read(out ToCodeTemp);

                flyweight.ConvergenceSkill.ToCode = ToCodeTemp;
            }
        }

        public void OnAfterLink(Skill.BinaryFlyweight skill )
        {

        }

        public class Attack
        {
            public string ResultCode = string.Empty;
            public int HitCount;
            public int RatePercent;
            public int MaxUseCount;
            public int UseTimeLength;
            public bool UseAssassinsMarkShot;
            public int BaseServantMotion;

            /// <summary>
            /// Cached lookup: the first access searches the Result container by ResultCode and
            /// keeps what it finds. If the search gives null, the next access searches again.
            /// Changing ResultCode after a successful lookup does not change the cached Result.
            /// </summary>
            private Result.BinaryFlyweight result;
            public Result.BinaryFlyweight Result
            {
                get
                {
                    if (result == null)
                    {
                        result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(ResultCode);
                    }
                    return result;
                }
            }
        }

        public class Dodge
        {
            public string ResultCode = string.Empty;

            /// <summary>
            /// Same lazy, cached lookup by ResultCode as Attack.Result.
            /// </summary>
            private Result.BinaryFlyweight result;
            public Result.BinaryFlyweight Result
            {
                get
                {
                    if (result == null)
                    {
                        result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(ResultCode);
                    }
                    return result;
                }
            }
        }

        public class UseSkill
        {
            public string ResultCode = string.Empty;

            /// <summary>
            /// Same lazy, cached lookup by ResultCode as Attack.Result.
            /// </summary>
            private Result.BinaryFlyweight result;
            public Result.BinaryFlyweight Result
            {
                get
                {
                    if (result == null)
                    {
                        result = NResult.Result.Static.Instance.BinaryContainer.SearchCode(ResultCode);
                    }
                    return result;
                }
            }
        }

        public class ConvergenceSkillSub
        {
            public string PCSkillRootCode = string.Empty;
            public string CancleSkillRootCode = string.Empty;
            public string ToCode = string.Empty;
            
            /// <summary>
            /// Each of the three properties resolves its own code through the Skill container on
            /// first access and caches the hit per instance; a null result is searched again on the
            /// next access.
            /// </summary>
            private Skill.BinaryFlyweight pCSkillRootSkill;
            public Skill.BinaryFlyweight PCSkillRootSkill
            {
                get
                {
                    if (pCSkillRootSkill == null)
                    {
                        pCSkillRootSkill = Skill.Static.Instance.BinaryContainer.SearchCode(PCSkillRootCode);
                    }
                    return pCSkillRootSkill;
                }
            }

            private Skill.BinaryFlyweight cancleSkillRootSkill;
            public Skill.BinaryFlyweight CancleSkillRootSkill
            {
                get
                {
                    if (cancleSkillRootSkill == null)
                    {
                        cancleSkillRootSkill = Skill.Static.Instance.BinaryContainer.SearchCode(CancleSkillRootCode);
                    }
                    return cancleSkillRootSkill;
                }
            }

            private Skill.BinaryFlyweight toSkill;
            public Skill.BinaryFlyweight ToSkill
            {
                get
                {
                    if (toSkill == null)
                    {
                        toSkill = Skill.Static.Instance.BinaryContainer.SearchCode(ToCode);
                    }
                    return toSkill;
                }
            }
        }

        /// <summary>
        /// Binary counterpart of Passive.Process; any part that was absent in the stream is null
        /// here.
        /// </summary>
        public class Process
        {
            public Text Type;
            public Attack Attack;
            public Dodge Dodge;
            public UseSkill UseSkill;
        }
    }
}
