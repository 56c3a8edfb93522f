/*
 * A Windows Forms text box that parses its text as a number, checks it against a range, and stores
 * accepted numbers in a Value object. That Value's display text and unit text in turn fill the box
 * and an optional unit label. Each edit runs OnTextChanged, which records validity, colour and
 * error message through SetValid. Pressing Enter or leaving the box runs OnValidating, which can
 * keep focus or roll back to m_dPreviousValue. Setters that change the Value's unit, system, scale
 * or dimension call RefreshFromValue to redraw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utilities;
using System.ComponentModel;
namespace Masonry.UserInterface
{
	[ToolboxItem(true)]
	public class ValueTextBox: System.Windows.Forms.TextBox
	{
		private Label m_lblUnitLabel;
		private bool m_bHasUnitLabel;
		private Value m_Value;
		private string m_sUnitFormat;
		private bool m_bHasValidInput;
		private bool m_bKeepFocusOnError;
		private bool m_bHighlightInvalid;
		private bool m_bAcceptInvalidInput;
		private bool m_bRestorePreviousValue;
		private double m_dMinValue, m_dMaxValue;
		private double m_dPreviousValue;
		private string m_sErrorMessage;

		public ValueTextBox()
		{
			m_bHasValidInput = false;
			m_bKeepFocusOnError = false;
			m_bHighlightInvalid = true;
			m_bRestorePreviousValue = false;
			m_sUnitFormat = "{0}";
			m_Value = new Value(0);
			m_dPreviousValue = m_Value.InputVal;
			m_dMinValue = 0;
			m_dMaxValue = Double.PositiveInfinity;
			// Setting Text here runs OnTextChanged, so the starting validity comes from the
			// displayed text.
			RefreshFromValue();
		}

		private void SetValid(bool valid)
		{
			SetValid(valid, "");
		}

		/// <summary>
		/// A disabled box always gets the Control colour whatever its validity, but the flag and
		/// message are still stored so OnEnabledChanged can repaint later.
		/// </summary>
		private void SetValid(bool valid, string errorMsg)
		{
			m_bHasValidInput = valid;

			if (this.Enabled)
			{
				if (valid || !m_bHighlightInvalid)
				{
					BackColor = Color.FromKnownColor(KnownColor.Window);
				}
				else
					BackColor = Color.Yellow;
			}
			else
				BackColor = Color.FromKnownColor(KnownColor.Control);

			m_sErrorMessage = errorMsg;
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			// The background depends on Enabled, so the colour is reapplied from the stored flag.
			SetValid(m_bHasValidInput);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			double dTempValue = 0;
			bool bTempValid = true;
			string sErrorMsg = "";

			if (Text == "")
			{
				bTempValid = false;
				sErrorMsg = "must not be blank";
			}

			if (bTempValid)
			{
				try
				{
					dTempValue = Double.Parse(Text);
					// A value equal to m_dMinValue is rejected as well as one out of range. With
					// the default minimum of 0, typing "0" is invalid.
					if (!Arithmetic.InRange(dTempValue, m_dMinValue, m_dMaxValue) ||
						Arithmetic.Equals(dTempValue, m_dMinValue))
					{
						bTempValid = false;
						sErrorMsg = String.Format("Input must be between {0} and {1}", m_dMinValue, m_dMaxValue);
					}
				}
				catch
				{
					// Any exception from Double.Parse ends here, including an overflowing number.
					bTempValid = false;
					sErrorMsg = "Input must be a valid number";
				}
			}


			SetValid(bTempValid, sErrorMsg);
			// With AcceptInvalidInput, a rejected edit is still stored: blank or unparsable text
			// stores 0, while an out-of-range number is stored as parsed. TextChanged subscribers
			// are notified only when a value is stored.
			if (bTempValid || m_bAcceptInvalidInput)
			{
				m_Value.InputVal = dTempValue;
				base.OnTextChanged(e);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Enter validates without moving focus, so a Cancel result has no effect here. The
				// key is suppressed and is not passed to base KeyDown handlers.
				OnValidating(new System.ComponentModel.CancelEventArgs());
				e.SuppressKeyPress = true;
				this.SelectAll();
				if (m_bHasValidInput)
				{
					m_dPreviousValue = m_Value.InputVal;
					return;
				}
			}
			else
				base.OnKeyDown(e);
		}

		private void SetUnitLabelText(string unitString)
		{
			if (m_lblUnitLabel != null)
				m_lblUnitLabel.Text = String.Format(m_sUnitFormat, unitString);
		}

		protected void AttachLabel(Label unitLabel)
		{
			m_lblUnitLabel = unitLabel;
			if (m_lblUnitLabel != null)
				m_bHasUnitLabel = true;

		}

		/// <summary>
		/// Redrawing sets Text, which runs OnTextChanged and recomputes validity for the restored
		/// number.
		/// </summary>
		public void RestorePreviousValue()
		{
			m_Value.InputVal = m_dPreviousValue;
			this.RefreshFromValue();
			this.SelectAll();
		}

		public void DetachLabel()
		{
			m_lblUnitLabel = null;
			m_bHasUnitLabel = false;
		}

		/// <summary>
		/// A NaN value shows blank text, which OnTextChanged then flags as "must not be blank".
		/// Either branch makes the current value the new previous value.
		/// </summary>
		public void RefreshFromValue()
		{
			if (m_Value != null)
			{
				if (Double.IsNaN(m_Value.Val))
				{
					this.Text = "";
					this.SetUnitLabelText(m_Value.InputUnitText);
					m_dPreviousValue = m_Value.InputVal;
				}
				else
				{
					this.Text = m_Value.InputDisplay;
					this.SetUnitLabelText(m_Value.InputUnitText);
					m_dPreviousValue = m_Value.InputVal;
				}
			}
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			base.OnValidating(e);

			if (!m_bHasValidInput)
			{
				// Cancelling keeps focus in the box. If restoring is also enabled, the old value
				// is written back while focus stays.
				if (m_bKeepFocusOnError)
					e.Cancel = true;
				if (m_bRestorePreviousValue)
					this.RestorePreviousValue();
			}
		}

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			// Once validation has passed, the current value becomes the rollback point.
			m_dPreviousValue = m_Value.InputVal;
		}
		#region Properties
		public Label UnitLabel
		{
			get {return m_lblUnitLabel;}
			set
			{
				m_lblUnitLabel = value;
				m_bHasUnitLabel = (m_lblUnitLabel != null);
				RefreshFromValue();
			}
		}

		public Unit Unit
		{
			get {return (m_Value.InputUnit);}
			set
			{
				m_Value.InputUnit = value;
				RefreshFromValue();
			}

		}

		public UnitSystem UnitSystem
		{
			get {return (m_Value.InputSystem);}
			set
			{
				m_Value.InputSystem = value;
				RefreshFromValue();
			}
		}


		public string UnitFormat
		{
			get { return (m_sUnitFormat);}
			set
			{
				// In case someone supplies a bad format string,
				// this is a quick check
				try
				{
					// The format is tried with one argument, so a format that refers to {1} throws
					// and the label shows the fallback text.
					String.Format(value, "test");
					m_sUnitFormat = value;
				}
				catch
				{
					m_sUnitFormat = "<invalid format>";
				}
				RefreshFromValue();
			}
		}

		[Browsable(true)]
		[Description("The fundamental units to use for the underlying Value")]
		[DefaultValue(Dimension.DISTANCE)]
		public Dimension Dimension
		{
			get { return m_Value.Dimension; }
			set
			{
				m_Value.Dimension = value;
				RefreshFromValue();
			}
		}

		public bool HasValidInput
		{
			get { return m_bHasValidInput;}
		}

		public bool KeepFocusOnError
		{
			get { return m_bKeepFocusOnError;}
			set { m_bKeepFocusOnError = value;}
		}
		/// <summary>
		/// The assigned object is kept by reference, so later edits change the caller's Value.
		/// </summary>
		public  Value Value
		{
			get { return m_Value;}
			set
			{
				m_Value = value;
				RefreshFromValue();
			}
		}
		public Scale Scale
		{
			get {return m_Value.InputScale;}
			set
			{
				m_Value.InputScale = value;
				RefreshFromValue();
			}
		}

		/// <summary>
		/// Changing the limits does not recheck the current text; they apply from the next edit.
		/// </summary>
		public double MinValue
		{
			get {return m_dMinValue;}
			set {m_dMinValue = value;}

		}
		public double MaxValue
		{
			get {return m_dMaxValue;}
			set {m_dMaxValue = value;}
		}

		public string ErrorMsg
		{
			get {return m_sErrorMessage;}
		}

		public bool HighlightInvalid
		{
			get {return m_bHighlightInvalid;}
			set {m_bHighlightInvalid = value;}
		}

		public bool AcceptInvalidInput
		{
			get {return m_bAcceptInvalidInput;}
			set {m_bAcceptInvalidInput = value;}
		}

		public bool RestorePreviousInput
		{
			get {return m_bRestorePreviousValue;}
			set {m_bRestorePreviousValue = value;}
		}

		public Value PreviousValue
		{
			// A new Value is built from the stored number on each read.
			get {return new Value(m_dPreviousValue);}
		}
		#endregion
	}
}
