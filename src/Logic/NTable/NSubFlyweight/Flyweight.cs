/*
 * Declares the editable shape of a switch-condition entry: a list of condition elements, each with
 * a strategy-reference type and five text fields. BinaryFlyweight.Serialize reads these fields
 * when it writes the binary form.
 */
using System;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NSubFlyweight
{
	public partial class SwitchCondition
	{
		public class Flyweight : SubFlyweight
		{
			public Elements<ConditionElement> Condition;
			public Flyweight(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				// The element list is registered under the name "Condition" and owned by this
				// flyweight.
				Condition = new Elements<ConditionElement>("Condition", this);
			}

			public class ConditionElement : AElement
			{
				public StrategyRef Type;
				public Text Option;
				public Text RootSkilCode1;
				public Text RootSkilCode2;
				public Text RootSkilCode3;
				public Text RootSkilCode4;
				public ConditionElement()
				{
					// Type is tied to SwitchConditionRegister, the same register that
					// BinaryFlyweight deserialization searches to resolve the type text.
					this.Type = new StrategyRef("Type", this, Static.Instance.SwitchConditionRegister);
					this.Option = new Text("Option", this);
					this.RootSkilCode1 = new Text("RootSkilCode1", this);
					this.RootSkilCode2 = new Text("RootSkilCode2", this);
					this.RootSkilCode3 = new Text("RootSkilCode3", this);
					this.RootSkilCode4 = new Text("RootSkilCode4", this);
				    // Empty-string defaults mean that unused option and skill slots still hold a
				    // string to write.
				    this.Option.SetDefault(string.Empty);
				    this.RootSkilCode1.SetDefault(string.Empty);
				    this.RootSkilCode2.SetDefault(string.Empty);
				    this.RootSkilCode3.SetDefault(string.Empty);
				    this.RootSkilCode4.SetDefault(string.Empty);
				}
			}
		}
	}
}
