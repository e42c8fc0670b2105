/*
 * Converts a switch-condition table entry between its editable Flyweight form and a compact binary
 * form. Serialize goes through a Flyweight's Condition elements and writes a null flag, an element
 * count, and then six strings for each element. Deserialize reads the same sequence back into a
 * BinaryFlyweight. It turns the type text into a registered strategy and the option text into a
 * boolean enum. Root skill names are stored as plain strings and are looked up as skill entries
 * only when their properties are first read.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;

using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace Logic.NTable.NSubFlyweight
{
	public partial class SwitchCondition
	{
		/// <summary>
		/// Runtime form of a switch condition: a null marker plus the decoded list of condition
		/// elements.
		/// </summary>
		public class BinaryFlyweight
		{
			/// <summary>
			/// When true, the stream carried no condition data past the flag, and ConditionList is
			/// left as it was.
			/// </summary>
			public bool Null = false;
			public List<ConditionElement> ConditionList = new List<ConditionElement>();

			public static void Serialize(Flyweight flyweight, AWriter writer)
			{
				// The flag goes first so a reader can stop right after it; when Null is set,
				// nothing else is written for this entry.
				bool Null = flyweight.Null;
				writer.Write(Null);
				if (Null == true)
				{
					return;
				}

				// The count is written before the elements because Deserialize loops exactly that
				// many times to read them back.
				int Count = flyweight.Condition.Count;
				writer.Write(Count);
				foreach(var condition in flyweight.Condition)
				{
					ConditionElement.Serialize(condition, writer);
				}
			}
			public static void Deserialize(BinaryFlyweight flyweight, AReader reader)
			{
				bool Null;
				reader.Read(out Null);
				flyweight.Null = Null;
				if (flyweight.Null == true)
				{
					return;
				}
				
				int count;
				reader.Read(out count);
				// Each element read is appended, so entries already in ConditionList stay ahead of
				// the new ones.
				for (int i = 0; i < count; ++i)
				{
                    ConditionElement conditionElement = new ConditionElement();
					ConditionElement.Deserialize(conditionElement, reader);
                    flyweight.ConditionList.Add(conditionElement);
				}
			}
			/// <summary>
			/// Decoded condition: the resolved strategy, the option as an enum, and four skill
			/// names whose skill entries are looked up on demand.
			/// </summary>
			public class ConditionElement
			{
				/// <summary>
				/// Set by Deserialize from the SwitchConditionRegister lookup of the serialized
				/// type text.
				/// </summary>
				public IStrategy Condition = null;
                public Option.Type.EBoolean eOption;
			    public string RootSkilCodeName1;
			    /// <summary>
			    /// Cache behind RootSkilCode1, filled on the first read of that property.
			    /// </summary>
			    private Skill.BinaryFlyweight rootSkilCode1 = null;
                public string RootSkilCodeName2;
                private Skill.BinaryFlyweight rootSkilCode2 = null;
                public string RootSkilCodeName3;
                private Skill.BinaryFlyweight rootSkilCode3 = null;
                public string RootSkilCodeName4;
                private Skill.BinaryFlyweight rootSkilCode4 = null;

                public Skill.BinaryFlyweight RootSkilCode1
                {
                    get
                    {
                        // The search runs once per element when it succeeds; if SearchCode yields
                        // null, the field stays null and the next read searches again.
                        if (this.rootSkilCode1 == null)
                        {
                            this.rootSkilCode1 = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(this.RootSkilCodeName1);
                        }
                        return this.rootSkilCode1;
                    }
                }


                /// <summary>
                /// Same lazy lookup as RootSkilCode1, keyed by RootSkilCodeName2.
                /// </summary>
                public Skill.BinaryFlyweight RootSkilCode2
                {
                    get
                    {
                        if (this.rootSkilCode2 == null)
                        {
                            this.rootSkilCode2 = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(this.RootSkilCodeName2);
                        }
                        return this.rootSkilCode2;
                    }
                }


                /// <summary>
                /// Same lazy lookup as RootSkilCode1, keyed by RootSkilCodeName3.
                /// </summary>
                public Skill.BinaryFlyweight RootSkilCode3
                {
                    get
                    {
                        if (this.rootSkilCode3 == null)
                        {
                            this.rootSkilCode3 = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(this.RootSkilCodeName3);
                        }
                        return this.rootSkilCode3;
                    }
                }


                /// <summary>
                /// Same lazy lookup as RootSkilCode1, keyed by RootSkilCodeName4.
                /// </summary>
                public Skill.BinaryFlyweight RootSkilCode4
                {
                    get
                    {
                        if (this.rootSkilCode4 == null)
                        {
                            this.rootSkilCode4 = NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(this.RootSkilCodeName4);
                        }
                        return this.rootSkilCode4;
                    }
                }


				/// <summary>
				/// Writes six strings in a fixed order: type, option, then root skill codes 1 to 4.
				/// Deserialize reads them back in this same order, so adding or moving a field must
				/// change both methods together.
				/// </summary>
				public static void Serialize(Flyweight.ConditionElement condition, AWriter writer)
				{
					// Type
					string TypeText = condition.Type.Text;
					writer.Write(TypeText);

					// Option
					string OptionText = condition.Option.Value;
					writer.Write(OptionText);

                    {
                        string RootSkilCode1Text = condition.RootSkilCode1.Value;
                        writer.Write(RootSkilCode1Text);

                        string RootSkilCode2Text = condition.RootSkilCode2.Value;
                        writer.Write(RootSkilCode2Text);

                        string RootSkilCode3Text = condition.RootSkilCode3.Value;
                        writer.Write(RootSkilCode3Text);

                        string RootSkilCode4Text = condition.RootSkilCode4.Value;
                        writer.Write(RootSkilCode4Text);
                    }
				}

                public static void Deserialize(BinaryFlyweight.ConditionElement conditionElement, AReader reader)
                {
                    //Type
                    string strConditionType;
                    reader.Read(out strConditionType);
                    // The type text is resolved to a strategy instance right away, unlike the
                    // skill names, which are resolved lazily by the properties.
                    conditionElement.Condition = Static.Instance.SwitchConditionRegister.Search(strConditionType);

                    //Option
                    string textOption;
                    reader.Read(out textOption);

                    // All four names are read before any field is assigned, which keeps the reads
                    // in the exact stream order that Serialize used.
                    string rootSkillCodeName1;
                    reader.Read(out rootSkillCodeName1);

                    string rootSkillCodeName2;
                    reader.Read(out rootSkillCodeName2);

                    string rootSkillCodeName3;
                    reader.Read(out rootSkillCodeName3);

                    string rootSkillCodeName4;
                    reader.Read(out rootSkillCodeName4);

                    // The option text becomes an EBoolean through Option.GetBoolean; the raw text
                    // itself is not kept on the element.
                    conditionElement.eOption = Option.GetBoolean(textOption);
                    conditionElement.RootSkilCodeName1 = rootSkillCodeName1;
                    conditionElement.RootSkilCodeName2 = rootSkillCodeName2;
                    conditionElement.RootSkilCodeName3 = rootSkillCodeName3;
                    conditionElement.RootSkilCodeName4 = rootSkillCodeName4;
                }
            }
		}
	}
}
