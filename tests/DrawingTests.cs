/*
 * Checks DrawingCanvas against a small owner class that draws a black square on the outline layer
 * whenever the canvas asks for a redraw, counting redraws and page draws. Zoom changes are
 * expected to raise one redraw and one layer combine each, a menu item switches its layer off, and
 * invalid zooms change nothing. Printing must have the owner draw once on the page and then return
 * the canvas to screen drawing. DrawingUtilities is checked for brushes and pens with textures on,
 * off and missing, and for dimension and text drawing, judged by counting dark pixels in white
 * bitmaps.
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
	/// The drawing canvas, printing and the drawing helpers.
	/// </summary>
	public class DrawingTests
	{
		/// <summary>
		/// The canvas's layers; the OUTLINE description matches the text of the owner's menu item,
		/// whose check state switches the layer off in the first test.
		/// </summary>
		private enum Layer
		{
			[Description("Outline")]
			OUTLINE,
			[Description("Masonry Units")]
			MASONRY_UNITS,
		}

		/// <summary>
		/// Plays the canvas's owner: on RedrawRequested it draws a black square on the outline layer.
		/// </summary>
		private class Owner
		{
			public DrawingCanvas m_Canvas = new DrawingCanvas();
			public ToolStripMenuItem m_mnuOutline = new ToolStripMenuItem("Outline") { Checked = true };
			public ToolStrip m_Menu = new ToolStrip();
			/// <summary>
			/// Redraws counts every RedrawRequested; page draws count only those made while
			/// printing onto the printing graphics.
			/// </summary>
			public int m_nRedraws = 0;
			public int m_nPageDraws = 0;

			public Owner()
			{
				m_Menu.Items.Add(m_mnuOutline);
				m_Canvas.Size = new Size(300, 200);
				m_Canvas.RedrawRequested += delegate
				{
					m_nRedraws++;
					// The layers are set up again, with the owner's menu items, on every redraw
					// before the outline layer's graphics is taken.
					m_Canvas.InitializeGraphicBufferLayers<Layer>(2, m_Menu.Items);
					Graphics g = m_Canvas.m_aGraphicsBufferLayers[(int)Layer.OUTLINE].Graphics;
					if (m_Canvas.m_bPrintingDrawing && g == m_Canvas.m_gPrintingGraphics)
						m_nPageDraws++;
					// Covers pixels 10 to 29 in both directions, so (20,20) falls inside and
					// (50,50) outside.
					g.FillRectangle(Brushes.Black, 10, 10, 20, 20);
				};
			}
		}

		private static bool IsBlack(Color color)
		{
			// Any pixel with every channel below 64 counts as black, not only exact black.
			return color.R < 64 && color.G < 64 && color.B < 64;
		}

		[Fact]
		public void CanvasCombinesEnabledLayersIntoItsBuffer()
		{
			Owner owner = new Owner();
			int nCombined = 0;
			owner.m_Canvas.BeforeLayersCombined += delegate { nCombined++; };

			owner.m_Canvas.ZoomPercent = 150;				// raises RedrawRequested and refreshes
			Assert.Equal(1, owner.m_nRedraws);
			// One redraw and one layer combine for the single zoom change.
			Assert.Equal(1, nCombined);
			Assert.True(IsBlack(owner.m_Canvas.m_BufferedImage.GetPixel(20, 20)));
			Assert.False(IsBlack(owner.m_Canvas.m_BufferedImage.GetPixel(50, 50)));

			Owner other = new Owner();						// a second canvas, without the outline, leaves the first alone
			other.m_mnuOutline.Checked = false;
			other.m_Canvas.ZoomPercent = 150;
			Assert.False(IsBlack(other.m_Canvas.m_BufferedImage.GetPixel(20, 20)));
			Assert.True(IsBlack(owner.m_Canvas.m_BufferedImage.GetPixel(20, 20)));

			owner.m_mnuOutline.Checked = false;				// the layer is switched off by its menu item
			// Zooming out takes 150 back to 100 and redraws without the outline layer.
			owner.m_Canvas.Zoom(-2);
			Assert.Equal(100, owner.m_Canvas.ZoomPercent);
			Assert.False(owner.m_Canvas.IsEnabled(Layer.OUTLINE));
			Assert.False(IsBlack(owner.m_Canvas.m_BufferedImage.GetPixel(20, 20)));

			Assert.False(owner.m_Canvas.Zoom(-4));			// below the smallest zoom
			Assert.False(owner.m_Canvas.IsValidZoom(2600));
			owner.m_Canvas.ZoomPercent = 2600;
			Assert.Equal(100, owner.m_Canvas.ZoomPercent);
			// Neither the refused Zoom(-4) nor the invalid 2600 redraws; only the changes to 150
			// and 100 did.
			Assert.Equal(2, owner.m_nRedraws);

			owner.m_Canvas.Clear();
			Assert.Equal("1mm(screen) = 10mm(world)", owner.m_Canvas.ScaleText);
		}

		[Fact]
		public void PrintCanvasHasTheOwnerDrawOnThePage()
		{
			Owner owner = new Owner();
			owner.m_Canvas.DrawingTitle = "Wall";
			// The layers exist before printing starts; the handler sets them up again for the page
			// redraw.
			owner.m_Canvas.InitializeGraphicBufferLayers<Layer>(2, owner.m_Menu.Items);

			owner.m_Canvas.PrintCanvas();

			Assert.Equal(1, owner.m_nPageDraws);
			// After printing the canvas leaves printing mode and drops the layer's printing
			// graphics.
			Assert.False(owner.m_Canvas.m_bPrintingDrawing);
			Assert.Null(owner.m_Canvas.m_aGraphicsBufferLayers[0].m_gPrintingGraphics);
			Assert.True(IsBlack(owner.m_Canvas.m_BufferedImage.GetPixel(20, 20)));		// drawn for the screen again
		}

		[Fact]
		public void MaterialsHavePensAndBrushesWithAndWithoutTextures()
		{
			string sSteel = Application.StartupPath + "/Textures/steel.bmp";
			// Moving the steel texture aside makes it missing; the finally block moves it back
			// even when an assert fails.
			System.IO.File.Move(sSteel, sSteel + ".away");
			try
			{
				Assert.IsType<SolidBrush>(DrawingUtilities.GetBrush(DrawingUtilities.Material.STEEL));		// a missing texture gives the flat colour
				Assert.NotNull(DrawingUtilities.GetPen(2, DrawingUtilities.Material.STEEL).Brush);
			}
			finally
			{
				System.IO.File.Move(sSteel + ".away", sSteel);
			}

			foreach (bool bTextures in new bool[] { true, false })
			{
				// bTexturesEnabled is static and shared by every caller of DrawingUtilities; the
				// loop leaves it false and it is set back to true below.
				DrawingUtilities.bTexturesEnabled = bTextures;
				foreach (DrawingUtilities.Material eMaterial in Enum.GetValues(typeof(DrawingUtilities.Material)))
				{
					Assert.NotNull(DrawingUtilities.GetBrush(eMaterial));
					Assert.NotNull(DrawingUtilities.GetPen(2, eMaterial).Brush);
				}
			}
			// Textures are off after the loop, so brick gets a flat brush.
			Assert.IsType<SolidBrush>(DrawingUtilities.GetBrush(DrawingUtilities.Material.BRICK));
			DrawingUtilities.bTexturesEnabled = true;
			Assert.IsType<TextureBrush>(DrawingUtilities.GetBrush(DrawingUtilities.Material.BRICK));
			Assert.IsType<TextureBrush>(DrawingUtilities.GetBrush(DrawingUtilities.BrushType.RED_CONCRETE));
			Assert.NotNull(DrawingUtilities.GetHatchedBrushLeft());
		}

		private static int DarkPixels(Bitmap bitmap, Rectangle area)
		{
			// Counts pixels whose red channel is below 128; Right and Bottom are exclusive, as the
			// loop bounds show.
			int nDark = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (bitmap.GetPixel(x, y).R < 128)
						nDark++;
			return nDark;
		}

		private static RectangleF Dimension(Bitmap bitmap, PointF pntfStart, PointF pntfEnd, DrawingUtilities.DimensionOffsetDirection eDirection)
		{
			// Clears the bitmap to white so each call is measured alone, then draws a dimension
			// labelled L between the points and returns its text rectangle.
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font font = new Font(FontFamily.GenericSansSerif, 10))
			{
				g.Clear(Color.White);
				return DrawingUtilities.DrawDimension(true, true, pntfStart, pntfEnd, 0, "L", eDirection, g, g, g, font, 100, 1);
			}
		}

		[Fact]
		public void DrawDimensionDrawsLinesAndReturnsTheTextSize()
		{
			using (Bitmap bitmap = new Bitmap(300, 300))
			{
				RectangleF rcText = Dimension(bitmap, new PointF(20, 100), new PointF(260, 100), DrawingUtilities.DimensionOffsetDirection.BELOW);
				Assert.True(rcText.Width > 0 && rcText.Y > 0);
				// The horizontal dimension at y 100 puts its lines in the band below, and nothing
				// reaches above y 95.
				Assert.True(DarkPixels(bitmap, new Rectangle(20, 101, 240, 40)) > 200);		// extension and dimension lines below
				Assert.Equal(0, DarkPixels(bitmap, new Rectangle(0, 0, 300, 95)));

				rcText = Dimension(bitmap, new PointF(100, 250), new PointF(100, 50), DrawingUtilities.DimensionOffsetDirection.RIGHT);
				Assert.True(rcText.Width > 0);
				// The vertical dimension from y 250 up to 50 is drawn to its right, in columns 101
				// to 140, with nothing left of x 95.
				Assert.True(DarkPixels(bitmap, new Rectangle(101, 50, 40, 200)) > 100);
				Assert.Equal(0, DarkPixels(bitmap, new Rectangle(0, 0, 95, 300)));

				PointF ptfOrigin = new PointF(20, 100);
				using (Graphics g = Graphics.FromImage(bitmap))
					DrawingUtilities.InvertAxes(g, ref ptfOrigin);		// the origin follows the swapped axes
				Assert.Equal(new PointF(100, 20), ptfOrigin);
			}
		}

		[Fact]
		public void ZeroLengthDimensionAndLocationOnlyTextDrawNoLines()
		{
			using (Bitmap bitmap = new Bitmap(300, 300))
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Font font = new Font(FontFamily.GenericSansSerif, 10))
			{
				g.Clear(Color.White);
				RectangleF rcName = DrawingUtilities.DrawDimension(true, true, new PointF(150, 100), new PointF(150, 100), 0, "Gap",
					DrawingUtilities.DimensionOffsetDirection.BELOW, g, g, g, font, 100, 1);
				// Equal points give a rectangle as wide as the name alone, to one decimal place,
				// and nothing is drawn from row 120 down.
				Assert.Equal(g.MeasureString("Gap", font).Width, rcName.Width, 1);		// just its name
				Assert.Equal(0, DarkPixels(bitmap, new Rectangle(0, 120, 300, 180)));

				g.Clear(Color.White);
				RectangleF rcText = DrawingUtilities.DrawText(new PointF(20, 200), new PointF(260, 200), 0, "Wall", 240,
					DrawingUtilities.DimensionOffsetDirection.ABOVE, g, font, 100, 1, true);
				// With the last argument true nothing at all is drawn, text included, yet the
				// returned rectangle still lies between the end points.
				Assert.True(rcText.Width > 0 && rcText.X > 20 && rcText.Right < 260);
				Assert.Equal(0, DarkPixels(bitmap, new Rectangle(0, 0, 300, 300)));
			}
		}
	}
}
