/*
 * Drives ValueTextBox and CheckListBox through small subclasses that call their protected event
 * handlers directly, so Enter, leaving the box and item clicks can be simulated without a shown
 * form. The value box tests follow the text from the stored value through unit, scale, system and
 * dimension changes, the messages and colours for bad text, and what happens to text and focus on
 * leaving. The list tests cover disabled items, keeping the last checked item, and which state
 * image an item gets with and without Tristate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Masonry.UserInterface;
using Utilities;
using Xunit;

namespace Masonry.Tests
{
	/// <summary>
	/// The value entry box and the check list.
	/// </summary>
	public class ControlTests
	{
		/// <summary>
		/// Presses Enter and leaves the box as the form would.
		/// </summary>
		private class EntryBox : ValueTextBox
		{
			public void PressEnter() { OnKeyDown(new KeyEventArgs(Keys.Return)); }
			public bool LeaveBox()
			{
				// Returns false when the box cancels validation, which the focus test expects for
				// bad text while KeepFocusOnError is set.
				CancelEventArgs e = new CancelEventArgs();
				OnValidating(e);
				return !e.Cancel;
			}
		}

		[Fact]
		public void ValueTextBoxTurnsValidTextIntoTheValue()
		{
			Label label = new Label();
			EntryBox box = new EntryBox();
			box.Value = new Distance(2400);
			box.Unit = Unit.METER;
			box.UnitFormat = "[{0}]";
			box.UnitLabel = label;

			// 2400 mm shown in metres is 2.4; UnitFormat wraps the unit text in brackets on the
			// label.
			Assert.Equal("2.4", box.Text);
			Assert.Equal("[m]", label.Text);

			box.Text = "3.1";
			box.PressEnter();
			Assert.True(box.HasValidInput);
			// Val stays in mm, so 3.1 entered in metres comes back as 3100.
			Assert.Equal(3100, box.Value.Val, 9);
			Assert.Equal(SystemColors.Window.ToArgb(), box.BackColor.ToArgb());

			box.Scale = Scale.MEDIUM;
			// MEDIUM is the second metric distance scale, cm: 3100 mm is 310 cm, and the text
			// keeps one decimal.
			Assert.Equal("310.0", box.Text);
			Assert.Equal("[cm]", label.Text);
			box.UnitSystem = UnitSystem.IMPERIAL;
			// 3100 / 25.4 is about 122.05, which to one decimal gives 122.0.
			Assert.Equal("122.0", box.Text);		// 3100 mm in inches
			box.Dimension = Dimension.FORCE;
			Assert.Equal("[N]", label.Text);
			// A new value brings its own unit, so the label follows kN rather than the N set by
			// the dimension change.
			box.Value = new Force(2, Unit.KILONEWTON);
			Assert.Equal("2.0", box.Text);
			Assert.Equal("[kN]", label.Text);
		}

		[Fact]
		public void ValueTextBoxFlagsInvalidTextInYellow()
		{
			EntryBox box = new EntryBox();
			box.Value = new Distance(2400);
			box.MaxValue = 5000;

			box.Text = "";
			Assert.Equal("must not be blank", box.ErrorMsg);
			Assert.Equal(Color.Yellow.ToArgb(), box.BackColor.ToArgb());

			box.Text = "abc";
			Assert.Equal("Input must be a valid number", box.ErrorMsg);
			Assert.False(box.HasValidInput);

			box.Text = "6000";
			Assert.Equal("Input must be between 0 and 5000", box.ErrorMsg);
			box.Text = "0";
			// Zero is rejected as well as 6000, so the lower bound named in the message is not
			// itself accepted.
			Assert.Equal("Input must be between 0 and 5000", box.ErrorMsg);
			Assert.Equal(2400, box.Value.Val, 9);		// invalid text leaves the value alone

			// With highlighting off, even bad text leaves the normal window colour.
			box.HighlightInvalid = false;
			box.Text = "x";
			Assert.Equal(SystemColors.Window.ToArgb(), box.BackColor.ToArgb());
		}

		[Fact]
		public void ValueTextBoxRestoresOrKeepsFocusOnLeaving()
		{
			EntryBox box = new EntryBox();
			box.Value = new Distance(2400);
			box.Text = "1200";
			// Enter accepts 1200, making it the input that is restored later.
			box.PressEnter();

			box.Text = "abc";
			box.KeepFocusOnError = true;
			Assert.False(box.LeaveBox());
			Assert.Equal("abc", box.Text);

			box.KeepFocusOnError = false;
			box.RestorePreviousInput = true;
			Assert.True(box.LeaveBox());
			// Restoring brings back the last accepted value, shown with one decimal, and the input
			// counts as valid again.
			Assert.Equal("1200.0", box.Text);
			Assert.True(box.HasValidInput);
			Assert.Equal(1200, box.Value.Val, 9);
		}

		/// <summary>
		/// Asks the list, as the ListView does before an item changes, which state the item takes.
		/// </summary>
		private class MaterialList : CheckListBox
		{
			public MaterialList()
			{
				Columns.Add("Material");
				foreach (string sItem in new string[] { "Brick", "Block", "Grout" })
					Items.Add(sItem);
			}

			public CheckState ClickItem(int iItem)
			{
				CheckState eCurrent = Items[iItem].Checked ? CheckState.Checked : CheckState.Unchecked;
				// The proposed state is the opposite of the current one; OnItemCheck may overwrite
				// NewValue, and the returned state is what the ListView would apply.
				ItemCheckEventArgs e = new ItemCheckEventArgs(iItem, Items[iItem].Checked ? CheckState.Unchecked : CheckState.Checked, eCurrent);
				OnItemCheck(e);
				return e.NewValue;
			}

			public void ClickList() { OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
		}

		[Fact]
		public void CheckListBoxKeepsDisabledItemsAndTheLastCheckedItem()
		{
			MaterialList list = new MaterialList();
			list.Items[2].Checked = true;
			list.EnableItem(2, false);
			// Disabling a checked item unchecks it; an index past the three items counts as not
			// enabled.
			Assert.False(list.Items[2].Checked);
			Assert.False(list.IsEnabled(2));
			Assert.True(list.IsEnabled(0));
			Assert.False(list.IsEnabled(7));
			Assert.Equal(CheckState.Unchecked, list.ClickItem(2));

			list.Items[0].Checked = true;
			list.Items[1].Checked = true;
			Assert.Equal(2, list.CheckedItemCount);
			list.DisableUncheckLast = true;
			// With two items checked, unchecking one is still allowed.
			Assert.Equal(CheckState.Unchecked, list.ClickItem(1));
			list.Items[1].Checked = false;
			CheckState eNotified = CheckState.Indeterminate;
			list.ItemCheck += delegate(object sender, ItemCheckEventArgs e) { eNotified = e.NewValue; };
			// Item 0 is now the only checked item, so the click is turned back to Checked.
			Assert.Equal(CheckState.Checked, list.ClickItem(0));
			Assert.Equal(CheckState.Checked, eNotified);		// ItemCheck handlers see the state the list keeps
			Assert.Equal(1, list.CheckedItemCount);
			Assert.Equal(CheckState.Unchecked, list.ClickItem(2));		// a disabled item is not kept as the last one
		}

		[Fact]
		public void CheckListBoxShowsTheIndeterminateStateOnlyWhenTristate()
		{
			MaterialList list = new MaterialList();
			// The three state images are there even without Tristate.
			Assert.Equal(3, list.StateImageList.Images.Count);
			int nClicks = 0;
			list.MouseClick += delegate { nClicks++; };
			list.ClickList();
			Assert.Equal(1, nClicks);

			list.SetCheckState(0, CheckState.Indeterminate);
			// Without Tristate an indeterminate state gets image 0 rather than 2.
			Assert.Equal(0, list.Items[0].StateImageIndex);

			list.Tristate = true;
			Assert.Equal(3, list.StateImageList.Images.Count);
			list.SetCheckState(0, CheckState.Indeterminate);
			list.SetCheckState(1, CheckState.Checked);
			Assert.Equal(2, list.Items[0].StateImageIndex);
			Assert.Equal(1, list.Items[1].StateImageIndex);
		}
	}
}
