/*
 * A fixed-point per-mille value stored as an integer scaled by Resolution (100), so two decimals
 * are kept and Denominator is 100000. It is built and applied the same way as Percent.
 */
using System;

namespace Swift.Infra.Basis {
	public class Permill {
		public static class Const {
			public const int denominator = 1000;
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

		public Permill() {
			value = 0;
		}
		public Permill(int value) {
			this.value = value * Const.Resolution;
		}
		public Permill(string value) {
			Set(value);
		}
		public Permill(float value) {
			Set(value);
		}
		public Permill(int numerator, int denominator) {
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
			// Example: "-2.05" gives -200 + (-5 % 100) = -205. Fraction digits past two are
			// dropped, so "1.239" becomes 123.
			this.value = inum * Const.Resolution + (strList[0].Trim().StartsWith("-") ? -fnum : fnum) % Const.Resolution;
		}
		public void Set(float value) {
			this.value = Convert.ToInt32(value * Const.Resolution);
		}
		public void Set(int numerator, int denominator) {
			// For example, 1 of 3 gives 100000 / 3 = 33333, which is 333.33‰. The long multiply
			// keeps large numerators from overflowing before the division.
			value = (int)((long)numerator * Const.Denominator / denominator);
		}

		public static Permill operator +(Permill a, Permill b) {
			int value = a.value + b.value;
			// The left operand is changed in place and returned.
			a.value = value;
			return a;
		}

		public static int operator *(int a, Permill b) {
			long value = a;
			value *= b.value;
			value /= Const.Denominator;
			return (int)value;
		}
	}
}
