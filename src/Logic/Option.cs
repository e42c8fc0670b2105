/*
 * Accumulates a battler's option totals in four fixed-size arrays, one per option kind. Each slot
 * is addressed by the int value of its enum member. Callers rebuild the totals by calling Init and
 * then appending every source. Integer, percent and permill slots add up, while boolean slots only
 * turn true on append and are cleared only by Init. The getters return integer and boolean values,
 * and the Percent or Permill object held in a slot.
 */
using Swift.Infra.Basis;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;
using EBoolean = Logic.NTable.NSubFlyweight.Option.Type.EBoolean;

namespace Logic
{
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NBattler
            {
                public class Option
                {
                    /// <summary>
                    /// A reference wrapper, so Init can reset each slot through a foreach variable
                    /// and Append can add to it in place.
                    /// </summary>
                    public class Integer
                    {
                        public int Value;
                    }

                    public class Boolean
                    {
                        public bool Value;
                    }

                    /// <summary>
                    /// Each element is allocated once in the constructor and reused. Enum casts and
                    /// table indices must stay below these lengths, or the access throws
                    /// IndexOutOfRangeException.
                    /// </summary>
                    private Integer[] intArray;
                    private Percent[] percentArray;
                    private Permill[] permillArray;
                    private Boolean[] boolArray;

                    public Option()
                    {
                        intArray = new Integer[84];
                        percentArray = new Percent[5];
                        permillArray = new Permill[72];
                        boolArray = new Boolean[111];

                        // Allocate each element.
                        for (int iCursor = 0; iCursor < intArray.Length; iCursor++)
                            intArray[iCursor] = new Integer();

                        for (int iCursor = 0; iCursor < percentArray.Length; iCursor++)
                            percentArray[iCursor] = new Percent();

                        for (int iCursor = 0; iCursor < permillArray.Length; iCursor++)
                            permillArray[iCursor] = new Permill();

                        for (int iCursor = 0; iCursor < boolArray.Length; iCursor++)
                            boolArray[iCursor] = new Boolean();
                    }

                    // Get option value.
                    public int GetInteger(EInteger eType)
                    {
                        return intArray[(int)eType].Value;
                    }

                    public Percent GetPercent(EPercent eType)
                    {
                        return percentArray[(int)eType];
                    }

                    public Permill GetPermill(EPermill eType)
                    {
                        return permillArray[(int)eType];
                    }

                    public bool GetBoolean(EBoolean eType)
                    {
                        return boolArray[(int)eType].Value;
                    }

                    /// <summary>
                    /// Resets values through the existing elements rather than reallocating the
                    /// arrays.
                    /// </summary>
                    public void Init()
                    {
                        foreach (Integer option in intArray) option.Value = 0;
                        foreach (Percent option in percentArray) option.Set(0.0f);
                        foreach (Permill option in permillArray) option.Set(0.0f);
                        foreach (Boolean option in boolArray) option.Value = false;
                    }

                    public void Append(NTable.NSubFlyweight.Option option)
                    {
                        foreach (NTable.NSubFlyweight.Option.Integer element in option.IntegerList)
                            intArray[element.Index].Value += element.Value;

                        foreach (NTable.NSubFlyweight.Option.Percentage element in option.PercentList)
                            percentArray[element.Index] += element.Value;

                        foreach (NTable.NSubFlyweight.Option.Permillage element in option.PermillList)
                            permillArray[element.Index] += element.Value;

                        foreach (NTable.NSubFlyweight.Option.Boolean element in option.BooleanList)
                            boolArray[element.Index].Value = true;
                    }

                    /// <summary>
                    /// Same effect as AppendInteger.
                    /// </summary>
                    public void Append(EInteger type, int value)
                    {
                        intArray[(int)type].Value += value;
                    }

                    public void AppendInteger(EInteger type, int value)
                    {
                        intArray[(int)type].Value += value;
                    }

                    public void AppendPercent(EPercent type, int value)
                    {
                        // The value is taken as raw units and added straight to RawValue; for
                        // example, 250 raises the slot's RawValue by 250, with no scale
                        // conversion.
                        Percent tempPercent = new Percent();
                        tempPercent.RawValue = value;
                        percentArray[(int)type].RawValue += tempPercent.RawValue;
                    }

                    public void AppendPermill(EPermill type, int value)
                    {
                        Permill tempPermill = new Permill();
                        tempPermill.RawValue = value;
                        permillArray[(int)type].RawValue += tempPermill.RawValue;
                    }

                    public void AppendBoolean(EBoolean type)
                    {
                        boolArray[(int)type].Value = true;
                    }
                }
            } // namespace NBattler
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
