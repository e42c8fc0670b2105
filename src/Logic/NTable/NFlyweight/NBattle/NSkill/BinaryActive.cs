/*
 * Carries an active skill's settings in binary runtime form and moves them through a stream.
 * Serialize walks an Active flyweight and writes its values with an AWriter, and Deserialize reads
 * the same sequence back into a BinaryActive with an AReader. The stream is positional and has no
 * field names, so every write in Serialize must be matched by a read of the same type at the same
 * place in Deserialize. That includes the leading Null flag and the per-section Null flags that
 * decide whether a section's body follows. Tags, skills, activators and results are stored as
 * handles, indices or codes and are looked up in static tables when first accessed, then cached in
 * private fields. Nested classes hold the optional sections and list elements, and several have
 * their own Serialize/Deserialize pairs that the outer methods call in sequence.
 */
using System;

namespace Logic.NTable.NFlyweight.NBattle.NSkill
{
	/// <summary>
	/// A data holder filled in place by Deserialize. Its public fields are assigned directly, and
	/// the tag properties turn the stored handles into flyweights on demand.
	/// </summary>
	public class BinaryActive
	{
		/// <summary>
		/// True when the stream marked this record empty. Deserialize then returns right after
		/// reading the flag, and every other field keeps its initializer or default value.
		/// </summary>
		public bool Null;
		public int NeedHealth;
		public int NeedMana;
		public int NeedHeight;
		public bool Jump;
		public bool JumpLockIgonre;
		public bool Ground;
		public bool Vertical;
		public bool PortalArea;
		public bool TownArea;
		public bool ChangeTarget;
		public bool TargetActorDirection;
		
		/// <summary>
		/// Resolved by code through the servant-set container during Deserialize, not lazily like
		/// the tags below.
		/// </summary>
		public Logic.NTable.NFlyweight.NDummy.ServantSet.Flyweight ConsumeServant;
		
		public Target.Flyweight Target;
		
		/// <summary>
		/// Raw tag handle as read from the stream. Serialize writes 0 here when the source tag has
		/// no flyweight.
		/// </summary>
		public ushort cooltimeNotUseBuffTagIndex;
		private Tag.BinaryFlyweight cooltimeNotUseBuffTag;
		/// <summary>
		/// On first read, looks the handle up in the tag table's HandleIndexTree and caches what it
		/// finds. If TryGetValue finds nothing, the cache stays null, so every later read repeats
		/// the lookup and returns null again.
		/// </summary>
		public Tag.BinaryFlyweight CooltimeNotUseBuffTag
		{
			get
			{
				if (this.cooltimeNotUseBuffTag == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(cooltimeNotUseBuffTagIndex, out this.cooltimeNotUseBuffTag);
				}
				return this.cooltimeNotUseBuffTag;
			}
		}
		
		public ushort blockBuffTagIndex;
		private Tag.BinaryFlyweight blockBuffTag;
		/// <summary>
		/// The same lazy lookup and cache as CooltimeNotUseBuffTag, keyed by blockBuffTagIndex.
		/// </summary>
		public Tag.BinaryFlyweight BlockBuffTag
		{
			get
			{
				if (this.blockBuffTag == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(blockBuffTagIndex, out this.blockBuffTag);
				}
				return this.blockBuffTag;
			}
		}
		
		public ushort removeBuffTagIndex;
		private Tag.BinaryFlyweight removeBuffTag;
		/// <summary>
		/// The same lazy lookup and cache, keyed by removeBuffTagIndex. This first slot is paired
		/// with RemoveBuffTimeLength.
		/// </summary>
		public Tag.BinaryFlyweight RemoveBuffTag
		{
			get
			{
				if (this.removeBuffTag == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(removeBuffTagIndex, out this.removeBuffTag);
				}
				return this.removeBuffTag;
			}
		}

		/// <summary>
		/// Slots two to four repeat the first remove-buff slot. Each is paired with the
		/// RemoveBuffTimeLength field of the same number, and all three come later in the stream
		/// than slot one.
		/// </summary>
		public ushort removeBuffTagIndex2;
		private Tag.BinaryFlyweight removeBuffTag2;
		public Tag.BinaryFlyweight RemoveBuffTag2
		{
			get
			{
				if (this.removeBuffTag2 == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(removeBuffTagIndex2, out this.removeBuffTag2);
				}
				return this.removeBuffTag2;
			}
		}

		public ushort removeBuffTagIndex3;
		private Tag.BinaryFlyweight removeBuffTag3;
		public Tag.BinaryFlyweight RemoveBuffTag3
		{
			get
			{
				if (this.removeBuffTag3 == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(removeBuffTagIndex3, out this.removeBuffTag3);
				}
				return this.removeBuffTag3;
			}
		}

		public ushort removeBuffTagIndex4;
		private Tag.BinaryFlyweight removeBuffTag4;
		public Tag.BinaryFlyweight RemoveBuffTag4
		{
			get
			{
				if (this.removeBuffTag4 == null)
				{
					Tag.Static.Instance.HandleIndexTree.TryGetValue(removeBuffTagIndex4, out this.removeBuffTag4);
				}
				return this.removeBuffTag4;
			}
		}

		public int TimeLength;

		/// <summary>
		/// These sub-objects are created up front so the nested Deserialize calls can fill them in
		/// place. Deserialize adds to them and never replaces them.
		/// </summary>
		public Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight	Cooltime = new Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight();
		public Logic.NTable.NSubFlyweight.Casting.BinaryFlyweight	Casting = new Logic.NTable.NSubFlyweight.Casting.BinaryFlyweight();
		public System.Collections.Generic.List<StateElement>		State = new System.Collections.Generic.List<StateElement>();
		public System.Collections.Generic.List<OptionalElement>		Optional = new System.Collections.Generic.List<OptionalElement>();

        /// <summary>
        /// Stays -1 only when the record is Null, because Deserialize otherwise overwrites it with
        /// the value from the stream.
        /// </summary>
        public int SubTimeLength = -1;
        /// <summary>
        /// Set by OnAfterLink on its first call, so later calls return at once.
        /// </summary>
        private bool link;

		public LinkAttackSub         LinkAttack = new LinkAttackSub();
		
		public LinkPrepareSub        LinkPrepare = new LinkPrepareSub();
		
		public LinkSkillSub          LinkSkill = new LinkSkillSub();
		/// <summary>
		/// Elements come from DecreaseCooltimeElementSub.Deserialize. Each holds a skill index that
		/// is resolved lazily.
		/// </summary>
		public System.Collections.Generic.List<DecreaseCooltimeElementSub>         LinkSkillDecreaseCooltime = new System.Collections.Generic.List<DecreaseCooltimeElementSub>();

		public TimeLimitSub          TimeLimit = new TimeLimitSub();

		public bool UseNeedManaPermill;

		public bool UseKeepCooltime;

		public bool CheckFlash;

		public DecreaseCooltimeSub   DecreaseCooltime = new DecreaseCooltimeSub();

		public AimSub                Aim = new AimSub();

		public RegistSub             Regist = new RegistSub();

		public int RemoveBuffTimeLength;
        public int RemoveBuffTimeLength2;
        public int RemoveBuffTimeLength3;
        public int RemoveBuffTimeLength4;

		/// <summary>
		/// Filled from type strings that Deserialize converts to world types.
		/// </summary>
		public System.Collections.Generic.List<LimitFieldElement> LimitField = new System.Collections.Generic.List<LimitFieldElement>();

		/// <summary>
		/// Stream strings are turned into these members with Enum.Parse, so the member names must
		/// match the stored text exactly. None is the default (value 0) that a field keeps when its
		/// button string is empty.
		/// </summary>
		public enum EButtonType
		{
			None,

			Left,
			Right,
			Up,
			Down,

			Attack,
			Jump,

			__MAX__
		}

		public bool PassiveCheck;

		/// <summary>
		/// Optional block of button rules. Its body is read only when its stream flag is false.
		/// </summary>
		public FromButtonSub FromButton = new FromButtonSub();

		public int ChoiceWithButtonCount;
		public bool CheckSkillIng;

		public ServantMoveSub ServantMove = new ServantMoveSub();
		/// <summary>
		/// Writes the record in a fixed order: the Null flag, the requirement values and flags, the
		/// servant and target codes, three tag handles, the time lengths, the extra remove-buff
		/// slots, and then the nested sections and lists. A Null source writes only the flag. Each
		/// optional section writes its own Null flag and writes its body only when that flag is
		/// false.
		/// </summary>
		public static void Serialize(Logic.NTable.NFlyweight.NBattle.NSkill.Active flyweight, Swift.Infra.IO.AWriter writer)
		{
			bool iNull = flyweight.Null;
			writer.Write(iNull);
			if (iNull)
				return;

			int iNeedHealth = flyweight.NeedHealth.Value;
			int iNeedMana = flyweight.NeedMana.Value;
			int iNeedHeight = flyweight.NeedHeight.Value;

			bool iJump = flyweight.Jump.Value;
			bool iJumpLockIgnore = flyweight.JumpLockIgonre.Value;
			bool iGround = flyweight.Ground.Value;
			bool iVertical = flyweight.Vertical.Value;
			bool iPortalArea = flyweight.PortalArea.Value;
			bool iTownArea = flyweight.TownArea.Value;
			bool iChangeTarget = flyweight.ChangeTarget.Value;
			bool iTargetActorDirection = flyweight.TargetActorDirection.Value;

			string iConsumeServant = flyweight.ConsumeServant.Value;

			string iTarget = flyweight.Target.Value;
			
			// A tag without a flyweight is written as 0 instead of a handle. The same rule applies
			// to every tag handle below.
			ushort iCooltimeNotUseBuffTag = flyweight.CooltimeNotUseBuffTag.Flyweight == null ? (ushort)0 : flyweight.CooltimeNotUseBuffTag.Flyweight.HandleIndex;
			
			ushort iBlockBuffTag = flyweight.BlockBuffTag.Flyweight == null ? (ushort)0 : flyweight.BlockBuffTag.Flyweight.HandleIndex;
			
			ushort iRemoveBuffTag = flyweight.RemoveBuffTag.Flyweight == null ? (ushort)0 : flyweight.RemoveBuffTag.Flyweight.HandleIndex;
			
			int iTimeLength = flyweight.TimeLength;

            int iSubTimeLength = flyweight.SubTimeLength;

			int iRemoveBuffTimeLength = flyweight.RemoveBuffTimeLength.Value;

			// Values were gathered into locals first. Only the order of these writes matters to
			// Deserialize.
			writer.Write(iNeedHealth);

			writer.Write(iNeedMana);

			writer.Write(iNeedHeight);

			writer.Write(iJump);
			writer.Write(iJumpLockIgnore);
			writer.Write(iGround);
			writer.Write(iVertical);
			writer.Write(iPortalArea);
			writer.Write(iTownArea);
			writer.Write(iChangeTarget);
			writer.Write(iTargetActorDirection);

			writer.Write(iConsumeServant);

			writer.Write(iTarget);

			writer.Write(iCooltimeNotUseBuffTag);

			writer.Write(iBlockBuffTag);

			writer.Write(iRemoveBuffTag);
			
			writer.Write(iTimeLength);

            writer.Write(iSubTimeLength);

			writer.Write(iRemoveBuffTimeLength);

            // These three slots are written after RemoveBuffTimeLength as alternating tag/time
            // pairs, and Deserialize reads them back in that same order.
            ushort iRemoveBuffTag2 = flyweight.RemoveBuffTag2.Flyweight == null ? (ushort)0 : flyweight.RemoveBuffTag2.Flyweight.HandleIndex;
            int iRemoveBuffTimeLength2 = flyweight.RemoveBuffTimeLength2.Value;

            ushort iRemoveBuffTag3 = flyweight.RemoveBuffTag3.Flyweight == null ? (ushort)0 : flyweight.RemoveBuffTag3.Flyweight.HandleIndex;
            int iRemoveBuffTimeLength3 = flyweight.RemoveBuffTimeLength3.Value;

            ushort iRemoveBuffTag4 = flyweight.RemoveBuffTag4.Flyweight == null ? (ushort)0 : flyweight.RemoveBuffTag4.Flyweight.HandleIndex;
            int iRemoveBuffTimeLength4 = flyweight.RemoveBuffTimeLength4.Value;

            writer.Write(iRemoveBuffTag2);
            writer.Write(iRemoveBuffTimeLength2);
            writer.Write(iRemoveBuffTag3);
            writer.Write(iRemoveBuffTimeLength3);
            writer.Write(iRemoveBuffTag4);
            writer.Write(iRemoveBuffTimeLength4);

			bool iPassiveCheck = flyweight.PassiveCheck.Value;
			writer.Write(iPassiveCheck);

			// The cooltime and casting blocks are handed to their own serializers, and Deserialize
			// calls the matching readers at this same point.
			Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight.Serialize(flyweight.Cooltime, writer);

			Logic.NTable.NSubFlyweight.Casting.BinaryFlyweight.Serialize(flyweight.Casting, writer);

			// Lists are written as a count followed by that many elements, so an empty list writes
			// only 0.
			int iState = flyweight.State.Count;
			writer.Write(iState);
			foreach (var eeState in flyweight.State)
			{
				int iOrder = eeState.Order.Value;
				int iRepeatCount = eeState.RepeatCount.Value;
				int iNeedHealth2 = eeState.NeedHealth.Value;
				int iNeedMana2 = eeState.NeedMana.Value;
				bool iSkipForUseButton = eeState.SkipForUseButton.Value;
				bool iSkipForResult = eeState.SkipForResult.Value;
				bool iSkipForNoTarget = eeState.SkipForNoTarget.Value;
				// Button fields are written as raw strings. Deserialize parses them into
				// EButtonType values.
				string iSkipWithButton = eeState.SkipWithButton.Value;
				string iActivator = eeState.Activator.Value;
				string iResult = eeState.Result.Value;
				bool iChoiceKeyDownLeft = eeState.ChoiceKeyDownLeft.Value;
				bool iChoiceKeyDownRight = eeState.ChoiceKeyDownRight.Value;
				// A '/'-separated list of button names, kept as one string in the stream.
				string iChoiceWithButton = eeState.ChoiceWithButton.Value;

				writer.Write(iOrder);
				writer.Write(iRepeatCount);
				writer.Write(iNeedHealth2);
				writer.Write(iNeedMana2);
				writer.Write(iSkipForUseButton);
				writer.Write(iSkipForResult);
				writer.Write(iSkipForNoTarget);
				writer.Write(iSkipWithButton);
				writer.Write(iActivator);
				writer.Write(iResult);
				writer.Write(iChoiceKeyDownLeft);
				writer.Write(iChoiceKeyDownRight);
				writer.Write(iChoiceWithButton);
			}

			int iOptional = flyweight.Optional.Count;
			writer.Write(iOptional);
			foreach (var eOptional in flyweight.Optional)
			{
				OptionalElement.Serialize(eOptional, writer);
			}

			bool iUseNeedManaPermill = flyweight.UseNeedManaPermill.Value;
			writer.Write(iUseNeedManaPermill);

			// Optional section: a Null flag, followed by the tag handle and option data only when
			// the flag is false.
			bool iLinkAttackNull = flyweight.LinkAttack.Null;
			writer.Write(iLinkAttackNull);
			if (iLinkAttackNull == false)
			{
				ushort iLinkAttackTag = flyweight.LinkAttack.Tag.Flyweight.HandleIndex;
				writer.Write(iLinkAttackTag);

				Logic.NTable.NSubFlyweight.Option.Serialize(flyweight.LinkAttack.Option, writer);
			}

			// Same layout as LinkAttack, but the body is a tag handle plus a time length.
			bool iLinkPrepareNull = flyweight.LinkPrepare.Null;
			writer.Write(iLinkPrepareNull);
			if (iLinkPrepareNull == false)
			{
				ushort iLinkPrepareTag = flyweight.LinkPrepare.Tag.Flyweight.HandleIndex;
				writer.Write(iLinkPrepareTag);

				int iLinkPrepareTimeLength = flyweight.LinkPrepare.TimeLength.Value;
				writer.Write(iLinkPrepareTimeLength);
			}

			// LinkSkill writes its own Null flag inside its serializer.
			LinkSkillSub.Serialize(flyweight.LinkSkill, writer);

			int iLinkSkillDecreaseCooltime = flyweight.LinkSkillDecreaseCooltime.Count;
			writer.Write(iLinkSkillDecreaseCooltime);
			foreach (var eLinkSkillDecreaseCooltime in flyweight.LinkSkillDecreaseCooltime)
			{
				DecreaseCooltimeElementSub.Serialize(eLinkSkillDecreaseCooltime, writer);
			}

			bool iUseKeepCooltime = flyweight.UseKeepCooltime.Value;
			writer.Write(iUseKeepCooltime);

			bool iCheckFlash = flyweight.CheckFlash.Value;
			writer.Write(iCheckFlash);

			// TimeLimit, DecreaseCooltime, Aim and Regist each follow the flag-then-body pattern.
			// A true flag writes nothing else for that section.
			bool iTimeLimitNull = flyweight.TimeLimit.Null;
			writer.Write(iTimeLimitNull);
			if (iTimeLimitNull == false)
			{
				int iTimeLimitMaxCount = flyweight.TimeLimit.MaxCount.Value;
				int iTimeLimitTimeLength = flyweight.TimeLimit.TimeLength.Value;
				writer.Write(iTimeLimitMaxCount);
				writer.Write(iTimeLimitTimeLength);
			}

			bool iDecreaseCooltimeNull = flyweight.DecreaseCooltime.Null;
			writer.Write(iDecreaseCooltimeNull);
			if (iDecreaseCooltimeNull == false)
			{
				int iDecreaseCooltimeTimeLength = flyweight.DecreaseCooltime.TimeLength.Value;
				writer.Write(iDecreaseCooltimeTimeLength);
			}

			bool iAimNull = flyweight.Aim.Null;
			writer.Write(iAimNull);
			if (iAimNull == false)
			{
				int iAimMaxTimeLength = flyweight.Aim.MaxTimeLength.Value;
				int iAimMaxAngle = flyweight.Aim.MaxAngle.Value;
				writer.Write(iAimMaxTimeLength);
				writer.Write(iAimMaxAngle);
			}

			bool iRegistNull = flyweight.Regist.Null;
			writer.Write(iRegistNull);
			if (iRegistNull == false)
			{
				bool iRegistEnable = flyweight.Regist.Enable.Value;
				writer.Write(iRegistEnable);
				Logic.NTable.NSubFlyweight.Option.Serialize(flyweight.Regist.Option, writer);
			}
			// Each world-limit entry is stored as its type string, preceded by the count.
			int iLimitField = flyweight.LimitField.Count;
			writer.Write(iLimitField);
			foreach (Active.LimitFieldElement eLimitField in flyweight.LimitField)
			{
				string iType = eLimitField.Type.Value;
				writer.Write(iType);
			}

			// The button block has nested data: the Use flag, a count, and then three strings for
			// each button (condition, first code, second code).
			bool iFromButtonNull = flyweight.FromButton.Null;
			writer.Write(iFromButtonNull);
			if (iFromButtonNull == false)
			{
				bool iUse = flyweight.FromButton.Use.Value;
				writer.Write(iUse);
				int iButtons = flyweight.FromButton.Buttons.Count;
				writer.Write(iButtons);

				foreach (var eButtons in flyweight.FromButton.Buttons)
				{
					string iCondition = eButtons.Condition.Value;
					writer.Write(iCondition);

					string iCode1 = eButtons.Code1.Value;
					writer.Write(iCode1);

					string iCode2 = eButtons.Code2.Value;
					writer.Write(iCode2);
				}
			}

			int iChoiceWithButtonCount = flyweight.ChoiceWithButtonCount.Value;
			writer.Write(iChoiceWithButtonCount);

			bool iCheckSkillIng = flyweight.CheckSkillIng.Value;
			writer.Write(iCheckSkillIng);

			// ServantMove is the last block in the stream, and Deserialize also ends with the
			// matching call.
			ServantMoveSub.Serialize(flyweight.ServantMove, writer);
		}

		/// <summary>
		/// Reads the layout written by Serialize into an existing instance. The list fields are
		/// only appended to, so deserializing twice into the same instance doubles their contents.
		/// </summary>
		public static void Deserialize(BinaryActive flyweight, Swift.Infra.IO.AReader reader)
		{
			bool iNull;
			reader.Read(out iNull);

			flyweight.Null = iNull;
			if (flyweight.Null)
				return;

			// The read order here must match Serialize's write order exactly. A mismatch shifts
			// every later value to the wrong field.
			int iNeedHealth;
			reader.Read(out iNeedHealth);
			int iNeedMana;
			reader.Read(out iNeedMana);
			int iNeedHeight;
			reader.Read(out iNeedHeight);
			bool iJump;
			reader.Read(out iJump);
			bool iJumpLockIgnore;
			reader.Read(out iJumpLockIgnore);
			bool iGround;
			reader.Read(out iGround);
			bool iVertical;
			reader.Read(out iVertical);
			bool iPortalArea;
			reader.Read(out iPortalArea);
			bool iTownArea;
			reader.Read(out iTownArea);
			bool iChangeTarget;
			reader.Read(out iChangeTarget);
			bool iTargetActorDirection;
			reader.Read(out iTargetActorDirection);

			string iConsumeServant;
			reader.Read(out iConsumeServant);

			string iTarget;
			reader.Read(out iTarget);

			ushort iCooltimeNotUseBuffTag;
			reader.Read(out iCooltimeNotUseBuffTag);

			ushort iBlockBuffTag;
			reader.Read(out iBlockBuffTag);

			ushort iRemoveBuffTag;
			reader.Read(out iRemoveBuffTag);

			int iTimeLength;
			reader.Read(out iTimeLength);

			int iSubTimeLength;
			reader.Read(out iSubTimeLength);

			int iRemoveBuffTimeLength;
			reader.Read(out iRemoveBuffTimeLength);

			flyweight.NeedHealth = iNeedHealth;
			flyweight.NeedMana = iNeedMana;
			flyweight.NeedHeight = iNeedHeight;
			flyweight.Jump = iJump;
			flyweight.JumpLockIgonre = iJumpLockIgnore;
			flyweight.Ground = iGround;
			flyweight.Vertical = iVertical;
			flyweight.PortalArea = iPortalArea;
			flyweight.TownArea = iTownArea;
			flyweight.ChangeTarget = iChangeTarget;
			flyweight.TargetActorDirection = iTargetActorDirection;

			// The servant and target codes are resolved right away through their static
			// containers' SearchCode, so those tables need to be loaded before this call. The
			// result for an unknown code depends on SearchCode.
			flyweight.ConsumeServant = Logic.NTable.NFlyweight.NDummy.ServantSet.Static.Instance.Container.SearchCode(iConsumeServant);

			flyweight.Target = Logic.NTable.NFlyweight.NBattle.Target.Static.Instance.Container.SearchCode(iTarget);

			// Tag handles are only stored here, and the properties resolve them on first access.
			// The tag table therefore only has to be ready by the time a tag is read.
			flyweight.cooltimeNotUseBuffTagIndex = iCooltimeNotUseBuffTag;

			flyweight.blockBuffTagIndex = iBlockBuffTag;

			flyweight.removeBuffTagIndex = iRemoveBuffTag;

			flyweight.TimeLength = iTimeLength;

			flyweight.SubTimeLength = iSubTimeLength;

			flyweight.RemoveBuffTimeLength = iRemoveBuffTimeLength;

            // Tag and time for slots two to four come as pairs, mirroring the write order in
            // Serialize.
            ushort iRemoveBuffTag2;
            reader.Read(out iRemoveBuffTag2);
            int iRemoveBuffTimeLength2;
            reader.Read(out iRemoveBuffTimeLength2);

            ushort iRemoveBuffTag3;
            reader.Read(out iRemoveBuffTag3);
            int iRemoveBuffTimeLength3;
            reader.Read(out iRemoveBuffTimeLength3);

            ushort iRemoveBuffTag4;
            reader.Read(out iRemoveBuffTag4);
            int iRemoveBuffTimeLength4;
            reader.Read(out iRemoveBuffTimeLength4);

            flyweight.removeBuffTagIndex2 = iRemoveBuffTag2;
            flyweight.RemoveBuffTimeLength2 = iRemoveBuffTimeLength2;
            flyweight.removeBuffTagIndex3 = iRemoveBuffTag3;
            flyweight.RemoveBuffTimeLength3 = iRemoveBuffTimeLength3;
            flyweight.removeBuffTagIndex4 = iRemoveBuffTag4;
            flyweight.RemoveBuffTimeLength4 = iRemoveBuffTimeLength4;

            bool iPassiveCheck;
			reader.Read(out iPassiveCheck);
			flyweight.PassiveCheck = iPassiveCheck;

			// The cooltime and casting readers consume their own parts of the stream and must run
			// at this exact point.
			Logic.NTable.NSubFlyweight.CoolTime.BinaryFlyweight.Deserialize(flyweight.Cooltime, reader);

			Logic.NTable.NSubFlyweight.Casting.BinaryFlyweight.Deserialize(flyweight.Casting, reader);

			int iState;
			reader.Read(out iState);
			// One StateElement is built for each count entry. A count of 0 adds nothing.
			for (int iIndexState = 0; iIndexState < iState; ++iIndexState)
			{
				int iOrder;
				reader.Read(out iOrder);
				int iRepeatCount;
				reader.Read(out iRepeatCount);
				int iNeedHealth2;
				reader.Read(out iNeedHealth2);
				int iNeedMana2;
				reader.Read(out iNeedMana2);
				bool iSkipForUseButton;
				reader.Read(out iSkipForUseButton);
				bool iSkipForResult;
				reader.Read(out iSkipForResult);
				bool iSkipForNoTarget;
				reader.Read(out iSkipForNoTarget);
				string iSkipWithButton;
				reader.Read(out iSkipWithButton);
				string iActivator;
				reader.Read(out iActivator);
				string iResult;
				reader.Read(out iResult);
				bool iChoiceKeyDownLeft;
				reader.Read(out iChoiceKeyDownLeft);
				bool iChoiceKeyDownRight;
				reader.Read(out iChoiceKeyDownRight);
				string iChoiceWithButton;
				reader.Read(out iChoiceWithButton);
				
				StateElement eState = new StateElement();
				eState.Order = iOrder;
				eState.RepeatCount = iRepeatCount;
				eState.NeedHealth = iNeedHealth2;
				eState.NeedMana = iNeedMana2;
				eState.SkipForUseButton = iSkipForUseButton;
				eState.SkipForResult = iSkipForResult;
				eState.SkipForNoTarget = iSkipForNoTarget;

				// An empty string leaves eSkipWithButton at None. Otherwise the text must exactly
				// name an EButtonType member, or Enum.Parse throws.
				if (!String.IsNullOrEmpty(iSkipWithButton))
				{
					eState.eSkipWithButton = (EButtonType) Enum.Parse(typeof(EButtonType), iSkipWithButton);
				}

				// The activator and result are kept as codes and resolved lazily by StateElement's
				// properties.
				eState.ActivatorCode = iActivator;

				eState.ResultCode = iResult;

				eState.ChoiceKeyDownLeft = iChoiceKeyDownLeft;
				eState.ChoiceKeyDownRight = iChoiceKeyDownRight;
				

				// The text is split on '/' and empty pieces are skipped. For example, "Left//Jump"
				// splits into Left, an empty piece and Jump, and only Left and Jump are added, in
				// that order.
				if (!String.IsNullOrEmpty(iChoiceWithButton))
				{
					var splitButtonList = iChoiceWithButton.Split('/');

					for (int i = 0; i < splitButtonList.Length; i++)
					{
						var buttonName = splitButtonList[i];
						if (!String.IsNullOrEmpty(buttonName))
						{
							eState.eChoiceWithButtonList.Add((EButtonType)Enum.Parse(typeof(EButtonType), buttonName));
						}
					}
				}
				flyweight.State.Add(eState);
			}

			int iOptional;
			reader.Read(out iOptional);
			// Each OptionalElement reads only its condition value from the stream.
			for (int iIndexOptional = 0; iIndexOptional < iOptional; ++iIndexOptional)
			{
				OptionalElement eOptional = new OptionalElement();
				OptionalElement.Deserialize(eOptional, reader);
				flyweight.Optional.Add(eOptional);
			}

			bool iUseNeedManaPermill;
			reader.Read(out iUseNeedManaPermill);
			flyweight.UseNeedManaPermill = iUseNeedManaPermill;

			bool iLinkAttackNull;
			reader.Read(out iLinkAttackNull);
			// The section's Null field starts as true and is set to false only when the stream
			// says a body follows. When the flag is true, nothing more is read for this section.
			if (iLinkAttackNull == false)
			{
				flyweight.LinkAttack.Null = iLinkAttackNull;
				ushort iLinkAttackTag;
				reader.Read(out iLinkAttackTag);
				// TryGetValue writes straight into the Tag field, so a handle that is not in the
				// table leaves Tag null.
				Tag.Static.Instance.HandleIndexTree.TryGetValue(iLinkAttackTag, out flyweight.LinkAttack.Tag);

				Logic.NTable.NSubFlyweight.Option.Deserialize(flyweight.LinkAttack.Option, reader);
			}

			bool iLinkPrepareNull;
			reader.Read(out iLinkPrepareNull);
			if (iLinkPrepareNull == false)
			{
				flyweight.LinkPrepare.Null = iLinkPrepareNull;
				ushort iLinkPrepareTag;
				reader.Read(out iLinkPrepareTag);
				Tag.Static.Instance.HandleIndexTree.TryGetValue(iLinkPrepareTag, out flyweight.LinkPrepare.Tag);

				int iLinkPrepareTimeLength;
				reader.Read(out iLinkPrepareTimeLength);
				flyweight.LinkPrepare.TimeLength = iLinkPrepareTimeLength;
				
			}

			// LinkSkill reads its own Null flag and returns early when it is true.
			BinaryActive.LinkSkillSub.Deserialize(flyweight.LinkSkill, reader);

			int iLinkSkillDecreaseCooltime;
			reader.Read(out iLinkSkillDecreaseCooltime);
			for (int iIndexLinkSkillDecreaseCooltime = 0; iIndexLinkSkillDecreaseCooltime < iLinkSkillDecreaseCooltime; ++iIndexLinkSkillDecreaseCooltime)
			{
				DecreaseCooltimeElementSub eLinkSkillDecreaseCooltime = new DecreaseCooltimeElementSub();
				BinaryActive.DecreaseCooltimeElementSub.Deserialize(eLinkSkillDecreaseCooltime, reader);
				flyweight.LinkSkillDecreaseCooltime.Add(eLinkSkillDecreaseCooltime);
			}

			bool iUseKeepCooltime;
			reader.Read(out iUseKeepCooltime);
			flyweight.UseKeepCooltime = iUseKeepCooltime;

			bool iCheckFlash;
			reader.Read(out iCheckFlash);
			flyweight.CheckFlash = iCheckFlash;

			// The same pattern as LinkAttack. Null is changed only when a body is present, and the
			// body values are then read in the order Serialize wrote them.
			bool iTimeLimitNull;
			reader.Read(out iTimeLimitNull);
			if (iTimeLimitNull == false)
			{
				flyweight.TimeLimit.Null = iTimeLimitNull;
				int iTimeLimitMaxCount;
				reader.Read(out iTimeLimitMaxCount);
				int iTimeLimitTimeLength;
				reader.Read(out iTimeLimitTimeLength);
				flyweight.TimeLimit.MaxCount = iTimeLimitMaxCount;
				flyweight.TimeLimit.TimeLength = iTimeLimitTimeLength;
			}

			bool iDecreaseCooltimeNull;
			reader.Read(out iDecreaseCooltimeNull);
			if (iDecreaseCooltimeNull == false)
			{
				flyweight.DecreaseCooltime.Null = iDecreaseCooltimeNull;
				int iDecreaseCooltimeTimeLength;
				reader.Read(out iDecreaseCooltimeTimeLength);
				flyweight.DecreaseCooltime.TimeLength = iDecreaseCooltimeTimeLength;
			}

			bool iAimNull;
			reader.Read(out iAimNull);
			if (iAimNull == false)
			{
				flyweight.Aim.Null = iAimNull;
				int iAimMaxTimeLength;
				reader.Read(out iAimMaxTimeLength);
				int iAimMaxAngle;
				reader.Read(out iAimMaxAngle);
				flyweight.Aim.MaxTimeLength = iAimMaxTimeLength;
				flyweight.Aim.MaxAngle = iAimMaxAngle;
			}

			bool iRegistNull;
			reader.Read(out iRegistNull);
			if (iRegistNull == false)
			{
				flyweight.Regist.Null = iRegistNull;
				bool iRegistEnable;
				reader.Read(out iRegistEnable);
				flyweight.Regist.Enable = iRegistEnable;

				Logic.NTable.NSubFlyweight.Option.Deserialize(flyweight.Regist.Option, reader);
			}
			int iLimitField;
			reader.Read(out iLimitField);
			// Each type string is converted to the world type enum by TEmigrater.GetType.
			for (int iIndexLimitField = 0; iIndexLimitField < iLimitField; ++iIndexLimitField)
			{
				string iType;
				reader.Read(out iType);
				
				LimitFieldElement eLimitField = new LimitFieldElement();
				eLimitField.eType = NWorld.World.BinaryFlyweight.TEmigrater.GetType(iType);
				flyweight.LimitField.Add(eLimitField);
			}

			bool iFromButtonNull;
			reader.Read(out iFromButtonNull);

			// FromButton's body is read only when its flag is false. Otherwise Use stays false and
			// Buttons stays empty.
			if (iFromButtonNull == false)
			{
				flyweight.FromButton.Null = iFromButtonNull;

				bool iUse;
				reader.Read(out iUse);
				flyweight.FromButton.Use = iUse;

				int iButtons;
				reader.Read(out iButtons);

				for (int iIndexButton = 0; iIndexButton < iButtons; ++iIndexButton)
				{
					FromButtonSub.ButtonElement eButton = new FromButtonSub.ButtonElement();
					string iCondition;
					reader.Read(out iCondition);

					// An empty condition string leaves eCondition at its __MAX__ initializer.
					// Otherwise Option.GetBoolean converts the text.
					if (!String.IsNullOrEmpty(iCondition))
					{
						eButton.eCondition = NSubFlyweight.Option.GetBoolean(iCondition);
					}

					string iCode1;
					reader.Read(out iCode1);

					// Empty code strings leave eCode1 or eCode2 at None. Any other text must name
					// an EButtonType member.
					if (!String.IsNullOrEmpty(iCode1))
					{
						eButton.eCode1 = (EButtonType) Enum.Parse(typeof(EButtonType), iCode1);
					}

					string iCode2;
					reader.Read(out iCode2);

					if (!String.IsNullOrEmpty(iCode2))
					{
						eButton.eCode2 = (EButtonType) Enum.Parse(typeof(EButtonType), iCode2);
					}

					flyweight.FromButton.Buttons.Add(eButton);
				}
			}

			int iChoiceWithButtonCount;
			reader.Read(out iChoiceWithButtonCount);
			flyweight.ChoiceWithButtonCount = iChoiceWithButtonCount;

			bool iCheckSkillIng;
			reader.Read(out iCheckSkillIng);
			flyweight.CheckSkillIng = iCheckSkillIng;

			// Reads the servant-move block, which ends the stream.
			ServantMoveSub.Deserialize(flyweight.ServantMove, reader);
		}

		/// <summary>
		/// Marks this record as linked. The flag makes every repeated call return immediately.
		/// </summary>
		public void OnAfterLink(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill)
		{
			if (this.link)
				return;
			
			this.link = true;
		}
		
		/// <summary>
		/// One step of the active skill as it appears in the stream. Button strings are already
		/// parsed into enums, and the activator and result stay as codes until first used.
		/// </summary>
		public class StateElement
		{
			public int Order;
			public int RepeatCount;
			public int NeedHealth;
			public int NeedMana;
			public bool SkipForUseButton;
			public bool SkipForResult;
			public bool SkipForNoTarget;
			public bool ChoiceKeyDownLeft;
			public bool ChoiceKeyDownRight;

			public EButtonType eSkipWithButton;

			/// <summary>
			/// Filled from the '/'-separated ChoiceWithButton text with empty pieces dropped. It
			/// stays empty when that text is empty.
			/// </summary>
			public System.Collections.Generic.List<EButtonType> eChoiceWithButtonList = new System.Collections.Generic.List<EButtonType>();

			public string ActivatorCode;
			public string ResultCode;

			private Logic.NTable.NFlyweight.NBattle.Activator.BinaryFlyweight activator;
			/// <summary>
			/// On first access, looks up ActivatorCode in the activator container and caches a
			/// non-null hit. A null result is looked up again on the next access.
			/// </summary>
			public Logic.NTable.NFlyweight.NBattle.Activator.BinaryFlyweight Activator
			{
				get
				{
					if (this.activator == null)
					{
						this.activator =
							Logic.NTable.NFlyweight.NBattle.Activator.Static.Instance.BinaryContainer.SearchCode(
								this.ActivatorCode);
					}
					return this.activator;
				}
			}
			private Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result;
			/// <summary>
			/// The same lazy lookup as Activator, applied to ResultCode in the result container.
			/// </summary>
			public Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight Result
			{
				get
				{
					if (this.result == null)
					{
						this.result =
							Logic.NTable.NFlyweight.NBattle.NResult.Result.Static.Instance.BinaryContainer.SearchCode(
								this.ResultCode);
					}
					return this.result;
				}
			}
		}
		/// <summary>
		/// Entry of the Optional list. Only eCondition goes through the stream.
		/// </summary>
		public class OptionalElement
		{
			public Logic.NTable.NSubFlyweight.Option.Type.EBoolean eCondition;

			public int DamageMinimum;

			public Swift.Infra.Basis.Permill DamagePermill = new Swift.Infra.Basis.Permill();
			
			/// <summary>
			/// Converts the source's condition text with Option.GetBoolean and writes the resulting
			/// enum as an int.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NBattle.NSkill.Active.OptionalElement flyweight, Swift.Infra.IO.AWriter writer)
			{
				int iCondition = (int)Logic.NTable.NSubFlyweight.Option.GetBoolean(flyweight.Condition.Value);
				writer.Write(iCondition);
			}
			/// <summary>
			/// Casts the stored int straight back to EBoolean, reversing the conversion in
			/// Serialize.
			/// </summary>
			public static void Deserialize(BinaryActive.OptionalElement flyweight, Swift.Infra.IO.AReader reader)
			{
				int iCondition;
				reader.Read(out iCondition);
				flyweight.eCondition = (Logic.NTable.NSubFlyweight.Option.Type.EBoolean) iCondition;
			}
		}

		/// <summary>
		/// Null starts as true, so a section whose stream flag is true keeps it. Deserialize fills
		/// Tag and Option only when a body follows.
		/// </summary>
		public class LinkAttackSub
		{
			public Tag.BinaryFlyweight Tag;
			
			public bool Null = true;
			public Logic.NTable.NSubFlyweight.Option Option = new Logic.NTable.NSubFlyweight.Option();

		}

		/// <summary>
		/// Filled only when its stream flag is false. Otherwise Tag stays null and TimeLength stays
		/// 0.
		/// </summary>
		public class LinkPrepareSub
		{
			public Tag.BinaryFlyweight Tag;
			public int TimeLength;

			public bool Null = true;

		}

		/// <summary>
		/// Holds a skill index read from the stream. Code finds the skill with SearchIndex on first
		/// access and caches a non-null result.
		/// </summary>
		public class SkillElement
		{
			public ushort skillIndex;

			private Skill.BinaryFlyweight flyweight;
			public Skill.BinaryFlyweight Code
			{
				get
				{
					if (flyweight == null)
					{
						flyweight = Skill.Static.Instance.BinaryContainer.SearchIndex(this.skillIndex);
					}
					return flyweight;
				}
			}
		}

		/// <summary>
		/// The link-skill section, with its own flag-then-body stream format.
		/// </summary>
		public class LinkSkillSub
		{
			public System.Collections.Generic.List<SkillElement> Skill = new System.Collections.Generic.List<SkillElement>();
			public int TimeLength;
			public int SubTimeLength;

			public bool Null = true;

			/// <summary>
			/// Writes the Null flag, then TimeLength and SubTimeLength, then the skill count and
			/// each skill's index as a ushort.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NBattle.NSkill.Active.LinkSkillSub flyweight, Swift.Infra.IO.AWriter writer)
			{
				bool iNull = flyweight.Null;
				writer.Write(iNull);
				if (iNull)
					return;

				int iTimeLength = flyweight.TimeLength.Value;
				int iSubTimeLength = flyweight.SubTimeLength.Value;
				writer.Write(iTimeLength);
				writer.Write(iSubTimeLength);
				int iSkill = flyweight.Skill.Count;
				writer.Write(iSkill);
				foreach (var eSkill in flyweight.Skill)
				{
					ushort iCode = eSkill.Code.Flyweight.Index.Value;
					writer.Write(iCode);
				}
			}
			/// <summary>
			/// Returns right after a true flag, leaving Null at its initial true. Skills are stored
			/// only as indices and are resolved later by SkillElement.Code.
			/// </summary>
			public static void Deserialize(BinaryActive.LinkSkillSub flyweight, Swift.Infra.IO.AReader reader)
			{
				bool iNull;
				reader.Read(out iNull);
				if (iNull)
					return;
				flyweight.Null = iNull;

				int iTimeLength;
				reader.Read(out iTimeLength);
				int iSubTimeLength;
				reader.Read(out iSubTimeLength);
				flyweight.TimeLength = iTimeLength;
				flyweight.SubTimeLength = iSubTimeLength;

				int iSkill;
				reader.Read(out iSkill);
				for (int iIndexSkill = 0; iIndexSkill < iSkill; ++iIndexSkill)
				{
					ushort iCode;
					reader.Read(out iCode);
					SkillElement eSkill = new SkillElement();
					eSkill.skillIndex = iCode;
					flyweight.Skill.Add(eSkill);
				}
			}
		}

		/// <summary>
		/// Filled only when its stream flag is false. Otherwise MaxCount and TimeLength stay 0 and
		/// Null stays true.
		/// </summary>
		public class TimeLimitSub
		{
			public int MaxCount;
			public int TimeLength;

			public bool Null = true;

		}

		/// <summary>
		/// Holds a skill index and a time length. The Skill property resolves the index lazily by
		/// SearchIndex and caches a non-null result.
		/// </summary>
		public class DecreaseCooltimeSub
		{
			public ushort skillIndex;

			private Skill.BinaryFlyweight flyweight;
			public Skill.BinaryFlyweight Skill
			{
				get
				{
					if (flyweight == null)
					{
						flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(this.skillIndex);
					}
					return flyweight;
				}
			}
			public int TimeLength;

			public bool Null = true;

		}
		/// <summary>
		/// List element of LinkSkillDecreaseCooltime. Its skill reference resolves the same lazy
		/// way as DecreaseCooltimeSub's.
		/// </summary>
		public class DecreaseCooltimeElementSub
		{
			public ushort skillIndex;

			private Skill.BinaryFlyweight flyweight;
			public Skill.BinaryFlyweight Skill
			{
				get
				{
					if (flyweight == null)
					{
						flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(this.skillIndex);
					}
					return flyweight;
				}
			}
			public int TimeLength;

			public bool Null = true;

			/// <summary>
			/// Writes the referenced skill's index as a ushort, then the time length. This element
			/// has no Null flag in the stream.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NBattle.NSkill.Active.DecreaseCooltimeElement flyweight, Swift.Infra.IO.AWriter writer)
			{
				ushort iSkill = flyweight.Skill.Flyweight.Index.Value;
				int iTimeLength = flyweight.TimeLength.Value;
				writer.Write(iSkill);
				writer.Write(iTimeLength);
			}
			/// <summary>
			/// Reads the skill index and the time length in the same order Serialize wrote them.
			/// The skill itself is looked up only when Skill is first read.
			/// </summary>
			public static void Deserialize(BinaryActive.DecreaseCooltimeElementSub flyweight, Swift.Infra.IO.AReader reader)
			{
				ushort iSkill;
				reader.Read(out iSkill);
				int iTimeLength;
				reader.Read(out iTimeLength);
				flyweight.skillIndex = iSkill;
				flyweight.TimeLength = iTimeLength;
			}
		}

		/// <summary>
		/// Filled only when its stream flag is false, with MaxTimeLength read before MaxAngle.
		/// </summary>
		public class AimSub
		{
			public int MaxTimeLength;
			public int MaxAngle;

			public bool Null = true;

		}

		/// <summary>
		/// When a body follows, Enable is read first and then the Option data through
		/// Option.Deserialize.
		/// </summary>
		public class RegistSub
		{
			public bool Enable;

			public bool Null = true;
			public Logic.NTable.NSubFlyweight.Option Option = new Logic.NTable.NSubFlyweight.Option();

		}

		/// <summary>
		/// Holds the world type converted from a stored type string.
		/// </summary>
		public class LimitFieldElement
		{
			public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType eType;
			
		}

		/// <summary>
		/// Null starts as true and is cleared only when the stream has a body. Buttons receives one
		/// element for each counted entry.
		/// </summary>
		public class FromButtonSub
		{
			public bool Use;

			public bool Null = true;

			public System.Collections.Generic.List<ButtonElement> Buttons = new System.Collections.Generic.List<ButtonElement>();

			public class ButtonElement
			{
				/// <summary>
				/// __MAX__ is the value left in place when the stored condition string is empty.
				/// </summary>
				public NSubFlyweight.Option.Type.EBoolean eCondition = NSubFlyweight.Option.Type.EBoolean.__MAX__;
				public EButtonType eCode1;
				public EButtonType eCode2;
			}
		}

		/// <summary>
		/// Unlike the other sections, Null has no true initializer here. Deserialize always assigns
		/// it from the stream.
		/// </summary>
		public class ServantMoveSub
		{
			public System.Collections.Generic.List<SkillElement> MoveIgnoreSkill = new System.Collections.Generic.List<SkillElement>();
			public bool Null;
			public bool Use;
			public bool MasterPosition;

			public int Width;
			public int UpHeight;
			public int DownHeight;

			/// <summary>
			/// Writes Null and, when it is false, Use, MasterPosition, Width, UpHeight and
			/// DownHeight, followed by a count and each ignored skill's index.
			/// </summary>
			public static void Serialize(Logic.NTable.NFlyweight.NBattle.NSkill.Active.ServantMoveSub flyweight, Swift.Infra.IO.AWriter writer)
			{
				bool iNull = flyweight.Null;
				writer.Write(iNull);
				if(iNull)
				 	return;
				
				bool iUse = flyweight.Use.Value;
				bool iMasterPosition = flyweight.MasterPosition.Value;

				int iWidth = flyweight.Width.Value;
				int iUpHeight = flyweight.UpHeight.Value;
				int iDownHeight= flyweight.DownHeight.Value;

				writer.Write(iUse);
				writer.Write(iMasterPosition);

				writer.Write(iWidth);
				writer.Write(iUpHeight);
				writer.Write(iDownHeight);

				int iMoveIgnoreSkillList = flyweight.MoveIgnoreSkill.Count;
				writer.Write(iMoveIgnoreSkillList);

				foreach(var eMoveIgnoreSkill in flyweight.MoveIgnoreSkill)
				{
					ushort iMoveIgnoreSkill = eMoveIgnoreSkill.Code.Flyweight.Index.Value;
					writer.Write(iMoveIgnoreSkill);
				}
			}

			/// <summary>
			/// Mirrors Serialize field for field. Ignored skills are kept as SkillElement indices
			/// and resolved lazily through Code.
			/// </summary>
			public static void Deserialize(BinaryActive.ServantMoveSub flyweight, Swift.Infra.IO.AReader reader)
			{
				bool iNull;
				reader.Read(out iNull);
				flyweight.Null = iNull;
				if(flyweight.Null)
					return;
				
				bool iUse;
				reader.Read(out iUse);
				bool iMasterPosition;
				reader.Read(out iMasterPosition);

				int iWidth;
				int iUpHeight;
				int iDownHeight;
				reader.Read(out iWidth);
				reader.Read(out iUpHeight);
				reader.Read(out iDownHeight);
				flyweight.Use = iUse;
				flyweight.MasterPosition = iMasterPosition;

				flyweight.Width = iWidth;
				flyweight.UpHeight = iUpHeight;
				flyweight.DownHeight = iDownHeight;

				int iMoveIgnoreSkillList;
				reader.Read(out iMoveIgnoreSkillList);

				for(int iIndexMoveIgnoreSkillList = 0; iIndexMoveIgnoreSkillList < iMoveIgnoreSkillList; ++iIndexMoveIgnoreSkillList)
				{
					ushort iMoveIgnoreSkill;
					reader.Read(out iMoveIgnoreSkill);
					SkillElement eSkill = new SkillElement();
					eSkill.skillIndex = iMoveIgnoreSkill;
					flyweight.MoveIgnoreSkill.Add(eSkill);
				}
			}
		}
	}
}
