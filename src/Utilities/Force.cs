/*
 * Force is a Value fixed to the FORCE dimension, or built from a given Unit, that adds and
 * subtracts with itself and combines with Distance and Area into Moment, LineForce and Pressure.
 * Each mixed operator builds a zero-valued result of the target type and computes with both
 * operands cast to Value. It then stores the outcome, converted by the result's
 * ConvertFromFundamentalUnits, as that result's Val.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Force : Value
	{
		#region Constructors / Destructor

		protected Force() {}
		public Force(double dVal) : base(dVal, Dimension.FORCE) {}
		public Force(double dVal, Unit iUnit) : base(dVal, iUnit) {}
		public Force(double dVal, Scale iScale) : base(dVal, Dimension.FORCE, iScale) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Force operator +(Force frcValue1, Force frcValue2)
		{
			return (Force) ((Value) frcValue1 + frcValue2);
		}

		public static Force operator -(Force frcValue1, Force frcValue2)
		{
			return (Force) ((Value) frcValue1 - frcValue2);
		}

		public static Moment operator *(Force value1, Distance value2)
		{
			Moment valueOut = new Moment(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}

		/// <summary>
		/// Mirrors the operator above so that the product is a Moment whichever operand comes
		/// first.
		/// </summary>
		public static Moment operator *(Distance value1, Force value2)
		{
			Moment valueOut = new Moment(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 * (Value) value2);

			return valueOut;
		}

		public static LineForce operator /(Force value1, Distance value2)
		{
			LineForce valueOut = new LineForce(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}

		public static Pressure operator /(Force value1, Area value2)
		{
			Pressure valueOut = new Pressure(0);
			
			valueOut.Val = valueOut.ConvertFromFundamentalUnits((Value) value1 / (Value) value2);

			return valueOut;
		}
		#endregion // Overloaded Arithmetic Operators
		#region Explicit Value Type Conversion

		public static explicit operator Force(double d)
		{
			return new Force(d);
		}
		#endregion
		
		#region ICloneable Members
		public override object Clone()
		{
			// The clone is rebuilt from Val. Then each index and the clone's matching entry go to
			// CopyValueFormat; the loop bound comes from this object's array, so both arrays must
			// have the same length.
			Force clone = new Force(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
