/*
 * A fixed-point percentage stored as an integer scaled by Resolution, which the static constructor
 * computes as 10 to the power places, so two decimals are kept. It can be built from whole
 * numbers, decimal strings, floats or a ratio, and applied to an integer with the multiplication
 * operator.
 */
using System;

namespace Swift.Infra.Basis {
	public class Percent {
		public static class Const {
			public const int denominator = 100;
			public const int places      = 2;
			public static readonly int Resolution;
			public static readonly int Denominator;

			static Const() {
				Resolution = 1;
				for (int i=0; i<places; ++i) {
					Resolution *= 10;
				}
				Denominator = denominator * Resolution;
			}
		}
		private int value;

		public Percent() {
			value = 0;
		}
		public Percent(int value) {
			this.value = value * Const.Resolution;
		}
		public Percent(string value) {
			Set(value);
		}
		public Percent(float value) {
			Set(value);
		}
		public Percent(int numerator, int denominator) {
			Set(numerator, denominator);
		}

		public int RawValue {
			get { return value;  }
			set { this.value = value; }
		}
		public int Value {
			get { return value / Const.Resolution; }
		}

		public void Set(string value) {
			String[] strList = value.Split('.');
			int inum = Convert.ToInt32(strList[0]);
			int fnum = 0;
			if (strList.Length > 1) {
				String str = String.Empty;
				for (int i=0; i<Const.places; ++i) {
					if (i < strList[1].Length) {
						str += strList[1][i];
					} else {
						str += "0";
					}
				}
				fnum = Convert.ToInt32(str);
			}
			int sign = strList[0].TrimStart().StartsWith("-") ? -1 : 1;
			// Example: "-1.5" gives inum -1 and fnum 50 (the fraction is padded to two digits), so
			// -100 - 50 = -150. Taking the sign from the text also makes "-0.5" come out as -50.
			this.value = inum * Const.Resolution + sign * (fnum % Const.Resolution);
		}
		public void Set(float value) {
			this.value = Convert.ToInt32(value * Const.Resolution);
		}
		public void Set(int numerator, int denominator) {
			value = (int)((long)numerator * Const.Denominator / denominator);
		}

		public static Percent operator +(Percent a, Percent b) {
			int value = a.value + b.value;
			// The left operand is changed in place and returned.
			a.value = value;
			return a;
		}

		public static int operator *(int a, Percent b) {
			long value = a;
			value *= b.value;
			// For example, 200 * 12.50% is 200 * 1250 / 10000 = 25, truncated toward zero.
			value /= Const.Denominator;
			return (int)value;
		}
	}
}
