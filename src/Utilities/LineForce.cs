/*
 * LineForce is a Value of the LINE_FORCE dimension that adds and subtracts with itself.
 * Multiplying it by a Distance gives a Force, and dividing it by a Distance gives a Pressure, each
 * converted by the result's ConvertFromFundamentalUnits.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class LineForce : Value
	{
		#region Constructors / Destructor

		protected LineForce() {}
		public LineForce(double dVal) : base(dVal, Dimension.LINE_FORCE) {}
		public LineForce(double dVal, Unit iUnit) : base(dVal, iUnit) {}
		public LineForce(double dVal, Scale iScale) : base(dVal, Dimension.LINE_FORCE, iScale) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static LineForce operator +(LineForce udlValue1, LineForce udlValue2)
		{
			// Casting only the first operand is enough for overload resolution to pick Value's
			// operator. The downcast throws InvalidCastException unless the base result is a
			// LineForce at run time.
			return (LineForce) ((Value) udlValue1 + udlValue2);
		}

		public static LineForce operator -(LineForce udlValue1, LineForce udlValue2)
		{
			return (LineForce) ((Value) udlValue1 - udlValue2);
		}

		public static Force operator *(LineForce value1, Distance value2)
		{
			Force valueOut = new Force(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}

		public static Pressure operator /(LineForce value1, Distance value2)
		{
			Pressure valueOut = new Pressure(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}
		#endregion // Overloaded Arithmetic Operators
		#region Explicit Value Type Conversion

		/// <summary>
		/// Explicit, so a double needs a cast, and the result takes the LINE_FORCE default of the
		/// one-argument constructor.
		/// </summary>
		public static explicit operator LineForce(double d)
		{
			return new LineForce(d);
		}
		#endregion
		
		#region ICloneable Members
		public override object Clone()
		{
			LineForce clone = new LineForce(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
