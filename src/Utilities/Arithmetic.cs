using System;

namespace Utilities
{
	/// <summary>
	/// Collection class for helper functions for use with floating point numbers.
	/// </summary>
	public static class Arithmetic
	{
		public const double TINY = 1e-05;	//A tiny number
		public const double ONEHALF = .5;	//1/2
		public const double ZERO = 0.0;		//The value with which we compare for 0

		/// <summary>
		/// Typical epsilon test for closeness
		/// </summary>
		/// <param name="d1"></param>
		/// <param name="d2"></param>
		/// <param name="dEpsilon"></param>
		/// <returns></returns>
		public static bool Close ( double d1, double d2, double dEpsilon )
		{
			// A negative epsilon switches to the relative test in Equals.
			if (dEpsilon < 0.0)
				return Arithmetic.Equals(d1, d2);
			
			return (Math.Abs(d1 - d2) <= dEpsilon);
		}
		
		/// <summary>
		/// Two floating point numbers are considered equal if they are relatively 
		/// close (controlled by TINY constant of this library) to each other.
		/// </summary>
		/// <param name="d1"></param>
		/// <param name="d2"></param>
		/// <returns></returns>
		public static bool Equals ( double d1, double d2 )
		{
			// Relative test: |d1 - d2| / (|d1| + |d2|) < 1e-5. 100000 and 100001 give about 5e-6
			// and count as equal; 1 and 1.0001 give 5e-5 and do not. Zero against any nonzero
			// value gives 1, so it is never equal.
			double dSum = Math.Abs(d1) + Math.Abs(d2);
			// double.Epsilon is the smallest positive double, so this catches two zeros and avoids
			// 0/0.
			if (dSum < double.Epsilon)        // the compared values are nearly identical
				return true;
			else
				return ((Math.Abs(d1 - d2) / dSum) < Arithmetic.TINY);
		}

		/// <summary>
		/// Returns true of the value is within a small value TINY of zero.
		/// </summary>
		/// <param name="d"></param>
		/// <returns>bool</returns>
		public static bool IsZero ( double d )
		{
			return (Arithmetic.Close(d, Arithmetic.ZERO, Arithmetic.TINY));
		}

		/// <summary>
		/// Returns true if the value is zero or a small positive number.
		/// </summary>
		/// <param name="d"></param>
		/// <returns>bool</returns>
		public static bool NotNegative ( double d )
		{
			// NotNegative and IsNegative are exact complements, as are NotPositive and IsPositive;
			// a value within TINY of zero counts as both NotNegative and NotPositive.
			return (d > -Arithmetic.TINY);
		}

		/// <summary>
		/// Returns true if the value is zero or a small negative number.
		/// </summary>
		/// <param name="d"></param>
		/// <returns>bool</returns>
		public static bool NotPositive ( double d )
		{
			return (d < Arithmetic.TINY);
		}

		/// <summary>
		/// Returns true if d is greater than a small value TINY.
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static bool IsPositive ( double d )
		{
			return (d >= Arithmetic.TINY);
		}

		/// <summary>
		/// Returns true if d is less than a small value TINY.
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
		public static bool IsNegative ( double d )
		{
			return (d <= -Arithmetic.TINY);
		}

		/////////////////////////////////////////////////////////////////////
		// Basic Numeric Functions that take TINY into account.
		//one function to convert a double to an int taking 
		//   into account that sometimes a value may be very close to, but slightly less than, an integer
		//returns int

		/// <summary>
		/// Converts a double to an int, rounding to the nearest integer.
		/// </summary>
		/// <param name="d"></param>
		/// <returns></returns>
        public static int dtoi(double d)
        {
            // Rounds half away from zero: 2.5 gives 3, -2.5 gives -3, 2.4 gives 2. Values within
            // 1e-5 of zero give 0. The int cast truncates toward zero.
            if (Arithmetic.IsZero(d))
                return 0;
            else if (Arithmetic.IsPositive(d))
                return (int)(d + Arithmetic.ONEHALF);
            else
                return (int)(d - Arithmetic.ONEHALF);
        }

		/// <summary>
		/// Determines if element c is between a and b, inclusive.
		/// </summary>
		/// <param name="c">the element to check if between a and b</param>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool InRange(int c, int a, int b)
		{
			// Same as a <= c <= b; always false when a > b.
			return c <= b && !(c < a);
		}
		/// <summary>
		/// Determines if element c is between a and b, inclusive, with a tolerance
		/// consideration.
		/// </summary>
		/// <param name="c">the element to check if between a and b</param>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <returns></returns>
		public static bool InRange(double c, double a, double b)
		{
			// Absolute slack of TINY at both ends: the range 0..10 accepts -0.000005 and
			// 10.000005.
			return c <= b + Arithmetic.TINY && c >= a - Arithmetic.TINY;
		}

		/// <summary>
		/// Interpolates between (x1, y1) and (x2, y2), finding the y value corresponding
		/// to xIntermediate.
		/// </summary>
		/// <param name="x1"></param>
		/// <param name="x2"></param>
		/// <param name="y1"></param>
		/// <param name="y2"></param>
		/// <param name="xIntermediate"></param>
		/// <returns></returns>
		public static double Interpolate(double x1, double x2, double y1, double y2, double xIntermediate)
		{
			// Near-equal x values would divide by almost zero, and near-equal y values make the
			// line flat, so y1 is returned. Equals is relative, so 1000 and 1000.001 count as
			// equal.
			if (Arithmetic.Equals(x1,x2) || Arithmetic.Equals(y1,y2))
				return (y1);
			else
			{
				double dSlope = (y2 - y1) / (x2 - x1);
				return (y1 + (xIntermediate - x1) * dSlope);
			}
		}
	}
}
