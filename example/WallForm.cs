/*
 * Shows a form where a wall height is typed in and draws a wall of that height onto the layered
 * buffers of a DrawingCanvas. The wall has a fixed width, a brick fill and a height dimension.
 * Editing the height, or toggling a layer item in the Layers menu, calls Redraw. Redraw runs the
 * same handler the canvas raises through RedrawRequested and then refreshes the canvas. That
 * handler re-initializes the layer buffers on every call, draws into three of them, and disposes
 * their Graphics objects only when the canvas is not printing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Masonry.UserInterface;
using Utilities;

namespace Example
{
	/// <summary>
	/// The layers of the wall drawing; the last one has no menu item and is always drawn.
	/// </summary>
	public enum WallLayer
	{
		/// <summary>
		/// The Layers menu items built in the constructor use the texts of the first two
		/// descriptions, in enum order.
		/// </summary>
		[Description("Wall")]
		WALL,
		[Description("Dimensions")]
		DIMENSIONS,
		[Description("Masonry Units")]
		MASONRY_UNITS,
	}

	/// <summary>
	/// A wall of the height typed in m, drawn on a DrawingCanvas with its dimension.
	/// </summary>
	public class WallForm : Form
	{
		private ValueTextBox m_txtHeight = new ValueTextBox();
		private CheckListBox m_lstMaterials = new CheckListBox();
		private DrawingCanvas m_Canvas = new DrawingCanvas();
		private ToolStripMenuItem m_mnuLayers = new ToolStripMenuItem("Layers");

		public WallForm()
		{
			Text = "Wall";
			ClientSize = new Size(640, 420);

			Label lblHeight = new Label { Text = "Wall height", Location = new Point(8, 34), AutoSize = true };
			Label lblUnit = new Label { Location = new Point(196, 34), AutoSize = true };
			m_txtHeight.SetBounds(90, 30, 100, 20);
			// With the handler's 0.1 pixel per mm scale, this 2400 gives a wall 240 pixels high at
			// 100 % zoom.
			m_txtHeight.Value = new Distance(2400);
			m_txtHeight.Unit = Unit.METER;
			m_txtHeight.UnitLabel = lblUnit;
			m_txtHeight.TextChanged += delegate { Redraw(); };

			m_lstMaterials.SetBounds(8, 60, 180, 90);
			m_lstMaterials.Columns.Add("Material", 150);
			m_lstMaterials.Items.Add("Brick").Checked = true;
			m_lstMaterials.Items.Add("Block");
			m_lstMaterials.Items.Add("Grout");
			// Tristate is turned on before the next call, which puts the third item, Grout, in the
			// indeterminate state.
			m_lstMaterials.Tristate = true;
			m_lstMaterials.SetCheckState(2, CheckState.Indeterminate);

			Button btnPrint = new Button { Text = "Print", Location = new Point(8, 160) };
			btnPrint.Click += delegate { m_Canvas.PrintCanvas(); };

			MenuStrip menu = new MenuStrip();
			// The loop creates one checked, click-toggled item per layer except MASONRY_UNITS.
			foreach (string sLayer in new string[] { "Wall", "Dimensions" })
			{
				ToolStripMenuItem item = new ToolStripMenuItem(sLayer) { Checked = true, CheckOnClick = true };
				item.CheckedChanged += delegate { Redraw(); };
				m_mnuLayers.DropDownItems.Add(item);
			}
			menu.Items.Add(m_mnuLayers);

			m_Canvas.SetBounds(240, 30, 390, 380);
			m_Canvas.DrawingTitle = "Wall";
			Controls.AddRange(new Control[] { m_Canvas, lblHeight, m_txtHeight, lblUnit, m_lstMaterials, btnPrint, menu });
			m_Canvas.RedrawRequested += OnRedrawRequested;
			// The first drawing waits until the form is shown, after the canvas virtual size is
			// reset to zero.
			Shown += delegate { m_Canvas.VirtualSize = new Size(0, 0); Redraw(); };
		}

		private void Redraw()
		{
			// The handler is called directly with the canvas as sender, so input changes and
			// canvas requests share one drawing path.
			OnRedrawRequested(m_Canvas, EventArgs.Empty);
			m_Canvas.RefreshDrawing();
		}

		/// <summary>
		/// Draws the wall on the layers: 1 mm of wall is 0.1 pixel at 100 % zoom.
		/// </summary>
		private void OnRedrawRequested(object sender, EventArgs e)
		{
			m_Canvas.InitializeGraphicBufferLayers<WallLayer>(3, m_mnuLayers.DropDownItems);

			// At 200 % zoom fScale is 0.2, so the 1900 mm width becomes 380 pixels.
			float fScale = 0.1f * m_Canvas.ZoomPercent / 100;
			float fHeight = (float)m_txtHeight.Value.Val;
			RectangleF rcWall = new RectangleF(40, 20, 1900 * fScale, fHeight * fScale);

			Graphics gUnits = m_Canvas.m_aGraphicsBufferLayers[(int)WallLayer.MASONRY_UNITS].Graphics;
			gUnits.FillRectangle(DrawingUtilities.GetBrush(DrawingUtilities.Material.BRICK), rcWall);
			Graphics gWall = m_Canvas.m_aGraphicsBufferLayers[(int)WallLayer.WALL].Graphics;
			gWall.DrawRectangle(DrawingUtilities.GetPen(DrawingUtilities.PenType.OUTLINE), rcWall.X, rcWall.Y, rcWall.Width, rcWall.Height);
			Graphics gDimensions = m_Canvas.m_aGraphicsBufferLayers[(int)WallLayer.DIMENSIONS].Graphics;
			DrawingUtilities.DrawDimension(true, true, new PointF(rcWall.Right, rcWall.Bottom), new PointF(rcWall.Right, rcWall.Top),
				0, "H", fHeight, DrawingUtilities.DimensionOffsetDirection.BELOW, gDimensions, gDimensions, gDimensions,
				Font, m_Canvas.ZoomPercent, fScale, false);

			// While printing, these Graphics objects are left undisposed.
			if (!m_Canvas.m_bPrintingDrawing)
			{
				gUnits.Dispose();
				gWall.Dispose();
				gDimensions.Dispose();
			}
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new WallForm());
		}
	}
}
