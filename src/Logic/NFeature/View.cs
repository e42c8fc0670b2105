/*
 * Builds one character's display snapshot from a binary reader. The constructor reads a fixed run
 * of fields in wire order. If the name is empty it stops there with bCompleteView set to false.
 * Otherwise it copies the plain values into public fields and resolves each numeric index into a
 * table flyweight through the static table containers. A lookup that finds nothing is reported
 * through Trace.Fail and leaves its field null, except the name tag, which falls back to the entry
 * with code "NamePlate".
 */
using System;
using System.Collections.Generic;
using NameTag = Logic.NTable.NFlyweight.NAgent.NameTag;
using Job = Logic.NTable.NFlyweight.NCharacter.Job;
using JobLevel = Logic.NTable.NFlyweight.NCharacter.JobLevel;
using Body = Logic.NTable.NFlyweight.NCustomize.Body;
using Ear = Logic.NTable.NFlyweight.NCustomize.Ear;
using Face = Logic.NTable.NFlyweight.NCustomize.Face;
using Hair = Logic.NTable.NFlyweight.NCustomize.Hair;
using HairColor = Logic.NTable.NFlyweight.NCustomize.HairColor;
using LensColor = Logic.NTable.NFlyweight.NCustomize.LensColor;
using Gender = Logic.NTable.NFlyweight.NStatic.Gender;
using World = Logic.NTable.NFlyweight.NWorld.World;
using Swift.Infra.IO;

namespace Logic.NFeature
{
    /// <summary>
    /// Holds a character's identity, appearance, social flags and quick slots; every field is
    /// filled by the constructor and the type has no other behavior.
    /// </summary>
    public class View
    {
        // this 의 bool 을 사용한다.
        public bool bCompleteView;
        /// <summary>
        /// charNo and handle come from the caller rather than the reader, so they are set even when
        /// the view turns out incomplete.
        /// </summary>
        public ulong charNo;
        public uint handle;

        public string charName;
        public string guildName;

        /// <summary>
        /// levelFlyweight is looked up inside this job's LevelTree, so it can only be found when
        /// jobFlyweight was found.
        /// </summary>
        public Job.Flyweight jobFlyweight;
        public JobLevel.BinaryFlyweight levelFlyweight;

        public Gender.Flyweight genderFlyweight;
        public Body.BinaryFlyweight bodyFlyweight;
        public Ear.BinaryFlyweight earFlyweight;
        public Face.BinaryFlyweight faceFlyweight;
        public Hair.BinaryFlyweight hairFlyweight;

        public HairColor.Flyweight hairColorFlyweight;
        public LensColor.Flyweight lensColorFlyweight;

        public int leagueRank;
        /// <summary>
        /// Holds the "NamePlate" entry when the read index is 0 or names no entry in the table.
        /// </summary>
        public NameTag.Flyweight nameTagFlyweight;

        public int guildMarkIndex;

        /// <summary>
        /// Five entries, added in read order from slot 0 to slot 4; stays null for an incomplete
        /// view.
        /// </summary>
        public List<int> quickSlots;

        /// <summary>
        /// Read as an int and stored as is, unlike the last world, which is read as a ushort and
        /// resolved to a flyweight.
        /// </summary>
        public int worldIndex;
        public bool inviteParty;
        public bool inviteGuild;
        public bool requestFriend;
        public DateTime logoutTime;
        public DateTime aliveTime;
        /// <summary>
        /// Stays null when the read index is 0 and also when a nonzero index finds no table entry.
        /// </summary>
        public World.BinaryFlyweight lastWorldFlyweight;

        public int simpleCombat;
        public int simpleHealth;
        public int simpleMana;
        
        /// <summary>
        /// Each Read consumes the next value, so the order of the calls below is the packet layout;
        /// adding, removing or reordering a read shifts every value after it.
        /// </summary>
        public View(ulong charNo, uint handle, AReader reader)
        {
            // Assumed complete until the empty-name check below clears it.
            this.bCompleteView = true;

            this.charNo = charNo;
            this.handle = handle;

            bool r;
            
            string charName; r = reader.Read(out charName);

            ushort jobIndex; r = reader.Read(out jobIndex);
            ushort level; r = reader.Read(out level);
            ushort genderIndex; r = reader.Read(out genderIndex);

            DateTime logoutTime; r = reader.Read(out logoutTime);
            
            ushort bodyIndex; r = reader.Read(out bodyIndex);
            ushort earIndex; r = reader.Read(out earIndex);
            ushort faceIndex; r = reader.Read(out faceIndex);
            ushort hairIndex; r = reader.Read(out hairIndex);
            ushort hairColorIndex; r = reader.Read(out hairColorIndex);
            ushort lensColorIndex; r = reader.Read(out lensColorIndex);
            // The three reserved values are read and dropped; they must still be consumed so that
            // leagueRank and the fields after it line up.
            ushort reserved0; r = reader.Read(out reserved0);
            ushort reserved1; r = reader.Read(out reserved1);
            ushort reserved2; r = reader.Read(out reserved2);
            int leagueRank; r = reader.Read(out leagueRank);
            ushort nameTagIndex; r = reader.Read(out nameTagIndex);
            string guildName; r = reader.Read(out guildName);
            int guildMarkIndex; r = reader.Read(out guildMarkIndex);

            // Five consecutive ints, one per quick slot.
            int quickSlot0;
            r = reader.Read(out quickSlot0);

            int quickSlot1;
            r = reader.Read(out quickSlot1);

            int quickSlot2;
            r = reader.Read(out quickSlot2);

            int quickSlot3;
            r = reader.Read(out quickSlot3);

            int quickSlot4;
            r = reader.Read(out quickSlot4);

            DateTime aliveTime; r = reader.Read(out aliveTime);
            ushort lastWorldIndex; r = reader.Read(out lastWorldIndex);

            int simpleCombat;
            r = reader.Read(out simpleCombat);
            int simpleHealth;
            r = reader.Read(out simpleHealth);
            int simpleMana;
            r = reader.Read(out simpleMana);

            int worldIndex; r = reader.Read(out worldIndex);
            bool invite_party; r = reader.Read(out invite_party);
            bool invite_guild; r = reader.Read(out invite_guild);
            bool request_friend; r = reader.Read(out request_friend);

            NSystem.Static.Trace.Assert(r, string.Empty);

            // An empty name ends construction early: bCompleteView becomes false and every field
            // except charNo and handle keeps its default, including a null quickSlots and null
            // flyweights.
            if (string.Empty.Equals(charName))
            {
                this.bCompleteView = false;
                return;
            }

            this.charName = charName;

            this.leagueRank = leagueRank;
            this.guildName = guildName;
            this.guildMarkIndex = guildMarkIndex;

            this.logoutTime = logoutTime;

            this.quickSlots = new List<int>();
            this.quickSlots.Add(quickSlot0);
            this.quickSlots.Add(quickSlot1);
            this.quickSlots.Add(quickSlot2);
            this.quickSlots.Add(quickSlot3);
            this.quickSlots.Add(quickSlot4);


            this.aliveTime = aliveTime;
            this.worldIndex = worldIndex;
            this.inviteParty = invite_party;
            this.inviteGuild = invite_guild;
            this.requestFriend = request_friend;

            // jobFlyweight
            this.jobFlyweight = Job.Static.Instance.Container.SearchIndex(jobIndex);
            // An unknown job index is reported and jobFlyweight stays null.
            if (this.jobFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong JobIndex : " + jobIndex);
            }

            // With a null jobFlyweight the && skips TryGetValue and levelFlyweight keeps its
            // default null. A job index missing from the table therefore reports both "Wrong
            // JobIndex" and "Wrong Level".
            bool r2 = this.jobFlyweight != null && this.jobFlyweight.LevelTree.TryGetValue(level, out this.levelFlyweight);

            if (this.levelFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Level : " + level);
            }

            this.genderFlyweight = Gender.Static.Instance.Container.SearchIndex(genderIndex);
            if (this.genderFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Gender : " + genderIndex);
            }

            // Body, ear, face and hair are resolved through BinaryContainer, while gender and the
            // two colors use Container; every lookup is checked the same way.
            this.bodyFlyweight = Body.Static.Instance.BinaryContainer.SearchIndex(bodyIndex);
            if (this.bodyFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Body : " + bodyIndex);
            }

            this.earFlyweight = Ear.Static.Instance.BinaryContainer.SearchIndex(earIndex);
            if (this.earFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Ear : " + earIndex);
            }

            this.faceFlyweight = Face.Static.Instance.BinaryContainer.SearchIndex(faceIndex);
            if (this.faceFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Face : " + faceIndex);
            }

            this.hairFlyweight = Hair.Static.Instance.BinaryContainer.SearchIndex(hairIndex);
            if (this.hairFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong Hair : " + hairIndex);
            }

            this.hairColorFlyweight = HairColor.Static.Instance.Container.SearchIndex(hairColorIndex);
            if (this.hairColorFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong HairColor : " + hairColorIndex);
            }

            this.lensColorFlyweight = LensColor.Static.Instance.Container.SearchIndex(lensColorIndex);
            if (this.lensColorFlyweight == null)
            {
                NSystem.Static.Trace.Fail("Wrong LensColor : " + lensColorIndex);
            }

            // Fetched by code first so the name tag has a value to fall back to.
            NameTag.Flyweight defaultNameTag = NameTag.Static.Instance.Container.SearchCode("NamePlate");

            this.nameTagFlyweight = defaultNameTag;

            // Index 0 keeps the default. A nonzero index that finds nothing is reported and then
            // replaced by the default.
            if (nameTagIndex != 0)
            {
                this.nameTagFlyweight = NameTag.Static.Instance.Container.SearchIndex(nameTagIndex);
                if (this.nameTagFlyweight == null)
                {
                    NSystem.Static.Trace.Fail("Wrong NamePlateIndex : " + nameTagIndex);

                    this.nameTagFlyweight = defaultNameTag;
                }
            }

            // Index 0 skips the lookup, leaving lastWorldFlyweight null without reporting
            // anything.
            if (lastWorldIndex != 0)
            {
                this.lastWorldFlyweight = World.Static.Instance.BinaryContainer
                                              .SearchIndex(lastWorldIndex);
                if (this.lastWorldFlyweight == null)
                {
                    NSystem.Static.Trace.Fail("Wrong LastWorldIndex : " + lastWorldIndex);
                }
            }

            this.simpleCombat = simpleCombat;
            this.simpleHealth = simpleHealth;
            this.simpleMana = simpleMana;
        }
    }
}
