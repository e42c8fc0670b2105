/*
 * Loads a record's options from a row of named string cells, then moves them through a binary
 * stream. Load walks each kind enum from Option.Type by reflection, builds a column name per
 * member, and adds one entry for every present, non-empty and non-off cell. The entry's Index is
 * the member's position in its enum. Serialize writes the four lists in the order Integer,
 * Percent, Permill, Boolean, and Deserialize reads them back in that same order. Load and
 * Deserialize both append to the existing lists, so each call adds entries to whatever is already
 * held. GetBoolean uses the same reflection walk to turn a member name into an EBoolean.
 */
using System.Reflection;
using System.Collections.Generic;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using UnityEngine;
using System;
using Swift.Infra.IO;
namespace Logic.NTable.NSubFlyweight
{
    public partial class Option
    {
        /// <summary>
        /// Lists are created once and never replaced, and the properties below hand out these same
        /// instances. Callers that modify a returned list therefore change this option set.
        /// </summary>
        private List<Integer> integerList = new List<Integer>();
        private List<Percentage> percentList = new List<Percentage>();
        private List<Permillage> permillList = new List<Permillage>();
        private List<Boolean> booleanList = new List<Boolean>();

        public List<Integer> IntegerList
        {
            get
            {
                return integerList;
            }
        }
        public List<Percentage> PercentList
        {
            get
            {
                return percentList;
            }
        }
        public List<Permillage> PermillList
        {
            get
            {
                return permillList;
            }
        }
        public List<Boolean> BooleanList
        {
            get
            {
                return booleanList;
            }
        }

        #region option load
        /// <summary>
        /// prefix is placed in front of "Option.&lt;kind&gt;.&lt;member&gt;" to form each lookup
        /// key. Missing keys are skipped, not treated as errors.
        /// </summary>
        public void Load(string prefix, Dictionary<string, string> row)
        {
            #region Integer Type
            // typeCount follows the member's position in the enum. It therefore goes up on every
            // path, skipped or stored, so a later member keeps its real position even when earlier
            // ones are absent.
            int typeCount = 0;
            foreach (FieldInfo info in typeof(Type.EInteger).GetFields())
            {
                // Enum.GetFields also returns the enum's hidden instance field, whose type is not
                // derived from Enum. This check keeps only the named constants, so that field
                // neither adds an entry nor moves typeCount.
                if (info.FieldType.BaseType != typeof(Enum))
                {
                    continue;
                }
                string fieldName = string.Format("{0}Option.Integer.{1}", prefix, info.Name);
                string value;
                bool result = row.TryGetValue(fieldName, out value);
                if (!result)
                {
                    ++typeCount;
                    continue;
                }

                if (value.Length == 0)
                {
                    ++typeCount;
                    continue;
                }
                // Convert.ToInt32 throws FormatException on non-numeric text, which would end the
                // whole load.
                int intValue = System.Convert.ToInt32(value);
                // A zero amount is treated as not set. Example: cells "0" and "" both leave no
                // entry, while "15" at position 0 stores Index 0 with Value 15.
                if (intValue == 0)
                {
                    ++typeCount;
                    continue;
                }
                Integer inte = new Integer();
                inte.Index = typeCount;
                inte.Value = intValue;
                integerList.Add(inte);
                ++typeCount;
            }
            #endregion
            #region Percent Type
            typeCount = 0;
            foreach (FieldInfo info in typeof(Type.EPercent).GetFields())
            {
                if (info.FieldType.BaseType != typeof(Enum)) continue;
                string fieldName = string.Format("{0}Option.Percent.{1}", prefix, info.Name);
                string value;
                bool result = row.TryGetValue(fieldName, out value);
                if (!result)
                {
                    ++typeCount;
                    continue;
                }

                if (value.Length == 0)
                {
                    ++typeCount;
                    continue;
                }
                // Unlike the integer block, no zero check follows here; any non-empty cell becomes
                // an entry with the value Percent parses from the text.
                Percent percent = new Percent(value);
                Percentage percentageOption = new Percentage();
                percentageOption.Index = typeCount;
                percentageOption.Value = percent;
                percentList.Add(percentageOption);
                ++typeCount;
            }
            #endregion
            #region Permill Type
            typeCount = 0;
            foreach (FieldInfo info in typeof(Type.EPermill).GetFields())
            {
                if (info.FieldType.BaseType != typeof(Enum)) continue;
                string fieldName = string.Format("{0}Option.Permill.{1}", prefix, info.Name);
                string value;
                bool result = row.TryGetValue(fieldName, out value);
                if (!result)
                {
                    ++typeCount;
                    continue;
                }

                if (value.Length == 0)
                {
                    ++typeCount;
                    continue;
                }
                // Same handling as the percent block, using Permill parsing and EPermill
                // positions.
                Permill permill = new Permill(value);
                Permillage permillage = new Permillage();
                permillage.Index = typeCount;
                permillage.Value = permill;
                permillList.Add(permillage);
                ++typeCount;
            }
            #endregion
            #region Boolean
            typeCount = 0;
            foreach (FieldInfo info in typeof(Type.EBoolean).GetFields())
            {
                if (info.FieldType.BaseType != typeof(Enum)) continue;
                string fieldName = string.Format("{0}Option.Boolean.{1}", prefix, info.Name);
                string value;
                bool result = row.TryGetValue(fieldName, out value);
                if (!result)
                {
                    ++typeCount;
                    continue;
                }


                if (value.Length == 0)
                {
                    ++typeCount;
                    continue;
                }
                // Convert.ToBoolean accepts "True" or "False" in any case and throws
                // FormatException on other text such as "1".
                bool boolValue = System.Convert.ToBoolean(value);
                // Only true flags are stored, so "False" is handled the same way as a missing or
                // empty cell.
                if (boolValue == false)
                {
                    ++typeCount;
                    continue;
                }
                Boolean boolean = new Boolean();
                boolean.Index = typeCount;
                BooleanList.Add(boolean);
                ++typeCount;
            }
            #endregion
        }
        #endregion

        #region Serialize
        /// <summary>
        /// Each list is written as an int count followed by its entries. Integer, Percentage and
        /// Permillage entries are written as an index and a value; Boolean entries are written as
        /// an index only.
        /// </summary>
        public static void Serialize(Option option, AWriter writer)
        {
            #region Integer
            int integerCount = option.integerList.Count;
            writer.Write(integerCount);
            foreach (Integer integer in option.integerList)
            {
                int index = integer.Index;
                int value = integer.Value;

                writer.Write(index);
                writer.Write(value);
            }
            #endregion
            #region Percentage
            int percentageCount = option.percentList.Count;
            writer.Write(percentageCount);
            foreach (Percentage percentage in option.percentList)
            {
                int index = percentage.Index;
                // Percent and Permill are written through their RawValue ints, which lets
                // Deserialize rebuild them without parsing text.
                int value = percentage.Value.RawValue;

                writer.Write(index);
                writer.Write(value);
            }
            #endregion
            #region Permillage
            int permillageCount = option.permillList.Count;
            writer.Write(permillageCount);
            foreach (Permillage permillage in option.permillList)
            {
                int index = permillage.Index;
                int value = permillage.Value.RawValue;

                writer.Write(index);
                writer.Write(value);
            }
            #endregion
            #region Boolean
            int booleanCount = option.booleanList.Count;
            writer.Write(booleanCount);
            foreach (Boolean boolean in option.booleanList)
            {
                int index = boolean.Index;
                writer.Write(index);
            }
            #endregion

        }
        #endregion

        #region Deserialize
        /// <summary>
        /// Reads the four sections in the same order Serialize wrote them. Every entry is added to
        /// the end of the existing lists, and indexes are taken as written without any range check.
        /// </summary>
        public static void Deserialize(Option option, AReader reader)
        {
            #region Integer
            int integerCount;
            reader.Read(out integerCount);
            for (int i = 0; i < integerCount; ++i)
            {
                int index;
                reader.Read(out index);
                int value;
                reader.Read(out value);

                Integer integer = new Integer();
                integer.Index = index;
                integer.Value = value;
                option.integerList.Add(integer);
            }
            #endregion
            #region Percentage
            int percentageCount = option.percentList.Count;
            // The count is taken from the stream; the value assigned on the line before is
            // overwritten by this read.
            reader.Read(out percentageCount);
            for (int i = 0; i < percentageCount; ++i)
            {
                int index;
                reader.Read(out index);
                int percentValue;
                reader.Read(out percentValue);

                Percent percent = new Percent();
                percent.RawValue = percentValue;
                Percentage percentage = new Percentage();
                percentage.Index = index;
                percentage.Value = percent;
                option.percentList.Add(percentage);
            }
            #endregion
            #region Permillage
            int permillageCount = option.permillList.Count;
            reader.Read(out permillageCount);
            for (int i = 0; i < permillageCount; ++i)
            {
                int index;
                reader.Read(out index);
                int value;
                reader.Read(out value);
                // Rebuilt from the raw int by setting RawValue, so the value ends up as it was
                // when written and is not parsed from text again.
                Permill permill = new Permill();
                permill.RawValue = value;
                Permillage permillage = new Permillage();
                permillage.Index = index;
                permillage.Value = permill;
                option.permillList.Add(permillage);
            }
            #endregion
            #region Boolean
            int booleanCount;
            reader.Read(out booleanCount);
            for (int i = 0; i < booleanCount; ++i)
            {
                int index;
                reader.Read(out index);
                Boolean boolean = new Boolean();
                boolean.Index = index;
                option.booleanList.Add(boolean);
            }
            #endregion
        }
        #endregion

        #region Convert
        /// <summary>
        /// Returns the EBoolean whose member name matches type exactly, case included. A null,
        /// empty or unknown name returns __MAX__.
        /// </summary>
        public static NSubFlyweight.Option.Type.EBoolean GetBoolean(string type)
        {
            if (string.IsNullOrEmpty(type))
            {
                return NSubFlyweight.Option.Type.EBoolean.__MAX__;
            }

            int typeCount = 0;
            foreach (FieldInfo info in typeof(Type.EBoolean).GetFields())
            {
                // Skips the enum's hidden instance field, so typeCount counts named constants only
                // and matches their positions.
                if (info.FieldType.BaseType != typeof(Enum)) continue;
                if (type.Equals(info.Name))
                {
                    // The cast relies on each EBoolean member's value equaling its position. That
                    // holds because the enum declares no explicit numbers.
                    return (NSubFlyweight.Option.Type.EBoolean)typeCount;
                }
                ++typeCount;
            }
            return NSubFlyweight.Option.Type.EBoolean.__MAX__;
        }

        #endregion
    }
}
