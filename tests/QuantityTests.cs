/*
 * Checks the quantity classes built on Value. These include unit, system and scale conversion,
 * defaults per dimension, display formatting under each rounding and truncation style, and the
 * derived types that products and quotients give. Distances default to millimetres and forces to
 * newtons, so most expected numbers are in N and mm. Every check builds fresh quantities, and the
 * one that changes the thread culture restores it.
 */
using System.Globalization;
using System.Threading;
using Utilities;
using Xunit;

// The controls and the canvas share static bitmaps: run the tests one at a time.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace Masonry.Tests
{
	/// <summary>
	/// Quantities and units, and their arithmetic.
	/// </summary>
	public class QuantityTests
	{
		[Fact]
		public void DistanceConvertsBetweenUnitsSystemsAndScales()
		{
			Distance height = new Distance(2400);
			height.InputUnit = Unit.METER;
			height.OutputShowUnits = true;

			// The stored unit stays millimetres while input and output each keep their own unit,
			// so the same number shows as 2.4 m for input and 2400.0 mm for output.
			Assert.Equal(Unit.MILLIMETER, height.Unit);
			Assert.Equal(2.4, height.InputVal, 9);
			Assert.Equal("2.4", height.InputDisplay);
			Assert.Equal("m", height.InputUnitText);
			Assert.Equal("2400.0 mm", height.OutputDisplay);

			// Input is read in the input unit: 3 m is stored as 3000 mm.
			height.InputVal = 3;
			Assert.Equal(3000, height.Val, 9);

			// The scale picks a unit within the current system. Medium metric is centimetres;
			// switching to imperial keeps medium and gives inches, so 3000 mm reads as 3000/25.4.
			height.InputScale = Scale.MEDIUM;
			Assert.Equal(Unit.CENTIMETER, height.InputUnit);
			height.InputSystem = UnitSystem.IMPERIAL;
			Assert.Equal(Unit.INCH, height.InputUnit);
			Assert.Equal(3000 / 25.4, height.InputVal, 9);
			Assert.Equal(Scale.LARGE, Value.InferScale(Unit.FOOT));
		}

		[Fact]
		public void UnitGroupsFollowTheUnitEnumeration()
		{
			Assert.Equal(Unit.NEWTONS_PER_MILLIMETER, Value.DefaultUnit(Dimension.LINE_FORCE));
			Assert.Equal(Unit.MEGAPASCAL, Value.DefaultUnit(Dimension.PRESSURE_STRESS));
			Assert.Equal(Unit.NEWTON_MILLIMETER, Value.DefaultUnit(Dimension.MOMENT));
			Assert.Equal(Unit.NOT_CONSIDERED, Value.DefaultUnit(Dimension.NOT_CONSIDERED));
			// The large scale of a line force is kilonewtons per metre.
			Assert.Equal(Unit.KILONEWTONS_PER_METER, new LineForce(1, Scale.LARGE).Unit);

			// a scale past the group's end takes its last unit
			Assert.Equal(Unit.KILOMETER, new Value(1, Dimension.DISTANCE, Scale.NUMBER_OF).Unit);

			// a dimension with no imperial unit keeps its metric unit
			Value lineMass = new Value(5, Dimension.LINE_MASS);
			lineMass.InputSystem = UnitSystem.IMPERIAL;
			Assert.Equal(Unit.KILOGRAMS_PER_METER, lineMass.InputUnit);
			Assert.Equal(5, lineMass.InputVal, 9);

			// time units belong to both systems
			Value time = new Value(7200, Dimension.TIME);
			time.InputSystem = UnitSystem.IMPERIAL;
			time.InputScale = Scale.MEDIUM;
			Assert.Equal(Unit.HOUR, time.InputUnit);
			Assert.Equal(2, time.InputVal, 9);

			// setting the dimension puts every format on its fundamental unit, keeping the number
			Value value = new Value(2.5, Unit.KILONEWTON);
			value.Dimension = Dimension.MOMENT;
			Assert.Equal(Unit.NEWTON_MILLIMETER, value.InputUnit);
			Assert.Equal(2.5, value.InputVal, 9);

			Force kip = new Force(1, Unit.KIP);
			// A quantity built in kips takes the imperial system from that unit; switching to
			// metric converts to kilonewtons, where 1 kip is 4.4482216152605 kN.
			Assert.Equal(UnitSystem.IMPERIAL, kip.InputSystem);
			kip.InputSystem = UnitSystem.METRIC;
			Assert.Equal(Unit.KILONEWTON, kip.InputUnit);
			Assert.Equal(4.4482216152605, kip.InputVal, 9);
		}

		[Fact]
		public void DisplayRoundsAndTruncatesByItsStyles()
		{
			// ROUND_UP raises 2.449 to 2.5 rather than rounding to nearest, and ROUND_DOWN drops
			// 2.46 to 2.4.
			Assert.Equal("2.5", new Scalar(2.449, UnitSystem.METRIC, 1, TruncationStyle.NO_TRUNCATION, RoundingStyle.ROUND_UP).InputDisplay);
			Assert.Equal("2.4", new Scalar(2.46, UnitSystem.METRIC, 1, TruncationStyle.NO_TRUNCATION, RoundingStyle.ROUND_DOWN).InputDisplay);
			Assert.Equal("-2.5", new Scalar(-2.45, UnitSystem.METRIC, 1, TruncationStyle.NO_TRUNCATION, RoundingStyle.ROUND_OFF).InputDisplay);
			// DONT_ROUND ignores the digit count and prints every digit.
			Assert.Equal("2.456", new Scalar(2.456, UnitSystem.METRIC, 1, TruncationStyle.NO_TRUNCATION, RoundingStyle.DONT_ROUND).InputDisplay);
			Assert.Equal("2.30", new Scalar(2.3, UnitSystem.METRIC, 2, TruncationStyle.NO_TRUNCATION, RoundingStyle.ROUND_OFF).InputDisplay);
			// ONE_ZERO_AFTER_DECIMAL strips trailing zeros but keeps one after the point, so 3
			// prints as 3.0 unless zero digits are asked for.
			Assert.Equal("2.3", new Scalar(2.3, UnitSystem.METRIC, 2, TruncationStyle.ONE_ZERO_AFTER_DECIMAL, RoundingStyle.ROUND_OFF).InputDisplay);
			Assert.Equal("3.0", new Scalar(3, UnitSystem.METRIC, 2, TruncationStyle.ONE_ZERO_AFTER_DECIMAL, RoundingStyle.ROUND_OFF).InputDisplay);
			Assert.Equal("3", new Scalar(3, UnitSystem.METRIC, 0, TruncationStyle.ONE_ZERO_AFTER_DECIMAL, RoundingStyle.ROUND_OFF).InputDisplay);
			Assert.Equal("3", new Scalar(3, UnitSystem.METRIC, 2, TruncationStyle.FULLY_TRUNCATED, RoundingStyle.ROUND_OFF).InputDisplay);

			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// The display follows the current culture's decimal separator.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				Assert.Equal("2,5", new Scalar(2.5).InputDisplay);
			}
			finally
			{
				// The culture is restored in finally so that later tests on the same thread still
				// format with the original culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void ProductsAndQuotientsGiveTheDerivedQuantity()
		{
			Distance length = new Distance(2, Scale.LARGE);		// 2 m
			Distance width = new Distance(500);					// 500 mm
			Force force = new Force(6, Unit.KILONEWTON);
			LineForce udl = new LineForce(3);					// N/mm
			Pressure pressure = new Pressure(2);				// MPa
			Moment moment = new Moment(4, Unit.KILONEWTON_METER);

			// The product is in base units whatever the operands' units: 2 m * 500 mm gives 1e6
			// mm².
			Area area = length * width;
			Assert.Equal(1e6, area.Val, 6);
			Assert.Equal(Unit.SQUARE_MILLIMETER, area.Unit);
			Assert.Equal(2000, (area / width).Val, 6);
			// Force times length gives a moment in either operand order: 6000 N * 2000 mm = 1.2e7
			// N·mm.
			Assert.Equal(6e6 * 2, (force * length).Val, 6);
			Assert.Equal(6e6 * 2, (length * force).Val, 6);
			Assert.Equal(3, (force / length).Val, 9);
			// 6000 N over 1e6 mm² is 6e-3 N/mm², so the pressure comes out in MPa.
			Assert.Equal(6e-3, (force / area).Val, 12);
			Assert.Equal(6000, (udl * length).Val, 6);
			Assert.Equal(0.006, (udl / width).Val, 12);
			Assert.Equal(8000, (moment / width).Val, 6);
			// Moment over force gives a lever arm: 4e6 N·mm / 6000 N, about 667 mm.
			Assert.Equal(4e6 / 6000, (moment / force).Val, 6);
			Assert.Equal(2e6, (pressure * area).Val, 6);
			// Pressure times a width gives a line force: 2 MPa * 500 mm = 1000 N/mm.
			Assert.Equal(1000, (pressure * width).Val, 6);
		}

		[Fact]
		public void SumsKeepTheLeftOperandsClassAndUnit()
		{
			Distance left = new Distance(2, Scale.LARGE);
			// The 500 mm operand is converted into the left operand's metres, giving 2.5, and the
			// left operand itself is not changed.
			Distance sum = left + new Distance(500);
			Assert.Equal(Unit.METER, sum.Unit);
			Assert.Equal(2.5, sum.Val, 9);
			Assert.Equal(2, left.Val, 9);
			Assert.Equal(1.5, (left - new Distance(500)).Val, 9);

			// The cast to Value checks that the sum's runtime type is still Area.
			Assert.IsType<Area>((Value)(new Area(2) + new Area(3)));
			// 5 kN·m plus 1 N·mm stays in kN·m as 5.000001, so the test scales it by 1e6 to
			// compare.
			Assert.Equal(5e6 + 1, (new Moment(5, Unit.KILONEWTON_METER) + new Moment(1)).Val * 1e6, 3);
			Assert.Equal(0.5, (new Scalar(2) - new Scalar(1.5)).Val, 9);
		}

		[Fact]
		public void CloneCopiesNumberAndFormats()
		{
			Pressure original = new Pressure(2);
			original.InputUnit = Unit.KILOPASCAL;

			// The clone keeps the kilopascal input unit but has its own number: setting it to 3
			// MPa shows 3000 kPa while the original still shows 2000.
			Pressure clone = (Pressure)original.Clone();
			clone.Val = 3;

			Assert.Equal(Unit.KILOPASCAL, clone.InputUnit);
			Assert.Equal(3000, clone.InputVal, 9);
			Assert.Equal(2000, original.InputVal, 9);
		}
	}
}
