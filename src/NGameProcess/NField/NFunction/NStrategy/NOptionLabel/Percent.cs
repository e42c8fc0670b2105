using FeatureOption = Logic.NFeature.NProperty.NBattler.Option;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

namespace NGameProcess.NField.NFunction.NStrategy.NOptionLabel
{
	/// <summary>
	/// Formats option values as percent label text: the same scaling as Integer, but the fraction
	/// is kept (up to two places) and a percent sign follows, so a raw 1250 percent shows "12.5%".
	/// </summary>
	class Percent : IStrategy
	{
		public Percent()
		{
		}

		public string Type { get { return "Percent"; } }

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
			// Percent raw values are hundredths of a percent.
			return ( value / 100f ).ToString( "0.##" ) + "%";
		}

		public string GetConvertValue( EPermill type, int value )
		{
			// Permill raw values are scaled by 1000 to the same unit, as Integer does: 1250 is 1.25%.
			return ( value / 1000f ).ToString( "0.##" ) + "%";
		}
	}
}
