/*
 * Pressure is a Value of the PRESSURE_STRESS dimension that adds and subtracts with itself.
 * Multiplying it by an Area gives a Force, and multiplying it by a Distance gives a LineForce.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Pressure : Value
	{
		#region Constructors / Destructor

		protected Pressure() {}
		public Pressure(double dVal) : base(dVal, Dimension.PRESSURE_STRESS) {}
		public Pressure(double dVal, Scale iScale) : base(dVal, Dimension.PRESSURE_STRESS, iScale) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Pressure operator +(Pressure pressureValue1, Pressure pressureValue2)
		{
			return (Pressure) ((Value) pressureValue1 + pressureValue2);
		}

		public static Pressure operator -(Pressure pressureValue1, Pressure pressureValue2)
		{
			return (Pressure) ((Value) pressureValue1 - pressureValue2);
		}

		public static Force operator *(Pressure value1, Area value2)
		{
			Force valueOut = new Force(0);
			
			// Both operands are cast to Value so that the base operator handles them instead of
			// this overload. The product then goes through the zero-valued Force's
			// ConvertFromFundamentalUnits before becoming its Val.
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}

		public static LineForce operator *(Pressure value1, Distance value2)
		{
			LineForce valueOut = new LineForce(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}
		#endregion // Overloaded Arithmetic Operators
		#region Explicit Value Type Conversion

		/// <summary>
		/// Explicit conversion: a double must be cast to become a Pressure.
		/// </summary>
		public static explicit operator Pressure(double d)
		{
			return new Pressure(d);
		}
		#endregion
		
		#region ICloneable Members
		public override object Clone()
		{
			Pressure clone = new Pressure(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
