/*
 * Describes a totem entry in two forms. Flyweight binds its fields by name to sheet values and
 * sets their defaults or nullability in its constructor. BinaryFlyweight is the compact runtime
 * copy: its Serialize writes a loaded Flyweight to an AWriter, and its Deserialize reads the same
 * fields back in the same order, so the two methods must be changed together. The buff is kept as
 * a code string and resolved against the buff binary container on first access. The remote-control
 * skill is kept only as a ushort index.
 */
using System;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NTable.NSubFlyweight;

namespace Logic.NTable.NFlyweight.NDummy
{
    public class Totem
    {
        /// <summary>
        /// Sheet-side definition; each field is created with the name it is bound to, under this
        /// sub-flyweight's owner.
        /// </summary>
        public class Flyweight : SubFlyweight
        {
            public Actor.Flyweight Actor;
            public Bool CollideAttackDestroy;
            public Attack.Flyweight CollideAttack;
            public RemoteControlSub RemoteControl;
            public CodeRef<Buff.Flyweight> Buff;
            public Text TargetType;
            /// <summary>
            /// Enum form of TargetType; only OnAfterLoad updates it from the text, and its ordinal
            /// is what Serialize writes.
            /// </summary>
            public ETargetType eTargetType;
            public Bool RandomDirection;

            /// <summary>
            /// Serialize casts this to int and Deserialize casts that int to
            /// BinaryFlyweight.ETargetType, so the member order matters: Party and Member are both
            /// 0, and Enemy is 1 in both enums.
            /// </summary>
            public enum ETargetType { Party, Enemy }

            public Flyweight(string name, AFlyweight flyweight)
                : base(name, flyweight)
            {
                this.Actor = new NTable.NSubFlyweight.Actor.Flyweight("Actor", this);
                this.CollideAttackDestroy = new Bool("CollideAttackDestroy", this);
                this.CollideAttack = new NTable.NSubFlyweight.Attack.Flyweight("CollideAttack", this);
                this.RemoteControl = new RemoteControlSub("RemoteControl", this);
                this.Buff = new CodeRef<Buff.Flyweight>("Buff", this);
                this.TargetType = new Text("TargetType", this);
                this.RandomDirection = new Bool("RandomDirection", this);

                this.CollideAttackDestroy.SetDefault(false);
                this.CollideAttack.SetNullable();
                this.RemoteControl.SetNullable();
                this.TargetType.SetDefault("Party");
                // Matches the TargetType default, so the enum agrees with the text even if
                // OnAfterLoad is never called.
                this.eTargetType = ETargetType.Party;
                this.Buff.SetNullable();

                this.RandomDirection.SetDefault(false);
            }

            /// <summary>
            /// Maps the TargetType text to eTargetType by exact, case-sensitive match. Any other
            /// text, for example "enemy", hits no case and leaves the enum at its current value,
            /// which is Party unless it was set earlier.
            /// </summary>
            public void OnAfterLoad()
            {
                switch (this.TargetType.Value)
                {
                    case "Party":
                        this.eTargetType = ETargetType.Party;
                        break;
                    case "Enemy":
                        this.eTargetType = ETargetType.Enemy;
                        break;
                }
            }

            /// <summary>
            /// Optional block holding a reference to a skill by code; it is serialized only as that
            /// skill's index.
            /// </summary>
            public class RemoteControlSub : SubFlyweight
            {
                public CodeRef<Skill.Flyweight> Skill;

                public RemoteControlSub(string name, AFlyweight flyweight)
                    : base(name, flyweight)
                {
                    this.Skill = new CodeRef<Skill.Flyweight>("Skill", this);
                }
            }
        }

        /// <summary>
        /// Runtime counterpart filled by Deserialize; when Null is true, every other field keeps
        /// its initial value.
        /// </summary>
        public class BinaryFlyweight
        {
            public Actor.BinaryFlyweight Actor = new Actor.BinaryFlyweight();
            public bool Null;
            public bool CollideAttackDestroy;
            public Attack.BinaryFlyweight CollideAttack = new Attack.BinaryFlyweight();
            public RemoteControlSub RemoteControl = new RemoteControlSub();
            /// <summary>
            /// Set by Deserialize and readable only inside this class, where the Buff getter uses
            /// it as the lookup key.
            /// </summary>
            internal string BuffCode
            {
                private get;
                set;
            }
            private Buff.BinaryFlyweight buff;
            /// <summary>
            /// Returns null when the written buff code is empty. Otherwise it searches once and
            /// caches the result; if the search returns null, the cache stays empty and the next
            /// access searches again.
            /// </summary>
            public Buff.BinaryFlyweight Buff
            {
                get
                {
                    if (string.IsNullOrEmpty(this.BuffCode))
                    {
                        return null;
                    }
                    if (this.buff == null)
                    {
                        this.buff = NBattle.Buff.Static.Instance.BinaryContainer.SearchCode(this.BuffCode);
                    }
                    return this.buff;
                }
            }

            public enum ETargetType { Member, Enemy }
            public ETargetType eTargetType;
            public bool RandomDirection;

            /// <summary>
            /// Write order is: null flag, Actor, CollideAttackDestroy, CollideAttack,
            /// RemoteControl, buff code, target type as int, RandomDirection. A null entry writes
            /// only the flag.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer)
            {
                bool isNull = flyweight.Null;
                writer.Write(isNull);
                if (isNull) { return; }
                NTable.NSubFlyweight.Actor.BinaryFlyweight.Serialize(flyweight.Actor, writer);
                bool collideAttackDestroy = flyweight.CollideAttackDestroy.Value;
                writer.Write(collideAttackDestroy);
                NTable.NSubFlyweight.Attack.BinaryFlyweight.Serialize(flyweight.CollideAttack, writer);
                RemoteControlSub.Serialize(flyweight.RemoteControl, writer);
                // An unset buff is written as an empty string, which the Buff getter reads back as
                // no buff.
                string buffCode = string.Empty;
                if (!string.IsNullOrEmpty(flyweight.Buff.Value)) { buffCode = flyweight.Buff.Flyweight.Code.Value; }
                writer.Write(buffCode);
                int eTargetType = (int)flyweight.eTargetType;
                writer.Write(eTargetType);
                bool randomDirection = flyweight.RandomDirection.Value;
                writer.Write(randomDirection);
            }

            /// <summary>
            /// Reads the fields in exactly the order Serialize writes them. A true null flag stops
            /// after one bool, which matches the single bool that Serialize writes in that case.
            /// </summary>
            public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
            {
                bool isNull;
                reader.Read(out isNull);
                flyweight.Null = isNull;
                if (flyweight.Null) { return; }

                NTable.NSubFlyweight.Actor.BinaryFlyweight.Deserialize(flyweight.Actor, reader);
                bool collideAttackDestroy;
                reader.Read(out collideAttackDestroy);
                flyweight.CollideAttackDestroy = collideAttackDestroy;
                NTable.NSubFlyweight.Attack.BinaryFlyweight.Deserialize(flyweight.CollideAttack, reader);
                RemoteControlSub.Deserialize(flyweight.RemoteControl, reader);
                string buffCode;
                reader.Read(out buffCode);
                flyweight.BuffCode = buffCode;
                int eTargetType;
                reader.Read(out eTargetType);
                flyweight.eTargetType = (ETargetType)eTargetType;
                bool randomDirection;
                reader.Read(out randomDirection);
                flyweight.RandomDirection = randomDirection;
            }

            public class RemoteControlSub
            {
                public bool Null;
                public ushort SkillIndex;

                /// <summary>
                /// Writes the null flag and then the referenced skill's ushort index; a null block
                /// writes only the flag.
                /// </summary>
                public static void Serialize(Flyweight.RemoteControlSub flyweight, AWriter writer)
                {
                    bool isNull = flyweight.Null;
                    writer.Write(isNull);
                    if (isNull) { return; }

                    ushort skillIndex = flyweight.Skill.Flyweight.Index.Value;
                    writer.Write(skillIndex);
                }

                public static void Deserialize(BinaryFlyweight.RemoteControlSub flyweight, AReader reader)
                {
                    bool isNull;
                    reader.Read(out isNull);
                    flyweight.Null = isNull;
                    if (isNull) { return; }

                    ushort skillIndex;
                    reader.Read(out skillIndex);
                    flyweight.SkillIndex = skillIndex;
                }
            }
        }
    }
}
