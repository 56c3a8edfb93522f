/*
 * Checks the tolerant comparisons in Arithmetic, and Load's magnitudes, flags, cloning and
 * comparers together with LoadList. It also covers the MVector type and the enum helpers that fill
 * WinForms combo boxes and grid columns with descriptions. Each fact builds its own objects, so no
 * state passes between them. The LineLoad helper supplies a live transverse line load rising from
 * 2 to 4 N/mm, which the tests then reshape.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Masonry.Tests
{
	/// <summary>
	/// Tolerant arithmetic, loads, vectors and enum lists.
	/// </summary>
	public class GeneralTests
	{
		[Fact]
		public void ArithmeticToleratesTinyDifferences()
		{
			Assert.True(Arithmetic.Equals(1.0, 1.000001));
			Assert.False(Arithmetic.Equals(1.0, 1.001));
			Assert.True(Arithmetic.Close(1.0, 1.05, 0.1));
			Assert.True(Arithmetic.Close(1.0, 1.000001, -1));	// a negative epsilon compares relatively
			Assert.True(Arithmetic.IsZero(1e-12));
			// The positive and negative tests use a tolerance that lies between 1e-6 and 1e-3: a
			// value inside it counts as neither sign, and NotNegative and NotPositive accept it.
			Assert.True(Arithmetic.IsPositive(1e-3) && !Arithmetic.IsPositive(1e-6));
			Assert.True(Arithmetic.IsNegative(-1e-3) && !Arithmetic.IsNegative(-1e-6));
			Assert.True(Arithmetic.NotNegative(-1e-6) && Arithmetic.NotPositive(1e-6));
			// Halves round away from zero in both directions: 2.5 gives 3 and -2.5 gives -3.
			Assert.Equal(3, Arithmetic.dtoi(2.5));
			Assert.Equal(-3, Arithmetic.dtoi(-2.5));
			Assert.True(Arithmetic.InRange(5, 5, 7) && !Arithmetic.InRange(8, 5, 7));
			// The range test on doubles is tolerant too, so a bound overshot by 1e-6 still counts
			// as inside.
			Assert.True(Arithmetic.InRange(7.000001, 5.0, 7.0));
			Assert.Equal(15, Arithmetic.Interpolate(0, 10, 10, 20, 5), 9);
			// With equal first two arguments the expected result is the third argument, 10, and
			// not a division by a zero span.
			Assert.Equal(10, Arithmetic.Interpolate(4, 4, 10, 20, 5), 9);
		}

		/// <summary>
		/// Only the name and the two ends vary; the magnitudes, the 0.5 sustained share and the
		/// trailing 4000 stay fixed for every test load.
		/// </summary>
		private static Load LineLoad(string sName, double dStart, double dEnd)
		{
			return new Load(sName, Load.Type.LIVE, Load.Orientation.TRANSVERSE, Load.Distribution.LINE,
				new Distance(dStart), new Distance(dEnd), new LineForce(2), new LineForce(4), 0.5, 4000);
		}

		[Fact]
		public void LoadCaseGivesItsLengthCentroidAndMagnitudes()
		{
			Load load = LineLoad("L1", 1000, 3000);

			Assert.Equal(2000, load.Length.Val, 9);
			// The trapezoid's centroid lies L*(w1+2*w2)/(3*(w1+w2)) from the start, which here is
			// 2000*(2+8)/(3*6), or 2000*10/18, past the 1000 start.
			Assert.Equal(1000 + 10.0 / 18 * 2000, load.Centroid.Val, 6);
			Assert.Null(load.UniformMagnitude);
			// Midway along the span, at 2000, the magnitude interpolates to 3; at 3500, past the
			// end, the load contributes 0.
			Assert.Equal(3, load.InterploateMagnitude(2000), 9);
			Assert.Equal(0, load.InterploateMagnitude(3500), 9);
			Assert.Equal(50, load.PercentSustained, 9);

			load.UpdateMagnitude();
			// The resultant is the mean intensity times the length: 3 N/mm * 2000 mm = 6000 N.
			Assert.Equal(6000, load.PointMagnitude.Val, 9);

			load.Storey = 2;
			// The clone is changed afterwards to show that its magnitudes are its own; the
			// original still reads 2.
			Load clone = (Load)load.Clone();
			Assert.Equal(2, clone.Storey);
			clone.StartMagnitude.Val = 7;
			clone.Name = "L2";
			Assert.Equal(2, load.StartMagnitude.Val, 9);
			Assert.Equal(2000, clone.Length.Val, 9);

			load.UniformMagnitude = new LineForce(5);
			Assert.Equal(5, load.UniformMagnitude.Val, 9);
		}

		[Fact]
		public void UpdateMagnitudeSpreadsPointLoadsAndMoments()
		{
			Load point = LineLoad("P", 0, 0);
			point.LoadDistribution = Load.Distribution.POINT;
			point.PointMagnitude = new Force(8, Unit.KILONEWTON);
			point.UpdateMagnitude();
			// A point load takes 4000, the last constructor argument, as its length instead of its
			// zero span.
			Assert.Equal(4000, point.Length.Val, 9);
			Assert.Equal(2, point.UniformMagnitude.Val, 9);		// 8 kN over 4000 mm in N/mm
			Assert.Equal(0, point.MomentMagnitude.Val, 9);

			Load moment = LineLoad("M", 0, 0);
			moment.LoadDistribution = Load.Distribution.MOMENT;
			moment.MomentMagnitude = new Moment(8, Unit.KILONEWTON_METER);
			moment.UpdateMagnitude();
			// The 8 kN·m moment is 8e6 N·mm, and 8e6 / 4000 gives 2000 N; spread over the same
			// 4000 mm, that is 0.5 N/mm.
			Assert.Equal(2000, moment.PointMagnitude.Val, 9);
			Assert.Equal(0.5, moment.UniformMagnitude.Val, 9);
		}

		[Fact]
		public void LoadFlagsUpliftAxialAndEccentric()
		{
			Load load = LineLoad("L", 1000, 3000);
			Assert.False(load.IsUplift || load.IsEccentric || load.IsAxial);

			load.IsUplift = true;
			Assert.True(load.IsUplift);
			// Marking uplift turns the load direction to z, and setting z again later turns uplift
			// back on.
			Assert.Equal(Coordinate.Z_DIR, load.LoadDirection);
			Assert.Equal(2000, load.Length.Val, 9);

			load.Eccentricity = new Distance(50);
			Assert.True(load.IsEccentric);

			Load axial = new Load("A", Load.Type.DEAD, Load.Orientation.AXIAL, Load.Distribution.LINE,
				new Distance(0), new Distance(500), new LineForce(1), new LineForce(1), 1, 500);
			Assert.True(axial.IsAxial);
			// An axial load runs along x until its direction is set explicitly.
			Assert.Equal(Coordinate.X_DIR, axial.LoadDirection);
			Assert.Equal(500, axial.Length.Val, 9);

			axial.LoadDirection = Coordinate.Y_DIR;
			Assert.Equal(Coordinate.Y_DIR, axial.LoadDirection);
			load.LoadDirection = Coordinate.Z_DIR;
			Assert.True(load.IsUplift);

			Load empty = new Load();		// the default load runs along z
			Assert.Equal(0, empty.StartLocation.Val, 9);
			Assert.Equal(Coordinate.Z_DIR, ((Load)empty.Clone()).LoadDirection);
		}

		[Fact]
		public void LoadListsSortByTheComparers()
		{
			Load a = LineLoad("A", 0, 1000);
			Load b = LineLoad("B", 500, 1000);
			Load b2 = LineLoad("B", 800, 1000);
			Load point = LineLoad("A", 0, 0);
			point.LoadDistribution = Load.Distribution.POINT;
			b.StartMagnitude = new LineForce(9);
			// The point load shares the name "A" with a, which lets the location comparer show
			// where point loads go.
			LoadList loads = new LoadList { point, b, a, b2 };

			loads.Sort(Load.Compare_Load_By_Name);
			Assert.Equal("A", loads[0].Name);
			Assert.Equal("B", loads[3].Name);

			loads.Sort(Load.Compare_Load_By_Location_Name);
			Assert.Same(a, loads[0]);
			Assert.Same(b2, loads[1]);		// same name: further along first
			Assert.Same(b, loads[2]);
			Assert.Same(point, loads[3]);	// point loads last

			loads.Sort(Load.Compare_Load_PointMagnitude);
			// Only b was given a start magnitude of 9, so it must come first when the comparer
			// sorts largest first.
			Assert.Same(b, loads[0]);		// largest first

			Assert.True(loads.HasLoadOfType(Load.Type.LIVE));
			Assert.False(loads.HasLoadOfType(Load.Type.WIND));
		}

		[Fact]
		public void VectorsHoldCoordinatesInTheirUnit()
		{
			MVector v = new MVector(3, 4, 0);
			Assert.Equal(5, v.Length(), 9);
			Assert.Equal(4, v[Coordinate.Y_DIR], 9);
			Assert.Equal(Unit.MILLIMETER, v.X.Unit);
			Assert.Equal(3, v.X.Val, 9);

			MVector sum = v + new MVector(1, 1, 1);
			MVector difference = v - new MVector(1, 1, 1);
			// ToString prints the raw coordinates in parentheses, separated by commas, with no
			// spaces and no unit.
			Assert.Equal("(4,5,1)", sum.ToString());
			Assert.Equal("(2,3,-1)", difference.ToString());

			MVector clone = (MVector)v.Clone();
			// The lower-case field is the raw number; changing it on the clone leaves the source
			// vector at 3.
			clone.x = 10;
			Assert.Equal(3, v.x, 9);

			// Assigning a coordinate in metres switches the whole vector's unit to metres, and Z
			// then reads back 2 rather than 2000.
			v.Z = new Distance(2, Scale.LARGE);
			Assert.Equal(Unit.METER, v.unit);
			Assert.Equal(2, v.Z.Val, 9);
			Assert.Equal(Unit.METER, v.Z.Unit);
		}

		[Fact]
		public void EnumListsFillComboBoxesWithDescriptions()
		{
			Assert.Equal("Lateral earth", EnumUtilities.GetDescription(Load.Type.LATERAL_EARTH));
			Assert.Equal("X_DIR", EnumUtilities.GetDescription(Coordinate.X_DIR));
			Assert.Equal("Undefined", EnumUtilities.GetDescription(null));

			// The form hosts the combo box and disposes of both at the end of the using block.
			using (Form form = new Form())
			{
				ComboBox combo = new ComboBox();
				form.Controls.Add(combo);
				BindingComboEnumList list = new BindingComboEnumList();
				EnumUtilities.LoadComboItems<Load.Distribution>(ref combo, ref list);

				Assert.Equal(3, list.Count);				// members described "" are left out
				// Before anything is selected, the combo box yields the enum value -1.
				Assert.Equal(-1, Convert.ToInt32(EnumUtilities.GetComboBoxEnum<Load.Distribution>(combo)));

				EnumUtilities.SetComboBoxEnum(combo, Load.Distribution.MOMENT);
				Assert.Equal(Load.Distribution.MOMENT, EnumUtilities.GetComboBoxEnum<Load.Distribution>(combo));
				Assert.Equal("Moment (applied)", combo.Text);

				list.ResetEnumText(Load.Distribution.LINE, "UDL");
				// POINT holds index 0 and LINE holds index 1; after POINT is removed, LINE moves
				// to the front.
				Assert.Equal("UDL", list[1].Text);
				list.RemoveEnum(Load.Distribution.POINT);
				Assert.Equal(2, list.Count);
				Assert.Equal(Load.Distribution.LINE, list[0].EnumValue);

				DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
				EnumUtilities.LoadDataGridComboItems<Load.Type>(column);
				DataTable table = (DataTable)column.DataSource;
				Assert.Equal(10, table.Rows.Count);
				// The grid column gets a DataTable with one row per listed Load.Type; its
				// "Display" column holds the descriptions.
				Assert.Equal("Contraction/Expansion", table.Rows[9]["Display"]);
			}
		}
	}
}
