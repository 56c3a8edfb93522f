using System;

namespace Utilities
{
	/// <summary>
	/// One way of holding and showing a Value: its number in a unit, with the unit system,
	/// scale, precision, truncation, rounding and unit text used to show it.
	/// </summary>
	[Serializable()]
	public class ValueFormat
	{
		#region Member Variables
		/// <summary>
		/// This number is in m_eUnit, and the Unit setter does not convert it, so change both
		/// together.
		/// </summary>
		protected double m_dVal;
		protected Unit m_eUnit;
		protected UnitMode m_eMode;
		protected UnitSystem m_eSystem;
		protected int m_nPrecision;
		protected Scale m_eScale;
		protected TruncationStyle m_eTruncation;
		protected RoundingStyle m_eRounding;
		protected bool m_bShowUnits;
		#endregion // Member Variables

		#region Constructors / Destructor
		/// <summary>
		/// Stores every argument as given, with no checks, so a negative precision or a unit from
		/// another system is kept as is.
		/// </summary>
		public ValueFormat(double dVal, Unit iUnit, UnitMode iMode, UnitSystem iUnitSystem, int nPrecision,
			Scale iScale, TruncationStyle iTruncStyle, RoundingStyle iRoundStyle, bool bShowUnits)
		{
			m_dVal = dVal;
			m_eUnit = iUnit;
			m_eMode = iMode;
			m_eSystem = iUnitSystem;
			m_nPrecision = nPrecision;
			m_eScale = iScale;
			m_eTruncation = iTruncStyle;
			m_eRounding = iRoundStyle;
			m_bShowUnits = bShowUnits;
		}
		#endregion // Constructors / Destructor

		#region Accessors and Mutators
		/// <summary>
		/// Gets and sets the number, expressed in Unit.
		/// </summary>
		public double Val
		{
			// No conversion happens here: the number is read and written in the current Unit.
			get { return m_dVal; }
			set { m_dVal = value; }
		}

		public Unit Unit
		{
			get { return m_eUnit; }
			set { m_eUnit = value; }
		}

		public UnitSystem System
		{
			get { return m_eSystem; }
			set { m_eSystem = value; }
		}

		/// <summary>
		/// Gets and sets the number of decimals shown.
		/// </summary>
		public int Precision
		{
			get { return m_nPrecision; }
			set { m_nPrecision = value; }
		}

		public Scale Scale
		{
			get { return m_eScale; }
			set { m_eScale = value; }
		}

		public TruncationStyle Truncation
		{
			get { return m_eTruncation; }
			set { m_eTruncation = value; }
		}

		public RoundingStyle Rounding
		{
			get { return m_eRounding; }
			set { m_eRounding = value; }
		}

		public bool ShowUnits
		{
			get { return m_bShowUnits; }
			set { m_bShowUnits = value; }
		}
		#endregion // Accessors and Mutators
	}
}
