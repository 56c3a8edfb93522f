/*
 * Moment is a Value of the MOMENT dimension, built by scale or by a given unit, that adds and
 * subtracts with itself. It divides back into its factors: by a Distance to give a Force, or by a
 * Force to give a Distance.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Moment : Value
	{
		#region Constructors / Destructor

		protected Moment() {}
		public Moment(double dVal) : base(dVal, Dimension.MOMENT) {}
		public Moment(double dVal, Scale iScale) : base(dVal, Dimension.MOMENT, iScale) {}
		public Moment(double dVal, Unit iUnit) : base(dVal, iUnit) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Moment operator +(Moment momValue1, Moment momValue2)
		{
			return (Moment) ((Value) momValue1 + momValue2);
		}

		public static Moment operator -(Moment momValue1, Moment momValue2)
		{
			return (Moment) ((Value) momValue1 - momValue2);
		}

		public static Force operator /(Moment value1, Distance value2)
		{
			Force valueOut = new Force(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}

		public static Distance operator /(Moment value1, Force value2)
		{
			Distance valueOut = new Distance(0);

			// The quotient passes through the new Distance's ConvertFromFundamentalUnits before
			// being stored in its Val, replacing the zero given to the constructor.
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}
		#endregion // Overloaded Arithmetic Operators
		#region Explicit Value Type Conversion

		public static explicit operator Moment(double d)
		{
			return new Moment(d);
		}
		#endregion
		
		#region ICloneable Members
		public override object Clone()
		{
			// Built from Val alone, so the clone starts from the one-argument MOMENT constructor
			// before its format entries go to CopyValueFormat.
			Moment clone = new Moment(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
