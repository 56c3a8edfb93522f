/*
 * Area is a Value whose dimension is fixed to AREA. Sums and differences of two areas come back
 * typed as Area, and a plain double converts to an Area implicitly.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Area : Value
	{
		#region Constructors / Destructor

		protected Area() {}
		public Area(double dVal) : base(dVal, Dimension.AREA) {}
		public Area(double dVal, Scale iScale) : base(dVal, Dimension.AREA, iScale) {}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Area operator +(Area areaValue1, Area areaValue2)
		{
			// Casting the first operand to Value makes the base operator do the work. The downcast
			// throws InvalidCastException unless that result is an Area at run time.
			return (Area) ((Value) (areaValue1) + areaValue2);
		}

		public static Area operator -(Area areaValue1, Area areaValue2)
		{
			return (Area) ((Value) (areaValue1) - areaValue2);
		}
		#endregion // Overloaded Arithmetic Operators
		#region Implicit Value Type Conversion

		public static implicit operator Area(double d)
		{
			return new Area(d);
		}
		#endregion

		#region ICloneable Members
		public override object Clone()
		{
			Area clone = new Area(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
