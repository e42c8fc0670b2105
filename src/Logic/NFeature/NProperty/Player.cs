/*
 * Holds one character's state: identity, job and level, appearance, guild data, party link, option
 * flags and last position. Three readers fill it from a binary AReader, and each expects its own
 * field order: Deserialize reads the full record, while DeserializeView and DeserializeEnter read
 * shorter records. Every stored index is resolved against a static flyweight table, so those
 * tables must be loaded before any read. Two XML writers then write out the resolved state and
 * assume the lookups succeeded. The Level setter ties each level change to the battler
 * notification and to the survey level that GetSurveyLevel reports.
 */
using System.Collections.Generic;
using System.Xml;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NFeature.NProperty
{
	public class Player
	{
		/// <summary>
		/// Invite state stored per key of RequestTree: one time per invite type, plus the accepting
		/// character number.
		/// </summary>
		public class RequestInvite
		{
			public enum Type
			{
				Party = 0,
				Friend = 1,
				Guild = 2
			}

			/// <summary>
			/// Keyed by invite type, so each type holds at most one time; calling Add again for the
			/// same type throws, so an existing time has to be overwritten through the indexer.
			/// </summary>
			public Dictionary<Type, System.DateTime> InviteTypeTree = new Dictionary<Type, System.DateTime>();

			public ulong AcceptCharNo { get; set; }
		}

		public const int s_InviteWaiting = 10;

		public Dictionary<ulong, RequestInvite> RequestTree = new Dictionary<ulong, RequestInvite>();

		public List<ulong> RequestRemoveList = new List<ulong>();

		public List<RequestInvite.Type> InviteTypeRemoveList = new List<RequestInvite.Type>();

		public List<ulong> ChatBlockList = new List<ulong>();

		public int ReviveCount { get; set; }

		/// <summary>
		/// Receives cash and stamina in Deserialize, so SetAccount must be called before that read.
		/// </summary>
		private Account account;

		public string CharName { get; private set; }

		public string GuildName { get; private set; }

		public int GuildMark { get; private set; }

		/// <summary>
		/// Set only by SetTutorial, Deserialize and DeserializeEnter; DeserializeView leaves it
		/// unchanged.
		/// </summary>
		private ulong charNo;

		public ulong CharNo
		{
			get
			{
				return charNo;
			}
		}

		public Logic.NTable.NFlyweight.NCharacter.Job.Flyweight Job { get; private set; }

		private Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight level;

		public Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight Level
		{
			get
			{
				return level;
			}
			// The setter accepts null and then skips the survey check. It also notifies the
			// battler on every assignment, even when the level does not change.
			set
			{
				level = value;
				Logic.Static.Entity.User.Property.Battler.OnChanged();
				// Only levels flagged as survey levels record their index; other levels keep the
				// previous survey value until ReleaseSurveyLevel runs or Deserialize resets it.
				// Example: a level with Survey true and Index 30 makes GetSurveyLevel return true
				// with 30.
				if (level != null && level.Level.Survey.Value)
				{
					surveyLevel = level.Level.Index.Value;
				}
			}
		}

		private Logic.NTable.NFlyweight.NStatic.Gender.Flyweight gender;

		public Logic.NTable.NFlyweight.NStatic.Gender.Flyweight Gender
		{
			get
			{
				return gender;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight body;

		public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight Body
		{
			get
			{
				return body;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight ear;

		public Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight Ear
		{
			get
			{
				return ear;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight face;

		public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight Face
		{
			get
			{
				return face;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight hair;

		public Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight Hair
		{
			get
			{
				return hair;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight hairColor;

		public Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight HairColor
		{
			get
			{
				return hairColor;
			}
		}

		private Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight lensColor;

		public Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight LensColor
		{
			get
			{
				return lensColor;
			}
		}

		/// <summary>
		/// Null means no name tag: the readers set it to null for index 0, and the serializers then
		/// omit the NameTag element.
		/// </summary>
		public Logic.NTable.NFlyweight.NAgent.NameTag.Flyweight NameTag { get; set; }

		private Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight hpAutoPotionFlyweight;

		public Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight HpAutoPotionFlyweight
		{
			get
			{
				return hpAutoPotionFlyweight;
			}
		}

		private Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight mpAutoPotionFlyweight;

		public Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight MpAutoPotionFlyweight
		{
			get
			{
				return mpAutoPotionFlyweight;
			}
		}

		public System.DateTime CreateTime { get; set; }

		public long Experience { get; set; }

		private int mailCount;

		public int MailCount
		{
			get
			{
				return mailCount;
			}
			set
			{
				mailCount = value;
			}
		}

		private int guildPoint;

		public int GuildPoint
		{
			get
			{
				return guildPoint;
			}
			set
			{
				guildPoint = value;
			}
		}

		private int guildTributeCount;

		public int GuildTributeCount
		{
			get
			{
				return guildTributeCount;
			}
			set
			{
				guildTributeCount = value;
			}
		}

		private bool autoInvite;

		public bool AutoInvite
		{
			get
			{
				return autoInvite;
			}
			set
			{
				autoInvite = value;
			}
		}

		/// <summary>
		/// Defaults to true, while the other option flags start false; none of the readers in this
		/// class change these flags.
		/// </summary>
		private bool partyExp = true;

		public bool PartyExp
		{
			get
			{
				return partyExp;
			}
			set
			{
				partyExp = value;
			}
		}

		private bool autoJoin;

		public bool AutoJoin
		{
			get
			{
				return autoJoin;
			}
			set
			{
				autoJoin = value;
			}
		}

		private bool callPartyFollow;

		public bool CallPartyFollow
		{
			get
			{
				return callPartyFollow;
			}
			set
			{
				callPartyFollow = value;
			}
		}

		private bool autoJoinBlock;

		public bool AutoJoinBlock
		{
			get
			{
				return autoJoinBlock;
			}
			set
			{
				autoJoinBlock = value;
			}
		}

		private bool openPartyFind;

		public bool OpenPartyFind
		{
			get
			{
				return openPartyFind;
			}
			set
			{
				openPartyFind = value;
			}
		}

		/// <summary>
		/// Filled only by DeserializeView; after the other readers it keeps its previous value,
		/// which is 0 on a new instance.
		/// </summary>
		private int simpleCombat;

		public int SimpleCombat
		{
			get
			{
				return simpleCombat;
			}
		}

		private int simpleHealth;

		public int SimpleHealth
		{
			get
			{
				return simpleHealth;
			}
		}

		private int simpleMana;

		public int SimpleMana
		{
			get
			{
				return simpleMana;
			}
		}

		/// <summary>
		/// Zero means no survey level is pending.
		/// </summary>
		private int surveyLevel;

		/// <summary>
		/// Returns the pending survey level through level with true, or 0 with false when none is
		/// pending; reading does not clear it, only ReleaseSurveyLevel or a new Deserialize does.
		/// </summary>
		public bool GetSurveyLevel(out int level)
		{
			if (surveyLevel == 0)
			{
				level = 0;
				return false;
			}
			else
			{
				level = surveyLevel;
				return true;
			}
		}

		public void ReleaseSurveyLevel()
		{
			surveyLevel = 0;
		}

		/// <summary>
		/// Last saved location: world flyweight, terrain index, terrain offset and a direction
		/// flag. Deserialize fills every field, DeserializeView sets only WorldFlyweight.
		/// </summary>
		public class TLastPosition
		{
			public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight WorldFlyweight { get; set; }

			public ushort TerrainIndex { get; set; }

			public int TerrainOffset { get; set; }

			public bool Direction { get; set; }
		}

		/// <summary>
		/// Created once and changed in place by the readers, so a reference obtained through
		/// LastPosition sees later updates.
		/// </summary>
		private TLastPosition lastPosition = new TLastPosition();

		public TLastPosition LastPosition
		{
			get
			{
				return lastPosition;
			}
		}

		private int currentSkillSetNum;

		private Party party;

		public Party Party
		{
			get
			{
				return party;
			}
			// Only null-to-party and party-to-null assignments pass the assertions: assigning a
			// party while one is set, or null while none is set, fails. Moving to another party
			// therefore takes two assignments, with null first.
			set
			{
				if (party == null)
				{
					Trace.Assert(null != value);
				}
				else
				{
					Trace.Assert(null == value);
				}

				party = value;
			}
		}

		public void SetAccount(Account account)
		{
			this.account = account;
		}

		public void SetBody(Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight body)
		{
			this.body = body;
		}

		public void SetEar(Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight ear)
		{
			this.ear = ear;
		}

		public void SetFace(Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight face)
		{
			this.face = face;
		}

		public void SetHair(Logic.NTable.NFlyweight.NCustomize.Hair.BinaryFlyweight hair)
		{
			this.hair = hair;
		}

		public void SetHairColor(Logic.NTable.NFlyweight.NCustomize.HairColor.Flyweight hairColor)
		{
			this.hairColor = hairColor;
		}

		public void SetLensColor(Logic.NTable.NFlyweight.NCustomize.LensColor.Flyweight lensColor)
		{
			this.lensColor = lensColor;
		}

		public void SetHpAutoPotionFlyweight(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
		{
			hpAutoPotionFlyweight = flyweight;
		}

		public void SetMpAutoPotionFlyweight(Logic.NTable.NFlyweight.NItem.AutoPotion.Flyweight flyweight)
		{
			mpAutoPotionFlyweight = flyweight;
		}

		/// <summary>
		/// Sets identity and job only; level, appearance and the other lookups keep their values,
		/// so the serializers, which read Level and the appearance fields, need those set
		/// separately.
		/// </summary>
		public void SetTutorial(ulong charNo, string charName, Logic.NTable.NFlyweight.NCharacter.Job.Flyweight job)
		{
			this.charNo = charNo;
			CharName = charName;
			Job = job;
		}

		public void SetCharName(string charName)
		{
			CharName = charName;
		}

		/// <summary>
		/// Reads the full record in a fixed order and resolves every index through the static
		/// tables; returns false when the read fails or any lookup misses. Fields are assigned
		/// along the way, so on false the values set before the failing step remain in place.
		/// </summary>
		public bool Deserialize(Swift.Infra.IO.AReader reader)
		{
			// Cleared first so that a survey level from an earlier read does not survive; the
			// Level assignment further down may set it again.
			surveyLevel = 0;
			System.DateTime createTime;
			string charName;
			// All values are read before any is used, so the order of these reads must match the
			// record exactly; moving one read shifts every value after it.
			var result = reader.Read(out charName);
			ulong charNo;
			result = reader.Read(out charNo);
			ushort jobIndex;
			result = reader.Read(out jobIndex);
			ushort genderIndex;
			result = reader.Read(out genderIndex);
			ushort levelIndex;
			result = reader.Read(out levelIndex);
			long experience;
			result = reader.Read(out experience);
			ushort worldIndex;
			result = reader.Read(out worldIndex);
			ushort terrainIndex;
			result = reader.Read(out terrainIndex);
			int terrainOffset;
			result = reader.Read(out terrainOffset);
			bool directionX;
			result = reader.Read(out directionX);
			ushort bodyIndex;
			result = reader.Read(out bodyIndex);
			ushort earIndex;
			result = reader.Read(out earIndex);
			ushort faceIndex;
			result = reader.Read(out faceIndex);
			ushort hairIndex;
			result = reader.Read(out hairIndex);
			ushort hairColorIndex;
			result = reader.Read(out hairColorIndex);
			ushort lensColorIndex;
			result = reader.Read(out lensColorIndex);
			ushort nameTagIndex;
			result = reader.Read(out nameTagIndex);
			int mailCount;
			result = reader.Read(out mailCount);
			long cash;
			result = reader.Read(out cash);
			int stamina;
			result = reader.Read(out stamina);
			int expandStamina;
			result = reader.Read(out expandStamina);
			int guildPoint;
			result = reader.Read(out guildPoint);
			int guildTributeCount;
			result = reader.Read(out guildTributeCount);
			ushort hpAutoPotionIndex;
			result = reader.Read(out hpAutoPotionIndex);
			ushort mpAutoPotionIndex;
			result = reader.Read(out mpAutoPotionIndex);
			result = reader.Read(out createTime);

			if (result == false)
			{
				return false;
			}

			CreateTime = createTime;

			CharName = charName;
			this.charNo = charNo;
			Experience = experience;

			// The world lookup comes before the account and job steps, so a missing world returns
			// false with the position partly unset and the account untouched.
			lastPosition.WorldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
			if (lastPosition.WorldFlyweight == null)
				return false;

			lastPosition.TerrainIndex = terrainIndex;
			lastPosition.TerrainOffset = terrainOffset;
			lastPosition.Direction = directionX;

			this.mailCount = mailCount;
			this.guildPoint = guildPoint;
			this.guildTributeCount = guildTributeCount;

			Trace.Assert(null != account);
			account.Cash = cash;
			// Both stamina values are passed together with the current ServerTick.
			account.SetStamina(false, stamina, Logic.Static.Entity.ServerTick);
			account.SetExpandStamina(false, expandStamina, Logic.Static.Entity.ServerTick);

			// The job is resolved after the account has been updated, so a bad job index returns
			// false with cash and stamina already applied.
			Job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
			if (Job == null)
				return false;

			Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight level;
			// Levels are looked up inside the job's own LevelTree, so the job must resolve first,
			// and a level index unknown to that job fails the read.
			var found = Job.LevelTree.TryGetValue(levelIndex, out level);
			if (found == false)
				return false;
			// Assigned through the property rather than the field, so the battler is notified and
			// a survey level may be recorded.
			Level = level;

			gender = Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance.Container.SearchIndex(genderIndex);
			if (gender == null)
				return false;

			body = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(bodyIndex);
			if (body == null)
				return false;

			ear = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.SearchIndex(earIndex);
			if (ear == null)
				return false;

			face = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchIndex(faceIndex);
			if (face == null)
				return false;

			hair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchIndex(hairIndex);
			if (hair == null)
				return false;

			hairColor = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchIndex(hairColorIndex);
			if (hairColor == null)
				return false;

			lensColor = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.Container.SearchIndex(lensColorIndex);
			if (lensColor == null)
				return false;

			// Index 0 means no name tag and is never looked up; any other index must resolve or
			// the read fails.
			if (nameTagIndex != 0)
			{
				NameTag = Logic.NTable.NFlyweight.NAgent.NameTag.Static.Instance.Container.SearchIndex(nameTagIndex);
				if (NameTag == null)
					return false;
			}
			else
			{
				NameTag = null;
			}

			// Unlike the name tag, both potion indices must resolve; index 0 is looked up like any
			// other value.
			hpAutoPotionFlyweight = Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.SearchIndex(hpAutoPotionIndex);
			if (hpAutoPotionFlyweight == null)
				return false;

			mpAutoPotionFlyweight = Logic.NTable.NFlyweight.NItem.AutoPotion.Static.Instance.Container.SearchIndex(mpAutoPotionIndex);
			if (mpAutoPotionFlyweight == null)
				return false;

			return result;
		}

		/// <summary>
		/// Reads a summary record whose order differs from Deserialize: createTime follows gender,
		/// and guild and status fields follow appearance. It stores the name, guild name, job,
		/// level, appearance, last world and the three simple status values. A lookup miss is
		/// reported through Trace.Fail and reading goes on, leaving that field null.
		/// </summary>
		public void DeserializeView(Swift.Infra.IO.AReader reader)
		{
			System.DateTime createTime;
			string charName;
			var result = reader.Read(out charName);
			ushort jobIndex;
			result = reader.Read(out jobIndex);
			ushort levelIndex;
			result = reader.Read(out levelIndex);
			ushort genderIndex;
			result = reader.Read(out genderIndex);
			result = reader.Read(out createTime);
			ushort bodyIndex;
			result = reader.Read(out bodyIndex);
			ushort earIndex;
			result = reader.Read(out earIndex);
			ushort faceIndex;
			result = reader.Read(out faceIndex);
			ushort hairIndex;
			result = reader.Read(out hairIndex);
			ushort hairColorIndex;
			result = reader.Read(out hairColorIndex);
			ushort lensColorIndex;
			result = reader.Read(out lensColorIndex);
			ushort nameTagIndex;
			result = reader.Read(out nameTagIndex);
			ushort extraIndex1;
			result = reader.Read(out extraIndex1);
			ushort extraIndex2;
			result = reader.Read(out extraIndex2);
			int guildMark;
			result = reader.Read(out guildMark);
			short guildPositionIndex;
			result = reader.Read(out guildPositionIndex);
			string guildName;
			result = reader.Read(out guildName);
			int extraValue1;
			result = reader.Read(out extraValue1);
			int extraValue2;
			result = reader.Read(out extraValue2);
			int extraValue3;
			result = reader.Read(out extraValue3);
			int extraValue4;
			result = reader.Read(out extraValue4);
			int extraValue5;
			result = reader.Read(out extraValue5);
			int extraValue6;
			result = reader.Read(out extraValue6);
			System.DateTime lastLoginTime;
			result = reader.Read(out lastLoginTime);
			ushort lastLoginWorldOffset;
			result = reader.Read(out lastLoginWorldOffset);
			int simpleStatusCombat;
			result = reader.Read(out simpleStatusCombat);
			int simpleStatusHealth;
			result = reader.Read(out simpleStatusHealth);
			int simpleStatusMana;
			result = reader.Read(out simpleStatusMana);

			CharName = charName;
			GuildName = guildName;

			// Job is used below to find the level; without a job the level stays null.
			Job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
			if (Job == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong JobIndex : " + jobIndex);
			}

			// Starts as null so that a missing job falls through to the level failure report
			// below, and the variable is definitely assigned for the out-less path.
			Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight level = null;
			if (Job != null)
				Job.LevelTree.TryGetValue(levelIndex, out level);
			Level = level;
			if (Level == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Level : " + levelIndex);
			}

			gender = Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance.Container.SearchIndex(genderIndex);
			if (gender == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Gender : " + genderIndex);
			}

			body = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(bodyIndex);
			if (body == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Body : " + bodyIndex);
			}

			ear = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.SearchIndex(earIndex);
			if (ear == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Ear : " + earIndex);
			}

			face = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchIndex(faceIndex);
			if (face == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Face : " + faceIndex);
			}

			hair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchIndex(hairIndex);
			if (hair == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Hair : " + hairIndex);
			}

			hairColor = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchIndex(hairColorIndex);
			if (hairColor == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong HairColor : " + hairColorIndex);
			}

			lensColor = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.Container.SearchIndex(lensColorIndex);
			if (lensColor == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong LensColor : " + lensColorIndex);
			}

			// Only WorldFlyweight of the last position changes here; a miss leaves it null without
			// a failure report.
			lastPosition.WorldFlyweight = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(lastLoginWorldOffset);

			simpleCombat = simpleStatusCombat;
			simpleHealth = simpleStatusHealth;
			simpleMana = simpleStatusMana;

			Logic.NSystem.Static.Trace.Assert(result, string.Empty);
		}

		/// <summary>
		/// Reads a shorter record: identity, job, gender, level, appearance, name tag, guild name
		/// and mark. Like DeserializeView, it reports misses through Trace.Fail and goes on; it is
		/// the only reader here that sets GuildMark.
		/// </summary>
		public void DeserializeEnter(Swift.Infra.IO.AReader reader)
		{
			string charName;
			var result = reader.Read(out charName);
			ulong charNo;
			result = reader.Read(out charNo);
			ushort jobIndex;
			result = reader.Read(out jobIndex);
			ushort genderIndex;
			result = reader.Read(out genderIndex);
			ushort levelIndex;
			result = reader.Read(out levelIndex);
			ushort bodyIndex;
			result = reader.Read(out bodyIndex);
			ushort earIndex;
			result = reader.Read(out earIndex);
			ushort faceIndex;
			result = reader.Read(out faceIndex);
			ushort hairIndex;
			result = reader.Read(out hairIndex);
			ushort hairColorIndex;
			result = reader.Read(out hairColorIndex);
			ushort lensColorIndex;
			result = reader.Read(out lensColorIndex);
			ushort nameTagIndex;
			result = reader.Read(out nameTagIndex);
			string guildName;
			result = reader.Read(out guildName);
			int guildMark;
			result = reader.Read(out guildMark);

			CharName = charName;
			this.charNo = charNo;

			Job = Logic.NTable.NFlyweight.NCharacter.Job.Static.Instance.Container.SearchIndex(jobIndex);
			if (Job == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong JobIndex : " + jobIndex);
			}

			gender = Logic.NTable.NFlyweight.NStatic.Gender.Static.Instance.Container.SearchIndex(genderIndex);
			if (Gender == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong GenderIndex : " + genderIndex);
			}

			Logic.NTable.NFlyweight.NCharacter.JobLevel.BinaryFlyweight level = null;
			if (Job != null)
				Job.LevelTree.TryGetValue(levelIndex, out level);
			Level = level;
			if (Level == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Level : " + levelIndex);
			}

			body = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(bodyIndex);
			if (body == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Body : " + bodyIndex);
			}

			ear = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.SearchIndex(earIndex);
			if (ear == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Ear : " + earIndex);
			}

			face = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.SearchIndex(faceIndex);
			if (face == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Face : " + faceIndex);
			}

			hair = Logic.NTable.NFlyweight.NCustomize.Hair.Static.Instance.BinaryContainer.SearchIndex(hairIndex);
			if (hair == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong Hair : " + hairIndex);
			}

			hairColor = Logic.NTable.NFlyweight.NCustomize.HairColor.Static.Instance.Container.SearchIndex(hairColorIndex);
			if (hairColor == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong HairColor : " + hairColorIndex);
			}

			lensColor = Logic.NTable.NFlyweight.NCustomize.LensColor.Static.Instance.Container.SearchIndex(lensColorIndex);
			if (lensColor == null)
			{
				Logic.NSystem.Static.Trace.Fail("Wrong LensColor : " + lensColorIndex);
			}

			// Same rule as in Deserialize: 0 clears the name tag without a lookup.
			if (nameTagIndex != 0)
			{
				NameTag = Logic.NTable.NFlyweight.NAgent.NameTag.Static.Instance.Container.SearchIndex(nameTagIndex);
				if (NameTag == null)
				{
					Logic.NSystem.Static.Trace.Fail("Wrong NameTag : " + nameTagIndex);
				}
			}
			else
			{
				NameTag = null;
			}

			GuildName = guildName;
			GuildMark = guildMark;

			Logic.NSystem.Static.Trace.Assert(result, string.Empty);
		}

		/// <summary>
		/// Writes the fields, including the last position but not Ear, inside one XmlFormatter
		/// scope. Job, Level, the position's world and the appearance lookups are dereferenced
		/// directly, so they must already be resolved, as after a successful Deserialize.
		/// </summary>
		public void SerializeUser(XmlWriter xmlWriter)
		{
			using (var xmlFormatter = new XmlFormatter (xmlWriter, this))
			{
				xmlFormatter.Write("char_name", CharName);
				xmlFormatter.Write("char_no", CharNo);	
				xmlFormatter.Write("job_code", Job.Code.Value);
				xmlFormatter.Write("level", Level.Level.Index.Value);
				xmlFormatter.Write("experience", Experience);
				xmlFormatter.Write("WorldIndex", lastPosition.WorldFlyweight.Index);
				xmlFormatter.Write("TerrainIndex", lastPosition.TerrainIndex);
				xmlFormatter.Write("TerrainOffset", lastPosition.TerrainOffset);
				xmlFormatter.Write("DirectionX", lastPosition.Direction);
				xmlFormatter.Write("Body", body.Index);
				xmlFormatter.Write("Face", face.Index);
				xmlFormatter.Write("Hair", hair.Index);
				xmlFormatter.Write("HairColor", hairColor.Index.Value);
				xmlFormatter.Write("LensColor", lensColor.Index.Value);

				// The NameTag element is written only when a tag is set, so anything reading this
				// XML must treat it as optional.
				if (NameTag != null)
				{
					xmlFormatter.Write("NameTag", NameTag.Index.Value);
				}
			}
		}

		/// <summary>
		/// Same layout as SerializeUser but without the position elements and with Ear added after
		/// Body; it needs the same fields resolved.
		/// </summary>
		public void SerializeAgent(XmlWriter xmlWriter)
		{
			using (var xmlFormatter = new XmlFormatter (xmlWriter, this))
			{
				xmlFormatter.Write("char_name", CharName);
				xmlFormatter.Write("char_no", CharNo);	
				xmlFormatter.Write("job_code", Job.Code.Value);
				xmlFormatter.Write("level", Level.Level.Index.Value);
				xmlFormatter.Write("experience", Experience);
				xmlFormatter.Write("Body", body.Index);
				xmlFormatter.Write("Ear", ear.Index);
				xmlFormatter.Write("Face", face.Index);
				xmlFormatter.Write("Hair", hair.Index);
				xmlFormatter.Write("HairColor", hairColor.Index.Value);
				xmlFormatter.Write("LensColor", lensColor.Index.Value);

				if (NameTag != null)
				{
					xmlFormatter.Write("NameTag", NameTag.Index.Value);
				}
			}
		}
	}
}
