using FeatureOption = Logic.NFeature.NProperty.NBattler.Option;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

namespace NGameProcess.NField.NFunction.NStrategy.NOptionLabel
{
	/// <summary>
	/// For options whose stored number already is the percent shown: the raw value is printed
	/// unscaled with a percent sign, so a raw 15 shows "15%" whatever the option's kind.
	/// </summary>
	class StrangePercent : IStrategy
	{
		public StrangePercent()
		{
		}

		public string Type { get { return "StrangePercent"; } }

		public string GetConvertValue( FeatureOption option, EInteger type )
		{
			return GetConvertValue( type, option.GetInteger( type ) );
		}

		public string GetConvertValue( FeatureOption option, EPercent type )
		{
			return GetConvertValue( type, option.GetPercent( type ).RawValue );
		}

		public string GetConvertValue( FeatureOption option, EPermill type )
		{
			return GetConvertValue( type, option.GetPermill( type ).RawValue );
		}

		public string GetConvertValue( EInteger type, int value )
		{
			return value.ToString() + "%";
		}

		public string GetConvertValue( EPercent type, int value )
		{
			return value.ToString() + "%";
		}

		public string GetConvertValue( EPermill type, int value )
		{
			return value.ToString() + "%";
		}
	}
}
