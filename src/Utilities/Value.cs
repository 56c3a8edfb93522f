using System;
using System.Globalization;

namespace Utilities
{
	/// <summary>
	/// A number of one dimension held in a unit, with one ValueFormat per UnitMode
	/// (internal, input, output). Values are converted through the fundamental units
	/// N, mm, kg and s and the units they make (see DefaultUnit).
	/// </summary>
	[Serializable()]
	public class Value : ICloneable
	{
		#region Unit Table
		/// <summary>
		/// Every imperial factor in the table is built from these; psi, for example, is LBF / (IN *
		/// IN), about 0.006895 N/mm^2, that is MPa.
		/// </summary>
		private const double LBF = 4.4482216152605;		// pound force in N
		private const double LB = 0.45359237;			// pound in kg
		private const double OZ = LB / 16;				// ounce in kg
		private const double IN = 25.4;					// inch in mm
		private const double FT = 12 * IN;				// foot in mm
		private const double MI = 5280 * FT;			// mile in mm

		/// <summary>
		/// A unit's dimension, unit system, size in fundamental units and short text.
		/// </summary>
		private class UnitInfo
		{
			public Dimension m_eDimension;
			public UnitSystem m_eSystem;	// NOT_CONSIDERED: the unit belongs to both systems
			public double m_dFactor;
			public string m_sText;

			public UnitInfo(Dimension eDimension, UnitSystem eSystem, double dFactor, string sText)
			{
				m_eDimension = eDimension;
				m_eSystem = eSystem;
				m_dFactor = dFactor;
				m_sText = sText;
			}
		}

		/// <summary>
		/// This is returned for a unit outside the table. Its factor of 1 leaves a number unchanged
		/// in Convert, and its empty text makes Display add no unit.
		/// </summary>
		private static readonly UnitInfo s_NotConsidered = new UnitInfo(Dimension.NOT_CONSIDERED, UnitSystem.NOT_CONSIDERED, 1, "");

		/// <summary>
		/// The units, in the order of the Unit enumeration. Within a dimension and unit system
		/// the order is that of the scales, SMALL first.
		/// </summary>
		private static readonly UnitInfo[] s_aUnits = new UnitInfo[]
		{
			new UnitInfo(Dimension.MASS, UnitSystem.METRIC, 0.001, "g"),
			new UnitInfo(Dimension.MASS, UnitSystem.METRIC, 1, "kg"),
			new UnitInfo(Dimension.MASS, UnitSystem.METRIC, 1000, "t"),
			new UnitInfo(Dimension.MASS, UnitSystem.IMPERIAL, OZ, "oz"),
			new UnitInfo(Dimension.MASS, UnitSystem.IMPERIAL, LB, "lb"),
			new UnitInfo(Dimension.MASS, UnitSystem.IMPERIAL, 1000 * LB, "kip"),

			new UnitInfo(Dimension.DISTANCE, UnitSystem.METRIC, 1, "mm"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.METRIC, 10, "cm"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.METRIC, 1000, "m"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.METRIC, 1e6, "km"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.IMPERIAL, IN / 16, "1/16 in"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.IMPERIAL, IN, "in"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.IMPERIAL, FT, "ft"),
			new UnitInfo(Dimension.DISTANCE, UnitSystem.IMPERIAL, MI, "mi"),

			new UnitInfo(Dimension.TIME, UnitSystem.NOT_CONSIDERED, 1, "s"),
			new UnitInfo(Dimension.TIME, UnitSystem.NOT_CONSIDERED, 3600, "h"),
			new UnitInfo(Dimension.TIME, UnitSystem.NOT_CONSIDERED, 86400, "d"),
			new UnitInfo(Dimension.TIME, UnitSystem.NOT_CONSIDERED, 365 * 86400, "yr"),

			new UnitInfo(Dimension.FORCE, UnitSystem.METRIC, 1, "N"),
			new UnitInfo(Dimension.FORCE, UnitSystem.METRIC, 1000, "kN"),
			new UnitInfo(Dimension.FORCE, UnitSystem.METRIC, 1e6, "MN"),
			new UnitInfo(Dimension.FORCE, UnitSystem.IMPERIAL, LBF, "lbf"),
			new UnitInfo(Dimension.FORCE, UnitSystem.IMPERIAL, 1000 * LBF, "kip"),
			new UnitInfo(Dimension.FORCE, UnitSystem.IMPERIAL, 1e6 * LBF, "Mlbf"),

			new UnitInfo(Dimension.AREA, UnitSystem.METRIC, 1, "mm^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.METRIC, 100, "cm^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.METRIC, 1e6, "m^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.METRIC, 1e12, "km^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.IMPERIAL, IN * IN, "in^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.IMPERIAL, FT * FT, "ft^2"),
			new UnitInfo(Dimension.AREA, UnitSystem.IMPERIAL, MI * MI, "mi^2"),

			new UnitInfo(Dimension.VOLUME, UnitSystem.METRIC, 1, "mm^3"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.METRIC, 1000, "cm^3"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.METRIC, 1e6, "L"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.METRIC, 1e9, "m^3"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.IMPERIAL, IN * IN * IN, "in^3"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.IMPERIAL, FT * FT * FT, "ft^3"),
			new UnitInfo(Dimension.VOLUME, UnitSystem.IMPERIAL, 27 * FT * FT * FT, "yd^3"),

			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.METRIC, 0.001, "N/m"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.METRIC, 1, "N/mm"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.METRIC, 1, "kN/m"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.METRIC, 1000, "kN/mm"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.IMPERIAL, LBF / FT, "lb/ft"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.IMPERIAL, LBF / IN, "lb/in"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.IMPERIAL, 1000 * LBF / FT, "kip/ft"),
			new UnitInfo(Dimension.LINE_FORCE, UnitSystem.IMPERIAL, 1000 * LBF / IN, "kip/in"),

			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.METRIC, 1e-6, "Pa"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.METRIC, 1e-3, "kPa"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.METRIC, 1, "MPa"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.METRIC, 1000, "GPa"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.IMPERIAL, LBF / (FT * FT), "psf"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.IMPERIAL, LBF / (IN * IN), "psi"),
			new UnitInfo(Dimension.PRESSURE_STRESS, UnitSystem.IMPERIAL, 1000 * LBF / (FT * FT), "ksf"),

			new UnitInfo(Dimension.MOMENT, UnitSystem.METRIC, 1, "N*mm"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.METRIC, 1000, "N*m"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.METRIC, 1e6, "kN*m"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.IMPERIAL, LBF * IN, "lb*in"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.IMPERIAL, LBF * FT, "lb*ft"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.IMPERIAL, 1000 * LBF * IN, "kip*in"),
			new UnitInfo(Dimension.MOMENT, UnitSystem.IMPERIAL, 1000 * LBF * FT, "kip*ft"),

			new UnitInfo(Dimension.LINE_MASS, UnitSystem.METRIC, 1, "kg/m"),

			new UnitInfo(Dimension.AREA_MASS, UnitSystem.METRIC, 1, "kg/m^2"),

			new UnitInfo(Dimension.DENSITY, UnitSystem.METRIC, 1, "kg/m^3"),
			new UnitInfo(Dimension.DENSITY, UnitSystem.METRIC, 1000, "g/cm^3"),
			new UnitInfo(Dimension.DENSITY, UnitSystem.IMPERIAL, LB / (FT * FT * FT * 1e-9), "lb/ft^3"),
			new UnitInfo(Dimension.DENSITY, UnitSystem.IMPERIAL, OZ / (IN * IN * IN * 1e-9), "oz/in^3"),

			new UnitInfo(Dimension.MOMENT_OF_INERTIA, UnitSystem.METRIC, 1, "mm^4"),
			new UnitInfo(Dimension.MOMENT_OF_INERTIA, UnitSystem.METRIC, 1e12, "m^4"),

			new UnitInfo(Dimension.STIFFNESS, UnitSystem.METRIC, 1, "N*mm^2"),
			new UnitInfo(Dimension.STIFFNESS, UnitSystem.METRIC, 1000, "kN*mm^2"),
			new UnitInfo(Dimension.STIFFNESS, UnitSystem.METRIC, 1e6, "N*m^2"),

			new UnitInfo(Dimension.VELOCITY, UnitSystem.METRIC, 0.01, "cm/s"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.METRIC, 1 / 3.6, "km/h"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.METRIC, 1, "m/s"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.IMPERIAL, IN / 1000, "in/s"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.IMPERIAL, FT / 1000, "ft/s"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.IMPERIAL, MI / 1000 / 3600, "mph"),
			new UnitInfo(Dimension.VELOCITY, UnitSystem.IMPERIAL, MI / 1000, "mi/s"),

			new UnitInfo(Dimension.ACCELERATION, UnitSystem.METRIC, 1, "m/s^2"),
		};
		#endregion // Unit Table

		#region Member Variables
		/// <summary>
		/// Indexed by (int) UnitMode and NUMBER_OF long. Every format holds the same quantity, each
		/// in its own unit; INTERNAL is the one Val and Unit read.
		/// </summary>
		protected ValueFormat[] m_aValue;	// one format per UnitMode
		protected Dimension m_eDimension;
		#endregion // Member Variables

		#region Constructors / Destructor

		protected Value() {}

		/// <summary>
		/// A distance of dVal mm.
		/// </summary>
		public Value(double dVal) : this(dVal, Dimension.DISTANCE) {}

		/// <summary>
		/// dVal in the fundamental unit of the dimension.
		/// </summary>
		public Value(double dVal, Dimension iDimension) : this(dVal, DefaultUnit(iDimension)) {}

		/// <summary>
		/// dVal in the metric unit of the dimension at the given scale.
		/// </summary>
		public Value(double dVal, Dimension iDimension, Scale iScale) : this(dVal, UnitOf(iDimension, UnitSystem.METRIC, iScale)) {}

		/// <summary>
		/// dVal in iUnit, of the unit's dimension and unit system.
		/// </summary>
		public Value(double dVal, Unit iUnit)
		{
			m_eDimension = Info(iUnit).m_eDimension;

			m_aValue = new ValueFormat[(int) UnitMode.NUMBER_OF];
			for (int i=0; i<(int) UnitMode.NUMBER_OF; i++)
			{
				// All modes start alike: in the unit's system (units of both systems count as
				// metric), with one decimal and units hidden.
				m_aValue[i] = new ValueFormat(dVal, iUnit, (UnitMode) i, SystemOf(iUnit), 1,
					InferScale(iUnit), TruncationStyle.ONE_ZERO_AFTER_DECIMAL, RoundingStyle.ROUND_OFF, false);
			}
		}
		#endregion // Constructors / Destructor

		#region Accessors and Mutators

		/// <summary>
		/// Gets and sets the number in Unit.
		/// </summary>
		public double Val
		{
			get { return m_aValue[(int) UnitMode.INTERNAL].Val; }
			// The number is read in the internal unit and written, converted, to every format.
			// With the internal unit m and the input unit mm, setting 2 makes InputVal 2000.
			set { SetQuantity(value, this.Unit); }
		}

		public Unit Unit
		{
			get { return m_aValue[(int) UnitMode.INTERNAL].Unit; }
		}

		/// <summary>
		/// Gets and sets the dimension. Setting it puts every format on the dimension's
		/// fundamental unit, keeping the number.
		/// </summary>
		public Dimension Dimension
		{
			get { return m_eDimension; }
			set
			{
				// This keeps the number, not the quantity: 2 m given the dimension FORCE becomes 2
				// N, and input and output lose their own units.
				double dVal = this.Val;
				Unit iUnit = DefaultUnit(value);

				m_eDimension = value;
				foreach (ValueFormat format in m_aValue)
				{
					format.Val = dVal;
					format.Unit = iUnit;
					format.System = SystemOf(iUnit);
					format.Scale = InferScale(iUnit);
				}
			}
		}

		/// <summary>
		/// Gets and sets the quantity as a number in InputUnit.
		/// </summary>
		public double InputVal
		{
			get { return m_aValue[(int) UnitMode.INPUT].Val; }
			set { SetQuantity(value, this.InputUnit); }
		}

		/// <summary>
		/// Gets and sets the input unit; the quantity is kept.
		/// </summary>
		public Unit InputUnit
		{
			get { return m_aValue[(int) UnitMode.INPUT].Unit; }
			set { SetUnit(m_aValue[(int) UnitMode.INPUT], value); }
		}

		/// <summary>
		/// Gets and sets the input unit system; the unit moves to the one of the same scale.
		/// </summary>
		public UnitSystem InputSystem
		{
			get { return m_aValue[(int) UnitMode.INPUT].System; }
			set
			{
				ValueFormat format = m_aValue[(int) UnitMode.INPUT];
				SetUnit(format, UnitOf(m_eDimension, value, format.Scale));
				// This is set after SetUnit, which leaves System alone for units of both systems
				// and takes METRIC when UnitOf falls back to a metric unit. The format still
				// records the system asked for.
				format.System = value;
			}
		}

		/// <summary>
		/// Gets and sets the input scale; the unit moves to that scale's unit in the same system.
		/// </summary>
		public Scale InputScale
		{
			get { return m_aValue[(int) UnitMode.INPUT].Scale; }
			set
			{
				ValueFormat format = m_aValue[(int) UnitMode.INPUT];
				SetUnit(format, UnitOf(m_eDimension, format.System, value));
			}
		}

		public string InputDisplay
		{
			get { return Display(m_aValue[(int) UnitMode.INPUT]); }
		}

		public string InputUnitText
		{
			get { return Info(this.InputUnit).m_sText; }
		}

		public int OutputPrecision
		{
			set { m_aValue[(int) UnitMode.OUTPUT].Precision = value; }
		}

		public bool OutputShowUnits
		{
			set { m_aValue[(int) UnitMode.OUTPUT].ShowUnits = value; }
		}

		public string OutputDisplay
		{
			get { return Display(m_aValue[(int) UnitMode.OUTPUT]); }
		}
		#endregion // Accessors and Mutators

		#region Unit Conversion

		/// <summary>
		/// The fundamental unit of a dimension: N, mm, kg, s and the units they make.
		/// </summary>
		public static Unit DefaultUnit(Dimension iDimension)
		{
			for (int i=0; i<s_aUnits.Length; i++)
			{
				// The first entry with factor 1 wins, so LINE_FORCE gives N/mm rather than kN/m,
				// which also has factor 1. A dimension with no such entry gives NOT_CONSIDERED.
				if (s_aUnits[i].m_eDimension == iDimension && s_aUnits[i].m_dFactor == 1)
					return (Unit) i;
			}
			return Unit.NOT_CONSIDERED;
		}

		/// <summary>
		/// The place of a unit in its dimension's group of one unit system.
		/// </summary>
		public static Scale InferScale(Unit iUnit)
		{
			int nScale = -1;
			// This counts the group's entries up to and including iUnit, starting from -1, so the
			// first entry is 0. For example, "in" is 1 in the group 1/16 in, in, ft, mi. Units of
			// both systems count in the metric group.
			for (int i=0; i<=(int) iUnit; i++)
			{
				if (InGroup(i, Info(iUnit).m_eDimension, SystemOf(iUnit)))
					nScale++;
			}
			return (Scale) nScale;
		}

		/// <summary>
		/// Takes a number in the fundamental unit of Dimension to Unit.
		/// </summary>
		public double ConvertFromFundamentalUnits(double dVal)
		{
			// This divides by the factor of the internal unit, so 6000 N held in kN gives 6. dVal
			// must already be in the fundamental unit of this dimension.
			return dVal / Info(this.Unit).m_dFactor;
		}

		/// <summary>
		/// This writes into the existing target field by field, so the target keeps its identity
		/// and its own mode. Callers pass the same index on both sides.
		/// </summary>
		public void CopyValueFormat(int iMode, ValueFormat target)
		{
			ValueFormat source = m_aValue[iMode];

			target.Val = source.Val;
			target.Unit = source.Unit;
			target.System = source.System;
			target.Precision = source.Precision;
			target.Scale = source.Scale;
			target.Truncation = source.Truncation;
			target.Rounding = source.Rounding;
			target.ShowUnits = source.ShowUnits;
		}

		private static UnitInfo Info(Unit iUnit)
		{
			if (iUnit < 0 || (int) iUnit >= s_aUnits.Length)
				return s_NotConsidered;
			return s_aUnits[(int) iUnit];
		}

		private static UnitSystem SystemOf(Unit iUnit)
		{
			UnitSystem iSystem = Info(iUnit).m_eSystem;
			return (iSystem == UnitSystem.NOT_CONSIDERED) ? UnitSystem.METRIC : iSystem;
		}

		private static bool InGroup(int iUnit, Dimension iDimension, UnitSystem iSystem)
		{
			return s_aUnits[iUnit].m_eDimension == iDimension &&
				(s_aUnits[iUnit].m_eSystem == iSystem || s_aUnits[iUnit].m_eSystem == UnitSystem.NOT_CONSIDERED);
		}

		/// <summary>
		/// The unit of a dimension at a scale in a unit system; a scale past the group's end
		/// takes its last unit, and a dimension with no unit in the system keeps its metric unit.
		/// </summary>
		private static Unit UnitOf(Dimension iDimension, UnitSystem iSystem, Scale iScale)
		{
			Unit iFound = Unit.NOT_CONSIDERED;
			int nScale = 0;
			for (int i=0; i<s_aUnits.Length; i++)
			{
				if (InGroup(i, iDimension, iSystem))
				{
					// This takes the entry at position iScale, and a larger scale keeps the last
					// one. For distance in imperial, scale 2 is ft and scale 9 is mi.
					if (nScale <= (int) iScale || iFound == Unit.NOT_CONSIDERED)
						iFound = (Unit) i;
					nScale++;
				}
			}
			// A dimension with no unit in the asked system falls back to metric, so LINE_MASS in
			// imperial gives kg/m.
			if (iFound == Unit.NOT_CONSIDERED && iSystem != UnitSystem.METRIC)
				return UnitOf(iDimension, UnitSystem.METRIC, iScale);
			return iFound;
		}

		private static double Convert(double dVal, Unit iFrom, Unit iTo)
		{
			// 2 ft to mm is 2 * 304.8 / 1 = 609.6.
			return dVal * Info(iFrom).m_dFactor / Info(iTo).m_dFactor;
		}

		/// <summary>
		/// Sets the quantity, given as a number in iUnit, in every format.
		/// </summary>
		private void SetQuantity(double dVal, Unit iUnit)
		{
			foreach (ValueFormat format in m_aValue)
				format.Val = Convert(dVal, iUnit, format.Unit);
		}

		/// <summary>
		/// Moves a format to another unit, keeping the quantity and taking the unit's system and scale.
		/// </summary>
		private static void SetUnit(ValueFormat format, Unit iUnit)
		{
			// This must come before Unit is changed, since Convert reads format.Unit as the unit
			// it converts from.
			format.Val = Convert(format.Val, format.Unit, iUnit);
			format.Unit = iUnit;
			// Units of both systems, such as time, leave System as it was.
			if (Info(iUnit).m_eSystem != UnitSystem.NOT_CONSIDERED)
				format.System = Info(iUnit).m_eSystem;
			format.Scale = InferScale(iUnit);
		}

		/// <summary>
		/// The number of a format rounded at its precision by its rounding style, written by
		/// its truncation style in the current culture, followed by its unit when units are shown.
		/// </summary>
		private static string Display(ValueFormat format)
		{
			double dVal = format.Val;
			double dPower = Math.Pow(10, format.Precision);
			switch (format.Rounding)
			{
				case RoundingStyle.ROUND_OFF:
					// Rounding is away from zero: 1.25 at precision 1 becomes 12.5, then 13, then
					// 1.3.
					dVal = Math.Round(dVal * dPower, MidpointRounding.AwayFromZero) / dPower;
					break;
				case RoundingStyle.ROUND_UP:
					// TINY lets a product a hair above a whole number, from floating error, stay
					// on it instead of rising a step; ROUND_DOWN does the same the other way.
					// DONT_ROUND has no case and keeps the number as it is.
					dVal = Math.Ceiling(dVal * dPower - Arithmetic.TINY) / dPower;
					break;
				case RoundingStyle.ROUND_DOWN:
					dVal = Math.Floor(dVal * dPower + Arithmetic.TINY) / dPower;
					break;
			}

			int nMinDecimals = format.Precision;
			if (format.Truncation == TruncationStyle.ONE_ZERO_AFTER_DECIMAL)
				nMinDecimals = Math.Min(1, format.Precision);
			else if (format.Truncation == TruncationStyle.FULLY_TRUNCATED)
				nMinDecimals = 0;
			// Precision 3 with ONE_ZERO_AFTER_DECIMAL gives "0.0##", so 2 shows as 2.0 and 2.5 as
			// 2.5. FULLY_TRUNCATED gives "0.###", so 2 shows as 2. Precision 0, when rounding,
			// gives "0". DONT_ROUND allows 15 decimals.
			int nMaxDecimals = (format.Rounding == RoundingStyle.DONT_ROUND) ? 15 : format.Precision;

			string sFormat = "0";
			if (nMaxDecimals > 0)
				sFormat += "." + new string('0', nMinDecimals) + new string('#', Math.Max(0, nMaxDecimals - nMinDecimals));
			// The decimal separator follows the current culture, so the same number can show as
			// 2.5 or 2,5.
			string sDisplay = dVal.ToString(sFormat, CultureInfo.CurrentCulture);

			string sUnit = Info(format.Unit).m_sText;
			if (format.ShowUnits && sUnit != "")
				sDisplay += " " + sUnit;
			return sDisplay;
		}
		#endregion // Unit Conversion

		#region Overloaded Arithmetic Operators

		/// <summary>
		/// A copy of value1 holding the sum, in value1's unit.
		/// </summary>
		public static Value operator +(Value value1, Value value2)
		{
			// Cloning keeps the derived type and value1's input and output formats. value2 is
			// taken from its own unit into value1's, so 1 m + 250 mm is 1.25 m.
			Value valueOut = (Value) value1.Clone();
			valueOut.Val = value1.Val + Convert(value2.Val, value2.Unit, value1.Unit);
			return valueOut;
		}

		/// <summary>
		/// A copy of value1 holding the difference, in value1's unit.
		/// </summary>
		public static Value operator -(Value value1, Value value2)
		{
			Value valueOut = (Value) value1.Clone();
			valueOut.Val = value1.Val - Convert(value2.Val, value2.Unit, value1.Unit);
			return valueOut;
		}

		/// <summary>
		/// The product of both values in fundamental units.
		/// </summary>
		public static double operator *(Value value1, Value value2)
		{
			// Each operand goes to its own dimension's fundamental unit, and the result is a bare
			// number: 2 m times 3 kN is 2000 mm * 3000 N = 6e6.
			return Convert(value1.Val, value1.Unit, DefaultUnit(value1.Dimension)) *
				Convert(value2.Val, value2.Unit, DefaultUnit(value2.Dimension));
		}

		/// <summary>
		/// The quotient of both values in fundamental units.
		/// </summary>
		public static double operator /(Value value1, Value value2)
		{
			// Dividing by a zero quantity follows double arithmetic and gives infinity or NaN, not
			// an exception.
			return Convert(value1.Val, value1.Unit, DefaultUnit(value1.Dimension)) /
				Convert(value2.Val, value2.Unit, DefaultUnit(value2.Dimension));
		}
		#endregion // Overloaded Arithmetic Operators

		#region Implicit Value Type Conversion
		/// <summary>
		/// The number in Unit.
		/// </summary>
		public static implicit operator double(Value value)
		{
			// This gives the number in the internal unit, not the fundamental one, so 2 m converts
			// to 2, not 2000.
			return value.Val;
		}
		#endregion

		#region ICloneable Members
		/// <summary>
		/// This is virtual so that operator + and - hand back the derived type; each derived class
		/// overrides it with its own constructor.
		/// </summary>
		public virtual object Clone()
		{
			Value clone = new Value(this.Val, this.Unit);
			clone.m_eDimension = m_eDimension;

			for (int k = 0; k < m_aValue.Length; k++)
			{
				this.CopyValueFormat(k, clone.m_aValue[k]);
			}

			return clone;
		}
		#endregion // ICloneable Members
	}
}
