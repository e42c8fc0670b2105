/*
 * Formats option values as whole-number label text. Each value is either read from a battler
 * option by its integer, percent or permill key, or passed in as a raw int. Integer values print
 * unchanged. Percent raw values are divided by 100 and permill raw values by 1000, then rounded,
 * so the label never shows a fraction.
 */
using NGameObject.NObject;
using Swift.Infra.NFlyweight;
using UnityEngine;
using NGameObject;
using Logic.NFeature.NProperty.NBattler;
using Logic.NTable.NFlyweight.NItem;
using NGameProcess.NField.NFunction.NResource;
using FeatureOption = Logic.NFeature.NProperty.NBattler.Option;
using FlyweightOption = Logic.NTable.NSubFlyweight.Option;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

namespace NGameProcess.NField.NFunction.NStrategy.NOptionLabel
{
	class Integer : IStrategy
	{
		public Integer()
		{
		}

		public string Type { get { return "Integer"; } }

		public string GetConvertValue( FeatureOption option, EInteger type )
		{
			// The integer value is printed as stored, with no scaling or rounding.
			return option.GetInteger( type ).ToString();
		}

		public string GetConvertValue( FeatureOption option, EPercent type )
		{
			// 実数に変換
			var value = option.GetPercent( type ).RawValue;
			var rate = value / 100f;
			// The float widens to double, and System.Math.Round rounds halves to even: raw 250
			// gives 2.5 and prints 2, while raw 350 gives 3.5 and prints 4.
			return ( System.Math.Round( rate ) ).ToString();
		}

		public string GetConvertValue( FeatureOption option, EPermill type )
		{
			// 実数に変換
			var value = option.GetPermill( type ).RawValue;
			// Raw 1500 gives 1.5 and prints 2, and raw 499 gives 0.499 and prints 0.
			var rate = value / 1000f;
			return ( System.Math.Round( rate ) ).ToString();
		}

		public string GetConvertValue( EInteger type, int value )
		{
			return value.ToString();
		}

		public string GetConvertValue( EPercent type, int value )
		{
			// 実数に変換
			var rate = value / 100f;
			return ( System.Math.Round( rate ) ).ToString();
		}

		public string GetConvertValue( EPermill type, int value )
		{
			// 実数に変換
			var rate = value / 1000f;
			return ( System.Math.Round( rate ) ).ToString();
		}
	}
}
