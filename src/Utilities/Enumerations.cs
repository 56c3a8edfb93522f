/*
 * Enumerations shared by the quantity types: coordinate axes, scales, rounding and truncation
 * styles, units grouped by dimension, dimensions, unit systems and unit modes. Each starts at 0
 * after a -1 member and ends with a counting member, such as NUMBER_OF, equal to the number of
 * real entries.
 */
namespace Utilities
{
	public enum Coordinate
	{
		NOT_CONSIDERED = -1,
		X_DIR = 0,
		Y_DIR,
		Z_DIR,
		/// <summary>
		/// Equals 3, the number of axes X, Y and Z.
		/// </summary>
		NUM_COORDINATES,
	}
	
	public enum Scale
	{
		NOT_CONSIDERED = -1,
		SMALL = 0,
		MEDIUM,
		LARGE,
		VERY_LARGE,
		/// <summary>
		/// Equals 4, counting SMALL through VERY_LARGE.
		/// </summary>
		NUMBER_OF
	} 

	public enum RoundingStyle
	{
		NOT_CONSIDERED = -1,
		ROUND_OFF = 0,
		ROUND_UP,
		ROUND_DOWN,
		DONT_ROUND,
		/// <summary>
		/// Equals 4; DONT_ROUND is the last real style.
		/// </summary>
		NUMBER_OF,
	}

	/// <summary>
	/// Units are numbered one after another from GRAM = 0 through the groups in order, so inserting
	/// a unit inside a group shifts the value of every later unit, including NUMBER_OF.
	/// </summary>
	public enum Unit  
	{
		NOT_CONSIDERED = -1,

		#region Mass		
		GRAM = 0,
		KILOGRAM,
		TONNE,
		OUNCE,
		POUND,
		KIP_MASS,
		#endregion // Mass

		#region Distance	
		MILLIMETER,
		CENTIMETER,
		METER,
		KILOMETER,
		SIXTEENTH,
		INCH,
		FOOT,
		MILE,	
		#endregion // Distance

		#region Time		
		SECOND,
		HOUR,
		DAY,
		YEAR,
		#endregion // Time

		#region Force		
		NEWTON,
		KILONEWTON,
		MEGANEWTON,
		POUND_FORCE,
		KIP,
		MILLION_POUNDS,
		#endregion // Force
		
		#region Area		
		SQUARE_MILLIMETER,
		SQUARE_CENTIMETER,
		SQUARE_METER, 
		SQUARE_KILOMETER,
		SQUARE_INCH, 
		SQUARE_FOOT, 
		SQUARE_MILE, 
		#endregion // Area

		#region Volume
		CUBIC_MILLIMETER,
		CUBIC_CENTIMETER, 
		LITRE,
		CUBIC_METER, 
		CUBIC_INCH, 
		CUBIC_FOOT, 
		CUBIC_YARD, 
		#endregion // Volume

		#region Line Force		
		NEWTONS_PER_METER,
		NEWTONS_PER_MILLIMETER,
		KILONEWTONS_PER_METER,
		KILONEWTONS_PER_MILLIMETER,
		POUNDS_PER_FOOT,
		POUNDS_PER_INCH,
		KIPS_PER_FOOT,
		KIPS_PER_INCH,
		#endregion // Line Force

		#region Pressure Stress		
		PASCAL, //N/m^2
		KILOPASCAL, //kN/m^2,
		MEGAPASCAL, //N/mm^2
		GIGAPASCAL, //kN/mm^2
		POUNDS_PER_SQUARE_FOOT,
		POUNDS_PER_SQUARE_INCH, 
		KIPS_PER_SQUARE_FOOT,
		#endregion // Pressure Stress

		#region Moment			
		NEWTON_MILLIMETER,
		NEWTON_METER,
		KILONEWTON_METER,
		POUND_INCH,
		POUND_FOOT,
		KIP_INCH,
		KIP_FOOT,
		#endregion // Moment

		#region Line Mass		
		KILOGRAMS_PER_METER,
		#endregion // Line Mass

		#region Area Mass		
		KILOGRAMS_PER_SQUARE_METER,
		#endregion // Area Mass

		#region Density		
		KILOGRAMS_PER_CUBIC_METER,
		GRAMS_PER_CUBIC_CENTIMETER,
		POUNDS_PER_CUBIC_FOOT,
		OUNCES_PER_CUBIC_INCH, // Density of Titanium -> 4.43 ounces per cubic inch.
		#endregion // Density

		#region Moment of Inertia
		MILLIMETER_4TH,                        //mm ^ 4
		METER_4TH,							   //m ^ 4
		#endregion // Moment of Inertia
		
		#region Stiffness	
		NEWTON_SQUARE_MILLIMETER,				//N*mm ^ 2
		KILONEWTON_SQUARE_MILLIMETER,           //kN*mm ^ 2
		NEWTON_SQUARE_METER,					//N*m ^ 2
		#endregion // Stiffness

		#region Velocity	
		CENTIMETERS_PER_SECOND,
		KILOMETERS_PER_HOUR, 
		METERS_PER_SECOND,
		INCHES_PER_SECOND,
		FEET_PER_SECOND,
		MILES_PER_HOUR,
		MILES_PER_SECOND,
		#endregion // Velocity

		#region Acceleration	
		METERS_PER_SECOND_SQUARED,
		#endregion // Acceleration

		NUMBER_OF
	}

	public enum Dimension
	{
		NOT_CONSIDERED		= -1,
		/// <summary>
		/// Shares -1 with NOT_CONSIDERED, so the two names are equal and no comparison can tell
		/// them apart.
		/// </summary>
		DIMENSION_ERROR		= -1,

		#region Fundamental Dimensions
		MASS				= 0,
		DISTANCE,
		TIME,
		FORCE, // We treat Force as a fundamental dimension
		/// <summary>
		/// Set to 3, the same value as FORCE; the derived dimensions continue from it, so AREA is 4
		/// and NUMBER_OF ends at 16.
		/// </summary>
		FUNDAMENTAL_DIMENSIONS = 3,
		#endregion // Fundamental Dimensions
		
		#region Derived Dimensions
		AREA,
		VOLUME,
		LINE_FORCE,
		PRESSURE_STRESS,
		MOMENT,
		LINE_MASS,
		AREA_MASS,
		DENSITY,
		MOMENT_OF_INERTIA,

		STIFFNESS,
		VELOCITY,
		ACCELERATION,
		#endregion // Derived Dimensions

		NUMBER_OF
	}

	public enum TruncationStyle
	{
		NOT_CONSIDERED = -1,
		NO_TRUNCATION = 0,
		ONE_ZERO_AFTER_DECIMAL,
		FULLY_TRUNCATED,
		NUMBER_OF
	}

	public enum UnitSystem 
	{	
		NOT_CONSIDERED = -1,
		METRIC = 0, //Mass in kg. Units for mass, force, stress and coordinates same as display.
		IMPERIAL,   //Inches. Units for mass, force, stress and coordinates same as display.
		NUMBER_OF
	}
	
	public enum UnitMode {	
		NOT_CONSIDERED = -1,
		INTERNAL = 0,	//For internal subroutine calculations if required.
		INPUT,          //Used mainly for User Input.
		OUTPUT,			//Used mainly for TS2KSTAAD Translator and as default for Database Output(Excel).
		/// <summary>
		/// Equals 3; Scalar sizes its per-mode format array with it.
		/// </summary>
		NUMBER_OF
	}
}
