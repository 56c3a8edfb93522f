/*
 * Distance is a Value fixed to the DISTANCE dimension. Besides adding and subtracting with itself,
 * it multiplies by a Distance into an Area, and it is the result of dividing an Area by a
 * Distance.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Distance : Value
	{
		#region Constructors / Destructor

		protected Distance() {}
		public Distance(double dVal) : base(dVal, Dimension.DISTANCE) {}
		public Distance(double dVal, Scale iScale) : base(dVal, Dimension.DISTANCE, iScale) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Distance operator +(Distance dstValue1, Distance dstValue2)
		{
			return (Distance) ((Value) dstValue1 + dstValue2);
		}

		public static Distance operator -(Distance dstValue1, Distance dstValue2)
		{
			return (Distance) ((Value) dstValue1 - dstValue2);
		}

		public static Area operator *(Distance value1, Distance value2)
		{
			Area valueOut = new Area(0);

			// Both operands are cast to Value so that the base operator is chosen instead of this
			// one, which would otherwise call itself. The product then goes through the new Area's
			// ConvertFromFundamentalUnits, which replaces the zero given to the constructor.
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}

		public static Distance operator /(Area value1, Distance value2)
		{
			Distance valueOut = new Distance(0);

			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}
		#endregion // Overloaded Arithmetic Operators

		#region Explicit Value Type Conversion
		public static explicit operator Distance(double d)
		{
			return new Distance(d);
		}
		#endregion

		#region ICloneable Members
		public override object Clone()
		{
			Distance clone = new Distance(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
