/*
 * Turns battle hit rows into timed commands in two parallel forms. Flyweight objects are loaded
 * from the sheet and expanded by Extend. BinaryFlyweight objects are read back from a file table
 * and expanded lazily on first access. Extend runs after load to pick each hit's select area and
 * parse its active option, after link and validate to forward to each hit's Calculate, and after
 * validate to split wave-form hits into per-segment commands. Serializer writes each loaded
 * Flyweight into the file table that Static.CodeContainer later reads by code, so writer and
 * reader must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace Logic.NTable.NFlyweight.NBattle.NResult
{
	public class Result
    {
		/// <summary>
		/// One sheet row per code, holding that row's hit entries in Hit. commandList stays empty
		/// until Extend.OnAfterValidate has expanded the hits into commands.
		/// </summary>
		[Swift.Infra.NFlyweight.Flyweight("Result")]
		public class Flyweight : AFlyweight
        {
			public Code					Code;
			public Elements<HitElement>	Hit;
            public List<Command>        commandList { get; private set; }

			public Flyweight() : base()
			{
				Code	= new Code("Code", this);
				Hit		= new Elements<HitElement>("Hit", this);
                commandList = new List<Command>();
			}

			/// <summary>
			/// One hit entry of a row. Skill and TimeLength are not filled from sheet columns in
			/// this constructor; Serializer writes index 0 when Skill is still null.
			/// </summary>
			public class HitElement : AElement
			{
				public Integer				Order;
				public Select				Select;
				public Calculate			Calculate;
				public Skill.Flyweight		Skill;
				public int					TimeLength;
				public int					SubTimeLength;
				public Text					ActiveOption;
				public NSubFlyweight.Option.Type.EBoolean	eActiveOption;

				public HitElement() : base()
				{
					Order				= new Integer("Order", this);
					this.Select			= new Select("Select", this);
					this.Calculate		= new Calculate("Calculate", this);
					ActiveOption		= new Text("ActiveOption", this);

					Skill				= null;
					TimeLength			= 0;
					SubTimeLength		= -1;

					ActiveOption.SetDefault(string.Empty);
					// __MAX__ means no active option. OnAfterLoad replaces it only when the
					// ActiveOption text is non-empty, and both createCommand and Serializer test
					// for this value.
					eActiveOption		= NSubFlyweight.Option.Type.EBoolean.__MAX__;
				}
			}

            /// <summary>
            /// One scheduled piece of a hit: its start times, the calculation and skill to apply,
            /// and the slice of the select area in waveForm. A hit without a usable wave form
            /// yields one Command; a wave-form hit yields one per segment, plus one per segment for
            /// the return pass when Return is set.
            /// </summary>
            public class Command
            {
                public struct Select
                {
                    /// <summary>
                    /// Distances run from 0 out to half the rect width, and the time bounds are
                    /// relative to the start of the pass. Return marks commands of the second pass,
                    /// and effect is non-zero only on segment 0.
                    /// </summary>
                    public struct WaveForm
                    {
                        public bool Return;
                        public int index;
                        public int effect;
                        public int fromDistance;
                        public int toDistance;
                        public int fromTimeLength;
                        public int toTimeLength;
                    }

                    public NTable.NFlyweight.NBattle.NResult.Select origin;
                    public WaveForm waveForm;
                }

                public int timeLength;
                public int subTimeLength = -1;
                public Calculate calculate;
                public Select select;
                public NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight skill;
                public TActiveOption activeOption;

                /// <summary>
                /// Stays null on a Command unless the hit carries a parsed active option.
                /// </summary>
                public class TActiveOption
                {
                    public Logic.NTable.NSubFlyweight.Option.Type.EBoolean eBoolean;
                }
            }
        }


		/// <summary>
		/// Load-pipeline hooks for Result rows, handed to the facade by the Static constructor.
		/// </summary>
		private class Extend : IExtend
		{
			public Extend()
			{
			}

			public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				int index = 0;
				Flyweight Flyweight = flyweight as Flyweight;

				foreach (var item in Flyweight.Hit)
				{
					// IsTriangle takes precedence over the Front and Back flags. Front and Back
					// together select the full rect, and either one alone selects that half; a row
					// with neither gets no area and fails the load.
					if		(item.Select.Rect.IsTriangle.Value)						item.Select.Area = Static.Instance.SelectAreaRegister.Search("Triangle");
					else if (item.Select.Rect.Front.Value && item.Select.Rect.Back.Value)	item.Select.Area = Static.Instance.SelectAreaRegister.Search("RectFull");
					else if (item.Select.Rect.Front.Value)									item.Select.Area = Static.Instance.SelectAreaRegister.Search("RectFront");
					else if (item.Select.Rect.Back.Value)									item.Select.Area = Static.Instance.SelectAreaRegister.Search("RectBack");
					else																	
					{ 
															item.Select.Area				= null; 
															Swift.Infra.NSheet.Static.Error.CriticalLoadFail(Flyweight.Code.Value, "Front and Back is all FALSE", "Front와 Back 이 모두 FALSE 이다");	}

					// Passes Calculate this hit's column prefix together with the raw row, for
					// example "Hit[2]." for the third hit.
					StringBuilder prefix = new StringBuilder("Hit[").Append(index).Append("].");
					item.Calculate.OnAfterLoad(prefix.ToString(), row);

					if (string.IsNullOrEmpty(item.ActiveOption.Value) == false)
					{
						item.eActiveOption	= NSubFlyweight.Option.GetBoolean(item.ActiveOption.Value);
						// A __MAX__ result from GetBoolean is treated as an unrecognised option
						// and fails the load.
						if (item.eActiveOption == NSubFlyweight.Option.Type.EBoolean.__MAX__)	Swift.Infra.NSheet.Static.Error.CriticalLoadFail(item.ActiveOption.Value, "Wrong Hit ActiveOption", "잘못된 Hit ActiveOption");
					}
					++index;
				}
			}

			/// <summary>
			/// Runs once over the whole container and hands each hit's Calculate the flyweight that
			/// owns it.
			/// </summary>
			public void OnAfterLink()
			{
				#region Flyweight
				foreach (var item in Static.Instance.Container)
				{
					Flyweight flyweight = item as Flyweight;
					foreach (var item2 in flyweight.Hit)				item2.Calculate.OnAfterLink(flyweight);
				}
				#endregion
			}


			public void OnAfterValidate()
            {
                #region Flyweight
                // Each full 200-unit slice of WaveForm.TimeLength becomes one segment. For
                // example, 700 gives 3 segments of 233 each by integer division, and anything
                // under 400 gives fewer than 2 segments, which falls back to a single command.
                const int unitTimeLength = 200;
                foreach (var item in Static.Instance.Container)
                {
                    Flyweight flyweight = item as Flyweight;

                    foreach (var hit in flyweight.Hit)
                    {
                        // Calculate validates before any command referencing it is built.
                        hit.Calculate.OnAfterValidate(flyweight);

                        int waveCount = 1;
                        if (hit.Select.WaveForm.Null == false)
                        {
                            waveCount = hit.Select.WaveForm.TimeLength.Value / unitTimeLength;
                        }
                        
                        // A hit with no wave form, or one too short for two segments, becomes a
                        // single command covering distance 0 to half the width over the hit's
                        // TimeLength.
                        if (waveCount < 2)
                        {
                            Flyweight.Command command = createCommand(hit, hit.Skill, false, hit.eActiveOption);
                            flyweight.commandList.Add(command);
                        }
                        else
                        {
                            int waveTimeLength = hit.Select.WaveForm.TimeLength.Value / waveCount;
                            int startDistance = 0;

                            for (int i = 0; i < waveCount; i++)
                            {
                                Flyweight.Command command = createCommand(hit, hit.Skill, false, hit.eActiveOption);
                                // Segment i is shifted by waveTimeLength * i, applied to both the
                                // hit's TimeLength and its SubTimeLength.
                                command.timeLength += waveTimeLength * i;
                                command.subTimeLength += waveTimeLength * i;
                                if (i > 0)
                                {
                                    // Only the first segment keeps the wave's Effect.
                                    command.select.waveForm.effect = 0;
                                }
                                command.select.waveForm.index = i;
                                command.select.waveForm.fromDistance = startDistance;
                                // Half the width is split evenly, halving first and then
                                // multiplying before dividing. Width 300 over 3 segments gives
                                // toDistance 50, 100 and 150, and each segment starts where the
                                // previous one ended.
                                command.select.waveForm.toDistance = hit.Select.Rect.Width.Value / 2 * (i + 1) / waveCount;
                                command.select.waveForm.fromTimeLength = waveTimeLength * i;
                                command.select.waveForm.toTimeLength = waveTimeLength * (i + 1);

                                startDistance = command.select.waveForm.toDistance;

                                flyweight.commandList.Add(command);
                            }

                            // Zeroing waveCount skips the return loop when the wave does not
                            // return.
                            if (hit.Select.WaveForm.Return.Value == false)
                            {
                                waveCount = 0;
                            }

                            // The return pass restarts at distance 0 and repeats the same segments
                            // flagged Return, shifted by the whole wave TimeLength. With 700 split
                            // into 3 segments, they start 700, 933 and 1166 after the hit's
                            // TimeLength.
                            startDistance = 0;
                            for (int i = 0; i < waveCount; i++)
                            {
                                Flyweight.Command command = createCommand(hit, hit.Skill, true, hit.eActiveOption);
                                command.timeLength += waveTimeLength * i + hit.Select.WaveForm.TimeLength.Value;
                                command.subTimeLength += waveTimeLength * i + hit.Select.WaveForm.TimeLength.Value;
                                if(i > 0)
                                {
                                    command.select.waveForm.effect = 0;
                                }
                                command.select.waveForm.index = i;
                                command.select.waveForm.fromDistance = startDistance;
                                command.select.waveForm.toDistance = hit.Select.Rect.Width.Value / 2 * (i + 1) / waveCount;
                                command.select.waveForm.fromTimeLength = waveTimeLength * i;
                                command.select.waveForm.toTimeLength = waveTimeLength * (i + 1);

                                startDistance = command.select.waveForm.toDistance;
                                
                                flyweight.commandList.Add(command);
                            }
                        }
                    }
                }
                #endregion
            }

            /// <summary>
            /// Builds the default whole-hit command spanning distance 0 to Width/2 over 0 to
            /// TimeLength with the wave's Effect; the wave loops then overwrite the segment fields.
            /// Calculate and Select are classes, so the command shares them with the hit by
            /// reference.
            /// </summary>
            private Flyweight.Command createCommand(Flyweight.HitElement hit, Skill.Flyweight skill, bool Return, NSubFlyweight.Option.Type.EBoolean eActiveOption)
            {
                Flyweight.Command command = new Flyweight.Command();
                command.timeLength = hit.TimeLength;
                command.subTimeLength = hit.SubTimeLength;
                command.calculate = hit.Calculate;
                command.skill = skill;
                command.select.origin = hit.Select;
                command.select.waveForm.index = 0;
                command.select.waveForm.effect = hit.Select.WaveForm.Effect.Value;
                command.select.waveForm.fromDistance = 0;
                command.select.waveForm.toDistance = hit.Select.Rect.Width.Value / 2;
                command.select.waveForm.fromTimeLength = 0;
                command.select.waveForm.toTimeLength = hit.TimeLength;
                command.select.waveForm.Return = Return;

                // activeOption is allocated only for a real option, so consumers see null
                // otherwise.
                if (eActiveOption != NSubFlyweight.Option.Type.EBoolean.__MAX__)
                {
                    command.activeOption            = new Flyweight.Command.TActiveOption();
                    command.activeOption.eBoolean   = eActiveOption;
                }
                return command;
            }
        }
		/// <summary>
		/// Runtime mirror of Flyweight built from the binary file. Reading Hit or CommandList runs
		/// Link once, and whichever is read first triggers it. CodeContainer.Deserialize fills the
		/// public hit field directly, so loading does not start Link before all hits are present.
		/// </summary>
		public class BinaryFlyweight
		{
			public string 				Code;
			public List<HitElement> 	hit = new List<HitElement>();			public List<HitElement> Hit { get { if (linkHit == false) { Link(); linkHit = true; } return hit; } }
            private List<Command>       commandList = new List<Command>();      public List<Command> CommandList { get { if (linkHit == false) { Link(); linkHit = true; } return commandList; } }

			/// <summary>
			/// Set after the first Link so later reads of Hit or CommandList return the cached
			/// lists.
			/// </summary>
			private bool					linkHit;

            /// <summary>
            /// Applies the same area choice and 200-unit wave expansion as Extend's OnAfterLoad and
            /// OnAfterValidate, but on plain binary fields instead of sheet values.
            /// </summary>
            public void Link()
            {
                #region Binary
                const int unitTimeLength = 200;
                int index = 0;
                foreach (var hit in this.hit)
                {
                    if (hit.Select.Rect.IsTriangle)
                        hit.Select.Area = Static.Instance.SelectAreaRegister.Search("Triangle");
                    else if (hit.Select.Rect.Front && hit.Select.Rect.Back)
                        hit.Select.Area = Static.Instance.SelectAreaRegister.Search("RectFull");
                    else if (hit.Select.Rect.Front)
                        hit.Select.Area = Static.Instance.SelectAreaRegister.Search("RectFront");
                    else if (hit.Select.Rect.Back)
                        hit.Select.Area = Static.Instance.SelectAreaRegister.Search("RectBack");
                    else
                    {
                        hit.Select.Area = null;
                        // The row's Code identifies the failing entry, since binary hits carry no
                        // sheet row.
                        Swift.Infra.NSheet.Static.Error.CriticalLoadFail(Code, "Front and Back is all FALSE", "Front와 Back 이 모두 FALSE 이다");
                    }

					++index;
					int waveCount = 1;
					if (hit.Select.WaveForm.Null == false)
                    {
						waveCount = hit.Select.WaveForm.TimeLength / unitTimeLength;
					}

					if (waveCount < 2)
					{
						// hit.Skill here triggers the lazy skill lookup for this hit.
						Command command = createCommand(hit, hit.Skill, false, hit.eActiveOption);
						commandList.Add(command);
					}
					else
					{
						int waveTimeLength = hit.Select.WaveForm.TimeLength / waveCount;
						int startDistance = 0;

						for (int i = 0; i < waveCount; i++)
						{
							Command command = createCommand(hit, hit.Skill, false, hit.eActiveOption);
							command.timeLength += waveTimeLength * i;
							command.subTimeLength += waveTimeLength * i;
							if (i > 0)
							{
								command.select.waveForm.effect = 0;
							}
							command.select.waveForm.index = i;
							command.select.waveForm.fromDistance = startDistance;
							command.select.waveForm.toDistance = hit.Select.Rect.Width / 2 * (i + 1) / waveCount;
							command.select.waveForm.fromTimeLength = waveTimeLength * i;
							command.select.waveForm.toTimeLength = waveTimeLength * (i + 1);

							startDistance = command.select.waveForm.toDistance;

							commandList.Add(command);
						}

						// Without Return, zeroing waveCount skips the return loop, exactly as in
						// the sheet version.
						if (hit.Select.WaveForm.Return == false)
						{
							waveCount = 0;
						}

						startDistance = 0;
						for (int i = 0; i < waveCount; i++)
						{
							Command command = createCommand(hit, hit.Skill, true, hit.eActiveOption);
							command.timeLength += waveTimeLength * i + hit.Select.WaveForm.TimeLength;
							command.subTimeLength += waveTimeLength * i + hit.Select.WaveForm.TimeLength;
							if (i > 0)
							{
								command.select.waveForm.effect = 0;
							}
							command.select.waveForm.index = i;
							command.select.waveForm.fromDistance = startDistance;
							command.select.waveForm.toDistance = hit.Select.Rect.Width / 2 * (i + 1) / waveCount;
							command.select.waveForm.fromTimeLength = waveTimeLength * i;
							command.select.waveForm.toTimeLength = waveTimeLength * (i + 1);

							startDistance = command.select.waveForm.toDistance;

							commandList.Add(command);
						}
					}
				}
				#endregion
			}

            /// <summary>
            /// Same default command as the sheet createCommand, but built from BinarySelect and
            /// BinaryCalculate.
            /// </summary>
            public Command createCommand(HitElement hit, Skill.BinaryFlyweight skill, bool Return, NSubFlyweight.Option.Type.EBoolean eActiveOption)
            {
                Command command = new Command();
                command.timeLength = hit.TimeLength;
                command.subTimeLength = hit.SubTimeLength;
                command.calculate = hit.Calculate;
                command.skill = skill;
                command.select.origin = hit.Select;
                command.select.waveForm.index = 0;
                command.select.waveForm.effect = hit.Select.WaveForm.Effect;
                command.select.waveForm.fromDistance = 0;
                command.select.waveForm.toDistance = hit.Select.Rect.Width / 2;
                command.select.waveForm.fromTimeLength = 0;
                command.select.waveForm.toTimeLength = hit.TimeLength;
                command.select.waveForm.Return = Return;

                if (eActiveOption != NSubFlyweight.Option.Type.EBoolean.__MAX__)
                {
                    command.activeOption            = new Command.ActiveOption();
                    command.activeOption.eBoolean   = eActiveOption;
                }
                return command;
            }

			public class HitElement
			{
				public int							Order;
				public BinarySelect					Select				= new BinarySelect();
				/// <summary>
				/// Skill resolves skillIndex through the skill binary container on first read and
				/// caches the result. A null result is not cached, so the lookup repeats on the
				/// next read.
				/// </summary>
				public BinaryCalculate				Calculate			= new BinaryCalculate();      public Skill.BinaryFlyweight Skill { get { if (skill == null) skill = NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(skillIndex); return skill; } }
				public int							TimeLength;
				public int							SubTimeLength;
				public ushort						skillIndex;									private Skill.BinaryFlyweight skill;
				/// <summary>
				/// Stays __MAX__ unless Deserialize reads a set option flag.
				/// </summary>
				public NSubFlyweight.Option.Type.EBoolean		eActiveOption		= NSubFlyweight.Option.Type.EBoolean.__MAX__;
			}

            public class Command
            {
                public class ActiveOption
                {
                    public Logic.NTable.NSubFlyweight.Option.Type.EBoolean    eBoolean;
                }

                public struct Select
                {
                    public struct WaveForm
                    {
                        public bool Return;
                        public int index;
                        public int effect;
                        public int fromDistance;
                        public int toDistance;
                        public int fromTimeLength;
                        public int toTimeLength;
                    }

                    public BinarySelect origin;
                    public WaveForm waveForm;
                }

                public int timeLength;
                public int subTimeLength;
                public BinaryCalculate calculate;
                public Select select;
                public NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill;
                public ActiveOption activeOption;
            }
        }
		/// <summary>
		/// Writes each loaded sheet Flyweight into the Result file table. Reading back is done per
		/// code by CodeContainer.SearchCode, so Deserialize, Link and Validate here have no body.
		/// </summary>
		public class Serializer : ISerializer
		{
			public Serializer()
			{
			}

			/// <summary>
			/// Output goes to the container's file table rather than writerOld, with one entry
			/// opened per code by AddWrite.
			/// </summary>
			public void Serialize(Swift.Infra.IO.AWriter writerOld)
			{
				FileTable fileTable = Static.Instance.BinaryContainer.FileTable;
				foreach (var item in Static.Instance.Container)
				{
					Flyweight flyweight = item as Flyweight;
					string code = flyweight.Code.Value;
				
					fileTable.AddWrite(code);
					// The code is also written inside its entry, because CodeContainer.Deserialize
					// reads it back first.
					fileTable.Write(code); {
						int HitCount = flyweight.Hit.Count;
						
						fileTable.Write(HitCount);
						foreach (var element in flyweight.Hit)
						{
							int Order				= element.Order.Value;
							int	TimeLength			= element.TimeLength;
							int	SubTimeLength		= element.SubTimeLength;
							ushort skillIndex		= element.Skill == null ? (ushort)0 : element.Skill.Index.Value;

							fileTable.Write(Order);
							fileTable.Write(TimeLength);
							fileTable.Write(SubTimeLength);
							fileTable.Write(skillIndex);

							// The flag tells the reader whether an option int follows.
							bool hasActiveOption	= false;
							if (element.eActiveOption != NSubFlyweight.Option.Type.EBoolean.__MAX__)	hasActiveOption = true;
							fileTable.Write(hasActiveOption);
							if (hasActiveOption)
							{
								int eOption = (int)element.eActiveOption;
								fileTable.Write(eOption);
							}

							// Select is written before Calculate, which is the order the reader
							// expects.
							BinarySelect.Serialize(element.Select, fileTable);

							BinaryCalculate.Serialize(element.Calculate, fileTable);
						}
					}
				}
			}

			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
			}

            public void Link()
            {
            }

			public void Validate()
			{
			}
		}

		/// <summary>
		/// Singleton facade holding the loaded Result rows, the name registers and the binary
		/// container. Select's constructor reads the registers through Instance.
		/// </summary>
		public class Static : Facade<Flyweight>
        {
			public Register		SelectTypeRegister		= new Register();
			public Register		SelectAreaRegister		= new Register();
			public Register		RelativeRegister		= new Register();
			public Register		CalculateTypeRegister	= new Register();

            public Static() : base(new Extend())
            {
                // StrategyRefs in Select and BinarySelect.Deserialize resolve Type and Relative
                // names against these registers, and the area choice looks up the four area names.
                CalculateTypeRegister.Regist("None");
                CalculateTypeRegister.Regist("Attack");
                CalculateTypeRegister.Regist("Buff");
                CalculateTypeRegister.Regist("Charge");
                CalculateTypeRegister.Regist("ChargeAttack");
                CalculateTypeRegister.Regist("DirectorSummon");
                CalculateTypeRegister.Regist("DirectorWarp");
                CalculateTypeRegister.Regist("Dispel");
                CalculateTypeRegister.Regist("Heal");
                CalculateTypeRegister.Regist("Indirect");
                CalculateTypeRegister.Regist("MonsterAggro");
                CalculateTypeRegister.Regist("PartyRevive");
                CalculateTypeRegister.Regist("Recovery");
                CalculateTypeRegister.Regist("RotationBuff");
                CalculateTypeRegister.Regist("Servant");
                CalculateTypeRegister.Regist("Shot");
                CalculateTypeRegister.Regist("TargetEffect");
                CalculateTypeRegister.Regist("Totem");
                CalculateTypeRegister.Regist("ManaBurn");
                CalculateTypeRegister.Regist("ManaReduce");
                CalculateTypeRegister.Regist("SkipActivator");
                CalculateTypeRegister.Regist("Summon");
                CalculateTypeRegister.Regist("WaveShot");
                CalculateTypeRegister.Regist("HitStayAir");
                CalculateTypeRegister.Regist("AttackAndHeal");

                SelectTypeRegister.Regist("None");
                SelectTypeRegister.Regist("HitedActor");
                SelectTypeRegister.Regist("Self");
                SelectTypeRegister.Regist("SelfArea");
                SelectTypeRegister.Regist("SelfWaveForm");
                SelectTypeRegister.Regist("TargetActor");
                SelectTypeRegister.Regist("TargetArea");
                SelectTypeRegister.Regist("TargetAreaSkipTarget");
                SelectTypeRegister.Regist("TargetAreaActor");
                SelectTypeRegister.Regist("TargetWaveForm");
                SelectTypeRegister.Regist("ChargedSelfArea");
                SelectTypeRegister.Regist("HitedActorAndRelative");

                SelectAreaRegister.Regist("RectFull");
                SelectAreaRegister.Regist("RectFront");
                SelectAreaRegister.Regist("RectBack");
                SelectAreaRegister.Regist("Triangle");

                RelativeRegister.Regist("None");
                RelativeRegister.Regist("Enemy");
                RelativeRegister.Regist("Friend");
                RelativeRegister.Regist("All");
                RelativeRegister.Regist("FriendNotMe");
                RelativeRegister.Regist("BossMonster");
                
                // This file table is the one Serializer writes and CodeContainer reads.
                BinaryContainer    	= new CodeContainer(OpenFileTable(FileTable.Type.CodeOnly, false));
                SetSerializer(new Serializer());
            }

            #region BinaryContainer
            /// <summary>
            /// Lazily deserialises BinaryFlyweight objects by code and caches each one after its
            /// first read.
            /// </summary>
            public class CodeContainer
            {
                private Dictionary<string, BinaryFlyweight> codeTree = new Dictionary<string, BinaryFlyweight>();

                public CodeContainer(FileTable fileTable)
                {
                    FileTable = fileTable;
                }

                public FileTable FileTable { get; private set; }

                public BinaryFlyweight SearchCode(string code)
                {
                    BinaryFlyweight flyweight;
                    bool success = codeTree.TryGetValue(code, out flyweight);

                    if (success)
                    {
                        return flyweight;
                    }
                    else
                    {
                        var reader = FileTable.GetReader(code);

                        // A missing code returns null without caching, so a later call checks the
                        // file table again.
                        if (reader == null)
                        {
                            return null;
                        }

                        flyweight = new BinaryFlyweight();
                        Deserialize(flyweight, reader);

                        codeTree.Add(code, flyweight);

                        return flyweight;
                    }
                }

                /// <summary>
                /// Reads fields in exactly the order Serializer.Serialize writes them. The order is
                /// code, hit count, then per hit: Order, TimeLength, SubTimeLength, skillIndex, the
                /// option flag with its optional int, Select, and Calculate.
                /// </summary>
                private void Deserialize(BinaryFlyweight flyweight, Swift.Infra.IO.AReader reader)
                {
                    BinaryFlyweight BinaryFlyweight = flyweight as BinaryFlyweight;

                    string	Code;				reader.Read(out Code);				BinaryFlyweight.Code = Code;
                    int		HitCount;			reader.Read(out HitCount);

                    for (int j = 0; j < HitCount; j++)
                    {
                        BinaryFlyweight.HitElement element = new BinaryFlyweight.HitElement();
                        int		Order;				reader.Read(out Order);
                        int		TimeLength;			reader.Read(out TimeLength);
                        int		SubTimeLength;		reader.Read(out SubTimeLength);
                        ushort	skillIndex;			reader.Read(out skillIndex);
                        element.Order               = Order;
                        element.TimeLength          = TimeLength;
                        element.SubTimeLength       = SubTimeLength;
                        element.skillIndex          = skillIndex;

                        bool hasActiveOption        = false;            reader.Read(out hasActiveOption);
                        if (hasActiveOption)
                        {
                            int eOption = 0;
                            reader.Read(out eOption);
                            element.eActiveOption   = (NSubFlyweight.Option.Type.EBoolean)eOption;
                        }

                        // NSelect
                        BinarySelect.Deserialize(element.Select, reader);

                        // NCalculate
                        BinaryCalculate.Deserialize(element.Calculate, reader);

                        // Adds to the hit field, not the Hit property, so Link is not triggered
                        // mid-load.
                        BinaryFlyweight.hit.Add(element);
                    }
                }
            }
            #endregion

            #region static
			/// <summary>
			/// Created eagerly, and this instance's constructor registers all the names before any
			/// lookup.
			/// </summary>
			static private Static instance = new Static();
            static public Static Instance { get { return instance; } }
            #endregion

			public CodeContainer BinaryContainer { get; private set; }
        }
    }
}
