/*
 * Scalar is a dimensionless Value: it clears the dimension and builds one ValueFormat per UnitMode
 * with no unit or scale. Only same-type sums and differences are defined for it.
 */
using System;

namespace Utilities
{
	[Serializable()]
	public class Scalar : Value
	{
		#region Constructors / Destructor

		protected Scalar() {}

		/// <summary>
		/// Defaults are METRIC, precision 1, ONE_ZERO_AFTER_DECIMAL truncation and ROUND_OFF
		/// rounding.
		/// </summary>
		public Scalar(double dVal) : this(dVal, UnitSystem.METRIC, 1, TruncationStyle.ONE_ZERO_AFTER_DECIMAL, RoundingStyle.ROUND_OFF) {}
		public Scalar(double dVal, UnitSystem iUnitSystem, int nPrec, TruncationStyle iTruncStyle, RoundingStyle iRoundStyle) : base(dVal)
		{
			m_eDimension = Dimension.NOT_CONSIDERED;
			
			// Sized by UnitMode.NUMBER_OF, which is 3, giving one entry each for INTERNAL, INPUT
			// and OUTPUT with the same system, precision and styles.
			m_aValue = new ValueFormat[(int) UnitMode.NUMBER_OF];
			for (int i=0; i<(int) UnitMode.NUMBER_OF; i++)
			{
				m_aValue[i] = new ValueFormat(dVal, Unit.NOT_CONSIDERED, (UnitMode) i, iUnitSystem, nPrec, 
					Scale.NOT_CONSIDERED, iTruncStyle, iRoundStyle, false);
			}
		}
		#endregion // Constructors / Destructor
		#region Overloaded Arithmetic Operators

		public static Scalar operator +(Scalar scalarValue1, Scalar scalarValue2)
		{
			return (Scalar) ((Value) scalarValue1 + scalarValue2);
		}

		public static Scalar operator -(Scalar scalarValue1, Scalar scalarValue2)
		{
			return (Scalar) ((Value) scalarValue1 - scalarValue2);
		}
		#endregion // Overloaded Arithmetic Operators

		#region ICloneable Members
		public override object Clone()
		{
			Scalar clone = new Scalar(this.Val);

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
