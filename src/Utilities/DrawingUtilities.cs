/*
 * Static GDI+ helpers for drawing masonry assemblages: brushes and pens per material, rectangular
 * frames, dimension annotations with extension lines, arrows and text, braces, and labels.
 * Material textures are loaded from the Textures folder under the application startup path on
 * first use and cached in static fields. GetBrush falls back to flat colours when a texture can't
 * be loaded or when bTexturesEnabled is false. DrawDimension, DrawBraces and DrawText share one
 * layout scheme: the text is measured on the given Graphics, arrow sizes and offsets are scaled
 * from the text height, and the end points are reordered so the drawing never depends on the order
 * the caller passed them in. DrawDimension and DrawText also take a flag that skips drawing, so
 * callers can get the returned measurements alone.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Utilities
{
	/// <summary>
	/// Holds only static members; the private constructor below stops anyone from creating an
	/// instance.
	/// </summary>
	public class DrawingUtilities
	{
		#region Enumerations
		/// <summary>
		/// LEFT and ABOVE become a multiplier of -1 and RIGHT and BELOW become +1 in the dimension
		/// methods. The multiplier moves the drawing along Y for horizontal dimensions and along X
		/// for vertical ones.
		/// </summary>
		public enum DimensionOffsetDirection
		{
			RIGHT,
			LEFT,
			ABOVE,
			BELOW
		}

		/// <summary>
		/// Used by GetBrush(BrushType): OUTLINE is solid black, HIGHLIGHT is yellow, and
		/// RED_CONCRETE is the red concrete texture, or plain red if that texture won't load.
		/// </summary>
		public enum BrushType
		{
			OUTLINE,
			HIGHLIGHT,
			RED_CONCRETE
		}

		/// <summary>
		/// GetPen(PenType) turns THICK_OUTLINE into a 6-unit pen and every other value into a
		/// 3-unit pen.
		/// </summary>
		public enum PenType
		{
			OUTLINE,
			THICK_OUTLINE,
		}

		public enum Orientation
		{
			NORTH_SOUTH,
			EAST_WEST
		}

		/// <summary>
		/// Degree constants passed straight to Graphics.RotateTransform.
		/// </summary>
		public struct DrawAngles
		{
			public const int ZERO = 0;
			public const int NINETY = 90;
			public const int ONE_EIGHTY = 180;
			public const int TWO_SEVENTY = 270;
			public const int THREE_SIXTY = 360;
		}

		/// <summary>
		/// GetBrush(Material) maps each value to a texture or colour; BOND_BLOCK has no case of its
		/// own and takes the default concrete brush.
		/// </summary>
		public enum Material
		{
			CEMENT_BLOCK,
			BOND_BLOCK,
			BRICK,
			GROUT,
			STEEL,
			MORTAR
		}

		public enum View
		{
			LONGITUDINAL,
			CROSS_SECTION
		}

		public const float HOOK_COMPRESSION_FACTOR = 5;
		/// <summary>
		/// Used in three ways: it is the starting value of the offset returned by the dimension
		/// methods, it is the fraction of the text height for the first segment offset, and the
		/// vertical branches add it to fOffset.
		/// </summary>
		const float DIMESION_OFFSET_FROM_ASSEMBLAGE = 0.5f;
		static float m_fOutlineThickness = 3;							// thickness of outline around blocks, in screen pixels
		/// <summary>
		/// Becomes the width of every dimension pen; DrawDimension multiplies it by 4 (2 becomes 8)
		/// when the distance is zero.
		/// </summary>
		static float m_fDimensionThickness = 2;                         // thickness of arrows and lines in dimensions
		/// <summary>
		/// Arrow length and width are fractions of the measured text height; with a text height of
		/// 20, each arrowhead is 6 long and 6 wide.
		/// </summary>
		const float ARROW_LENGTH = 0.3f;
		const float ARROW_WIDTH = 0.3f;

		/// <summary>
		/// Sets the frame thickness for the public HighlightArea overload, so a highlight bar is 10
		/// units wide.
		/// </summary>
		public static int MORTAR_THICKNESS = 10;
		/// <summary>
		/// Read on every GetBrush(Material) call, so changing it takes effect on the next brush
		/// request without any reload.
		/// </summary>
		public static bool bTexturesEnabled = true;

		/// <summary>
		/// Loads the brick texture the first time it is read. If the load fails, the backing field
		/// stays null, so every later read tries the file again and GetBrush uses the fallback
		/// colour in the meantime.
		/// </summary>
		static System.Drawing.TextureBrush m_Brick
		{
			get
			{
				if (m_BrickInMemory == null)
				{
					try
					{
						// The path is built from Application.StartupPath, so the texture is looked
						// up next to the executable, whatever the current working directory is.
						m_BrickInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/brick.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_BrickInMemory;
			}
		}

		static System.Drawing.TextureBrush m_Mortar
		{
			get
			{
				if (m_MortarInMemory == null)
				{
					try
					{
						m_MortarInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/mortar.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_MortarInMemory;
			}
		}
		static System.Drawing.TextureBrush m_Grout
		{
			get
			{
				if (m_GroutInMemory == null)
				{
					try
					{
						m_GroutInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/grout.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_GroutInMemory;
			}
		}
		static System.Drawing.TextureBrush m_RedConcrete
		{
			get
			{
				if (m_RedConcreteInMemory == null)
				{
					try
					{
						// Only GetBrush(BrushType.RED_CONCRETE) reads this texture; no Material
						// value maps to it.
						m_RedConcreteInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/redConcrete.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_RedConcreteInMemory;
			}
		}
		static System.Drawing.TextureBrush m_Steel
		{
			get
			{
				if (m_SteelInMemory == null)
				{
					try
					{
						m_SteelInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/steel.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_SteelInMemory;
			}
		}
		/// <summary>
		/// Serves CEMENT_BLOCK and also every Material value that has no case of its own.
		/// </summary>
		static System.Drawing.TextureBrush m_Concrete
		{
			get
			{
				if (m_ConcreteInMemory == null)
				{
					try
					{
						m_ConcreteInMemory = new TextureBrush(Image.FromFile(Application.StartupPath + @"/Textures/concrete.bmp"));
					}
					catch (System.Exception) { }	// ignore missing texture
				}
				return m_ConcreteInMemory;
			}
		}

		/// <summary>
		/// Backing caches for the texture properties above. Null means not loaded yet, or the last
		/// load failed. Once set, a brush is shared by every caller for the life of the process.
		/// </summary>
		private static TextureBrush m_BrickInMemory = null;
		private static TextureBrush m_MortarInMemory = null;
		private static TextureBrush m_GroutInMemory = null;
		private static TextureBrush m_RedConcreteInMemory = null;
		private static TextureBrush m_SteelInMemory = null;
		private static TextureBrush m_ConcreteInMemory = null;
		#endregion

		#region Constructor
		private DrawingUtilities()
		{
        
		}
		#endregion

		#region Static methods
		/// <summary>
		/// Starts the pen with a black brush and then swaps in the material brush, so the stroke is
		/// textured when the texture is available and flat-coloured otherwise. The caller owns the
		/// returned pen and should dispose it.
		/// </summary>
		public static Pen GetPen(float fThickness, Material iMaterial)
		{
			Pen pen = new Pen(Brushes.Black, fThickness);
			pen.Brush = GetBrush(iMaterial);
			return pen;
		}

		public static Pen GetPen(PenType iType)
		{
			// The thickness is fixed here; m_fOutlineThickness is not consulted.
			int iPenThickness = 3;
			switch (iType)
			{
				case PenType.THICK_OUTLINE:
					iPenThickness = 2 * 3;
					break;
				default:
					iPenThickness = 3;
					break;
			}

			return new Pen(Brushes.Black, iPenThickness);
		}

		// flips both coordinate pairs, so 27th is on top, 26th is on 
		// bottom, north is on top, etc.
		public static void InvertAxes(Graphics graphics, ref PointF ptfOrigin)
		{
			// Applies the axis swap to the Graphics first, then swaps the origin's X and Y to
			// match. After this, a point that was at (a, b) before the call is addressed as (b,
			// a).
			InvertAxes(graphics);
			float fTemp = ptfOrigin.X;
			ptfOrigin.X = ptfOrigin.Y;
			ptfOrigin.Y = fTemp;
		}

		// flips both coordinate pairs, so 27th is on top, 26th is on 
		// bottom, north is on top, etc.
		public static void InvertAxes(Graphics graphics)
		{
			// GDI+ prepends these transforms. A point (x, y) is first scaled to (-x, y) and then
			// rotated -90° to (y, x), so the net effect swaps X and Y. For example, (3, 7) lands
			// where (7, 3) did before, and calling this twice restores the original mapping.
			graphics.RotateTransform(-DrawAngles.NINETY);
			graphics.ScaleTransform(-1, 1);
		}

		/// <summary>
		/// Returns either shared system brushes or the cached textures, so callers must not dispose
		/// the result. Each fallback colour matches the colour the non-texture branch uses for the
		/// same material, so a missing texture looks the same as having textures turned off.
		/// </summary>
		public static Brush GetBrush(Material iMaterial)
		{
			if (bTexturesEnabled)
			{
				switch (iMaterial)
				{
					// a texture that failed to load falls back to the flat colour
					case Material.GROUT:
						return m_Grout ?? Brushes.Gray;
					case Material.MORTAR:
						return m_Mortar ?? Brushes.DarkGray;
					case Material.CEMENT_BLOCK:
						return m_Concrete ?? Brushes.LightGray;
					case Material.STEEL:
						return m_Steel ?? Brushes.Orange;
					case Material.BRICK:
						return m_Brick ?? Brushes.DarkRed;
					default:
						return m_Concrete ?? Brushes.LightGray;
				}
			}
			else
			{
				switch (iMaterial)
				{
					case Material.GROUT:
						return Brushes.Gray;
					case Material.MORTAR:
						return Brushes.DarkGray;
					case Material.CEMENT_BLOCK:
						return Brushes.LightGray;
					case Material.STEEL:
						return Brushes.Orange;
					case Material.BRICK:
						return Brushes.DarkRed;
					default:
						return Brushes.LightGray;
				}
			}
        }

		/// <summary>
		/// Returns a shared brush that the caller must not dispose. The default case only matters
		/// for values outside the enum.
		/// </summary>
		public static Brush GetBrush(BrushType iType)
		{
			switch (iType)
			{
				case BrushType.HIGHLIGHT:
					return Brushes.Yellow;
				case BrushType.OUTLINE:
					return Brushes.Black;
				case BrushType.RED_CONCRETE:
					return m_RedConcrete ?? Brushes.Red;
				default:
					return Brushes.Red;
			}
		}

		/// <summary>
		/// Creates a new black-on-white hatch brush on each call, with the background taken from
		/// GetClearColor; the caller owns it and should dispose it. GetHatchedBrushRight differs
		/// only in the diagonal direction.
		/// </summary>
		public static HatchBrush GetHatchedBrushLeft()
		{
			Color clrClear = GetClearColor();
			return new HatchBrush(HatchStyle.BackwardDiagonal, Color.Black, clrClear);
		}

		public static HatchBrush GetHatchedBrushRight()
		{
			Color clrClear = GetClearColor();
			return new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, clrClear);
		}

		/// <summary>
		/// Shrinks the rectangle by the outline thickness on every side and then frames the smaller
		/// rectangle from outside, so the frame ends up inside the original bounds. Example:
		/// (0,0,100,50) shrinks to (3,3,94,44), and the 3-unit frame then fills the border of
		/// 0..100 by 0..50.
		/// </summary>
		public static void DrawRectangleInline(ref Graphics graphics, RectangleF inlineRectangle)
		{
			RectangleF highlightArea = new RectangleF(inlineRectangle.Location, inlineRectangle.Size);

			highlightArea.X += m_fOutlineThickness;
         highlightArea.Y += m_fOutlineThickness;
			highlightArea.Height -= m_fOutlineThickness * 2;
			highlightArea.Width -= m_fOutlineThickness * 2;

			HighlightArea(ref graphics, highlightArea, m_fOutlineThickness, BrushType.OUTLINE);
		}

		/// <summary>
		/// Draws a yellow frame MORTAR_THICKNESS wide around the outside of the area, leaving the
		/// area itself uncovered.
		/// </summary>
		public static void HighlightArea(ref Graphics graphics, RectangleF highlightArea)
		{
			HighlightArea(ref graphics, highlightArea, MORTAR_THICKNESS, BrushType.HIGHLIGHT);
		}

		/// <summary>
		/// Draws four filled bars entirely outside highlightArea (x, y, w, h) with thickness t. The
		/// bar named LeftSide runs along the bottom edge, RightSide along the top, TopSide along
		/// the left, and BottomSide along the right. The two upright bars are h+2t tall, so they
		/// also cover the corners, and the whole frame spans x-t to x+w+t and y-t to y+h+t.
		/// </summary>
		private static void HighlightArea(ref Graphics graphics, RectangleF highlightArea, float fThickness, BrushType iBrushType)
		{
			// build rectangles for outline
			int iOutlineM = 2;						// multiplier on outline
			float fOutline = fThickness * iOutlineM;
			float fVerticalOutlineThickness = highlightArea.Height + fOutline;
			SizeF verticalOutlineSize = new SizeF(fThickness, fVerticalOutlineThickness);
			SizeF horizontalOutlineSize = new SizeF(highlightArea.Width, fThickness);
			RectangleF outerOutlineLeftSide = new RectangleF(highlightArea.Location, horizontalOutlineSize);
			RectangleF outerOutlineRightSide = new RectangleF(highlightArea.Location, horizontalOutlineSize);
			RectangleF outerOutlineTopSide = new RectangleF(highlightArea.Location, verticalOutlineSize);
			RectangleF outerOutlineBottomSide = new RectangleF(highlightArea.Location, verticalOutlineSize);

			outerOutlineLeftSide.Y += highlightArea.Height;
			outerOutlineRightSide.Y -= fThickness;
			outerOutlineTopSide.X -= fThickness;
			outerOutlineTopSide.Y -= fThickness;
			outerOutlineBottomSide.X += highlightArea.Width;
			outerOutlineBottomSide.Y -= fThickness;
			// do the actual drawing
			Brush brsOutline = GetBrush(iBrushType);
			graphics.FillRectangle(brsOutline, outerOutlineLeftSide);
			graphics.FillRectangle(brsOutline, outerOutlineRightSide);
			graphics.FillRectangle(brsOutline, outerOutlineTopSide);
			graphics.FillRectangle(brsOutline, outerOutlineBottomSide);
		}

		/// <summary>
		/// Works out the distance from the points before delegating, with drawing enabled. The
		/// points must share exactly one coordinate: (10,5) and (40,5) give 30. Points that are
		/// diagonal give 0, which sends the main overload into its zero-distance style.
		/// </summary>
		public static RectangleF DrawDimension(bool bDrawSymbols,
			bool bDrawUnit,
			PointF pntfStart,
			PointF pntfEnd,
			float fOffset,
			string strName,
			DimensionOffsetDirection OffsetDirection,
         Graphics graphicsDimensions,
			Graphics graphicsDimensionUnits,
			Graphics graphicsDimensionSymbols,
			Font fntDimension,
			int iZoomPercent,
			float fScale)
		{
			float fDistance = 0;
			if (pntfStart.Y == pntfEnd.Y)
			{
				fDistance = Math.Abs(pntfStart.X - pntfEnd.X);
			}
			else if (pntfStart.X == pntfEnd.X)
			{
				fDistance = Math.Abs(pntfStart.Y - pntfEnd.Y);
			}

			return DrawingUtilities.DrawDimension(
				bDrawSymbols,
				bDrawUnit,
				pntfStart,
				pntfEnd,
				fOffset,
				strName,
				fDistance,
				OffsetDirection,
				graphicsDimensions,
				graphicsDimensionUnits,
				graphicsDimensionSymbols,
				fntDimension,
				iZoomPercent,
				fScale,
				false);
		}

		/// <summary>
		/// Draws a dimension between two points that share a coordinate, unless bGetDimensionOnly
		/// is set, in which case it only measures. The method returns packed numbers rather than a
		/// true rectangle: X is the accumulated offset (0.5, plus fOffset, plus 1 for horizontal
		/// dimensions, plus 1.2 when the text is pushed outside), Y is the text height, Width is
		/// the text width, and Height is 0.
		/// </summary>
		public static RectangleF DrawDimension(bool bDrawSymbols,
			bool bDrawUnit,
			PointF pntfStart,
			PointF pntfEnd,
			float fOffset,
			string strName,
			float fDistance,
			DimensionOffsetDirection OffsetDirection,
         Graphics graphicsDimensions,
			Graphics graphicsDimensionUnits,
			Graphics graphicsDimensionSymbols,
			Font fntDimension,
			int iZoomPercent,
			float fScale,
			bool bGetDimensionOnly)
		{
			// A zero distance, as judged by Arithmetic.IsZero, switches to the flagged style:
			// green, with a pen four times thicker. In the horizontal branch it also skips the
			// extension lines, arrows and erase box, and writes only the name.
			bool bFillRed = false;
			if (Arithmetic.IsZero(fDistance))
			{
				bFillRed = true;
			}
			Color clrColor = System.Drawing.Color.Black;
			float fPenThickness = m_fDimensionThickness;
			Brush brushBrush = Brushes.Black;
			Brush brushEraseBrush = Brushes.White;
			if (bFillRed)
			{
				clrColor = Color.Green;
				fPenThickness *= 4;
				brushBrush = Brushes.Green;
			}
			Pen penPen = new Pen(clrColor, fPenThickness);
			float fMaxDimensionOffset = 0;
			PointF[] polygon = new PointF[4];		// to draw dimension arrows
			int iOffsetMultiplier = 0;
			// There is no default case, so a direction outside the enum leaves the multiplier at 0
			// and places everything on the points' own line.
			switch (OffsetDirection)
			{
				case DimensionOffsetDirection.LEFT:
					iOffsetMultiplier = -1;
					break;
				case DimensionOffsetDirection.ABOVE:
					iOffsetMultiplier = -1;
					break;
				case DimensionOffsetDirection.RIGHT:
					iOffsetMultiplier = 1;
					break;
				case DimensionOffsetDirection.BELOW:
					iOffsetMultiplier = 1;
					break;
			}

			// Builds the label. Symbols on and a non-zero distance give "name = " followed by the
			// value. Symbols on and a zero distance give the name alone. Symbols off with units on
			// gives the value alone. Symbols and units both off gives the name followed by the
			// value without units.
			string strDimension;
			if (bDrawSymbols)
			{
				if (!bFillRed)
				{
					strDimension = strName + " = ";
				}
				else
				{
					strDimension = strName;
				}
			}

			else
			{
				strDimension = "";
			}
			if (!bDrawSymbols && !bDrawUnit)
			{
				strDimension = strName;
			}
			string strOutput;
			Distance dimensionDistance = (Distance)fDistance;
			dimensionDistance.OutputPrecision = 0;
			if (bDrawUnit)
			{
				dimensionDistance.OutputShowUnits = true;
			}
			else
			{
				dimensionDistance.OutputShowUnits = false;
			}
			if (!bFillRed)
			{
				strOutput = strDimension + dimensionDistance.OutputDisplay;
			}
			else
			{
				strOutput = strDimension;
			}
			// Makes a point-sized copy of the caller's font. Only this copy is disposed at the
			// end, so the caller's Font object is left untouched.
			fntDimension = new Font(fntDimension.FontFamily, fntDimension.Size, GraphicsUnit.Point);
			// All later sizes come from the text measured on graphicsDimensions. With a text
			// height of 20, the outer offset starts at 10, the inner offset is 20, and each arrow
			// is 6 by 6.
			SizeF strSize = graphicsDimensions.MeasureString(strOutput, fntDimension);
			float fDimensionHeight = strSize.Height;
			float fDimensionWidth = strSize.Width;
			fMaxDimensionOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;

			// offsets of segments
			float fOuterSegmentOffset = fDimensionHeight * 0.5f;
			float fInnerSegmentOffset = fDimensionHeight;
			float fArrowLength = fDimensionHeight * ARROW_LENGTH;
			float fArrowHeight = fDimensionHeight * ARROW_WIDTH;

			// find when the text doesn't fit in the middle
			float fDistanceLeft = fDistance - fArrowHeight * 2 - fDimensionHeight * 2;
			float fMiddleTextOffset = 0;
			if (Arithmetic.IsPositive(fDimensionWidth - fDistanceLeft))
			{
				switch (OffsetDirection)
				{
					case DimensionOffsetDirection.ABOVE:
					case DimensionOffsetDirection.LEFT:
						fMiddleTextOffset = -fDimensionHeight * 1.2f;
						break;
					case DimensionOffsetDirection.BELOW:
					case DimensionOffsetDirection.RIGHT:
						fMiddleTextOffset = fDimensionHeight * 1.2f;
						break;
				}
				fMaxDimensionOffset += 1.2f;
			}

			// start drawing dimension
			if (Arithmetic.Equals(pntfStart.Y, pntfEnd.Y))
			{
				// Swaps the points so the start is on the left; the arrowhead shapes below depend
				// on that order.
				if (Arithmetic.IsPositive(pntfStart.X - pntfEnd.X))
				{
					PointF pntfSwap = pntfStart;
					pntfStart = pntfEnd;
					pntfEnd = pntfSwap;
				}
				// An fOffset outside 0..20 is reset to 0. The offset is counted in text heights.
				// Example: fOffset 2, height 20, ABOVE, and start.Y 100 give an outer offset of
				// 50. The extension lines then run from Y 50 to Y 30, and the dimension line sits
				// at Y 40.
				if (Arithmetic.IsNegative(20 - fOffset) || Arithmetic.IsNegative(fOffset))
				{
					fOffset = 0;
				}
				fOuterSegmentOffset += fOffset * fDimensionHeight;
				fMaxDimensionOffset += fOffset;
				float fFirstOffset = pntfStart.Y + iOffsetMultiplier * fOuterSegmentOffset;
				float fSecondOffset = fFirstOffset + iOffsetMultiplier * fInnerSegmentOffset;
				// scooch the offsets up or down to offset the text so it doesn't intersect the line
				fMaxDimensionOffset++;
				if (!bFillRed && !bGetDimensionOnly)
				{
					graphicsDimensions.DrawLine(penPen, pntfStart.X, fFirstOffset, pntfStart.X, fSecondOffset);
					graphicsDimensions.DrawLine(penPen, pntfEnd.X, fFirstOffset, pntfEnd.X, fSecondOffset);
				}
				float fTopLineOffset = (fFirstOffset + fSecondOffset) / 2;
				if (!bFillRed && !bGetDimensionOnly)
				{
					graphicsDimensions.DrawLine(penPen, pntfStart.X, fTopLineOffset, pntfEnd.X, fTopLineOffset);
				}
				// Each arrowhead is a closed triangle. The tip is on the end point, the base is
				// one arrow width inward, and the base spreads one arrow length across the line.
				// Repeating the first point closes the outline for DrawLines before FillPolygon
				// fills it.
				polygon[0] = new PointF(pntfStart.X, fTopLineOffset);
				polygon[1] = new PointF(polygon[0].X + fArrowHeight, polygon[0].Y - fArrowLength / 2);
				polygon[2] = new PointF(polygon[1].X, polygon[1].Y + fArrowLength);
				polygon[3] = polygon[0];
				if (!bFillRed && !bGetDimensionOnly)
				{
					graphicsDimensions.DrawLines(penPen, polygon);
					graphicsDimensions.FillPolygon(brushBrush, polygon);
				}
				polygon[0] = new PointF(pntfEnd.X, fTopLineOffset);
				polygon[1] = new PointF(polygon[0].X - fArrowHeight, polygon[0].Y - fArrowLength / 2);
				polygon[2] = new PointF(polygon[1].X, polygon[1].Y + fArrowLength);
				polygon[3] = polygon[0];
				if (!bFillRed && !bGetDimensionOnly)
				{
					graphicsDimensions.DrawLines(penPen, polygon);
					graphicsDimensions.FillPolygon(brushBrush, polygon);
				}
				// Centres the text on the dimension line at the midpoint and then shifts it by the
				// overflow offset. The white box is a tenth of the text height taller on each
				// side, so it blanks out the line behind the text.
				float fTextY = fTopLineOffset - fDimensionHeight / 2;
				float fTextX = (pntfStart.X + pntfEnd.X) / 2 - fDimensionWidth / 2;
				float fWhiteOutlineMultiplier = fDimensionHeight / 10;
				fTextY += fMiddleTextOffset;
				if (!bGetDimensionOnly)
				{
					if (!bFillRed)
					{
						graphicsDimensions.FillRectangle(brushEraseBrush, // largest white area behind text
							fTextX,
							fTextY - fWhiteOutlineMultiplier,
							fDimensionWidth,
							fDimensionHeight + fWhiteOutlineMultiplier * 2);
					}
					if (bFillRed)
					{
						// In the zero-distance case the text is re-centred on the start point's
						// own Y, dropping both the segment offsets and the overflow shift.
						fTextY = pntfStart.Y - fDimensionHeight / 2;
					}
					graphicsDimensions.DrawString(strOutput, fntDimension, brushBrush, fTextX, fTextY);
				}
			}

			else if (Arithmetic.Equals(pntfStart.X, pntfEnd.X))
			{
				// Swaps the points so the start has the larger Y; the arrowhead shapes below
				// depend on that order.
				if (pntfStart.Y < pntfEnd.Y)
				{
					PointF pntfSwap = pntfStart;
					pntfStart = pntfEnd;
					pntfEnd = pntfSwap;
				}
				// Unlike the horizontal branch, a valid offset here gains 0.5 extra. Example:
				// height 20, fOffset 2, RIGHT and start.X 100 give fOffset 2.5 and an outer offset
				// of 60. The extension lines then run from X 110 to X 180, and the dimension line
				// sits at X 170. These draws depend only on bGetDimensionOnly, not on the
				// zero-distance flag.
				if (Arithmetic.IsNegative(20 - fOffset) || Arithmetic.IsNegative(fOffset))
				{
					fOffset = 0;
				}
				else
				{
					fOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;
				}
				fOuterSegmentOffset += fOffset * fDimensionHeight;
				fMaxDimensionOffset += fOffset;
				float fFirstOffset = pntfStart.X + iOffsetMultiplier * fOuterSegmentOffset;
				float fStartLineOffset = pntfStart.X + iOffsetMultiplier * fDimensionHeight * 0.5f;
				float fEndLineOffset = pntfStart.X + iOffsetMultiplier * (fOuterSegmentOffset + fDimensionHeight);
				if (!bGetDimensionOnly)
				{
					graphicsDimensions.DrawLine(penPen, fStartLineOffset, pntfStart.Y, fEndLineOffset, pntfStart.Y);
					graphicsDimensions.DrawLine(penPen, fStartLineOffset, pntfEnd.Y, fEndLineOffset, pntfEnd.Y);
				}
				float fTopLineOffset = (fFirstOffset + fEndLineOffset) / 2;
				if (!bGetDimensionOnly)
				{
					graphicsDimensions.DrawLine(penPen, fTopLineOffset, pntfStart.Y, fTopLineOffset, pntfEnd.Y);
				}
				// Both arrowhead tips sit on the dimension line at the end points, with their
				// bases one arrow width away along Y, pointing outward from the span.
				polygon[0] = new PointF(fTopLineOffset, pntfStart.Y);
				polygon[1] = new PointF(polygon[0].X + fArrowLength / 2, polygon[0].Y - fArrowHeight);
				polygon[2] = new PointF(polygon[1].X - fArrowLength, polygon[1].Y);
				polygon[3] = polygon[0];
				if (!bGetDimensionOnly)
				{
					graphicsDimensions.DrawLines(penPen, polygon);
					graphicsDimensions.FillPolygon(brushBrush, polygon);
				}
				polygon[0] = new PointF(fTopLineOffset, pntfEnd.Y);
				polygon[1] = new PointF(polygon[0].X + fArrowLength / 2, polygon[0].Y + fArrowHeight);
				polygon[2] = new PointF(polygon[1].X - fArrowLength, polygon[1].Y);
				polygon[3] = polygon[0];
				if (!bGetDimensionOnly)
				{
					graphicsDimensions.DrawLines(penPen, polygon);
					graphicsDimensions.FillPolygon(brushBrush, polygon);
				}
				// Vertical text fills a column one text height wide and one text width tall,
				// centred on the span's midpoint. The erase box widens that column by a tenth of
				// the height on each side.
				float fTextX = fTopLineOffset - fDimensionHeight / 2;
				float fRightTextX = fTopLineOffset + fDimensionHeight / 2;
				float fTextY = (pntfStart.Y + pntfEnd.Y) / 2 - fDimensionWidth / 2;
				float fBottomTextY = (pntfStart.Y + pntfEnd.Y) / 2 + fDimensionWidth / 2;
				fTextX += fMiddleTextOffset;
				fRightTextX += fMiddleTextOffset;
				float fWhiteOutlineMultiplier = fDimensionHeight / 10;
				if (!bGetDimensionOnly)
				{
					graphicsDimensions.FillRectangle(brushEraseBrush,
						fTextX - fWhiteOutlineMultiplier,
						fTextY,
						fDimensionHeight + fWhiteOutlineMultiplier * 2,
						fDimensionWidth);
				}
				StringFormat format = new StringFormat();
				// Only LEFT and RIGHT get vertical text; ABOVE and BELOW on a vertical span draw
				// ordinary horizontal text at the same spot.
				if (OffsetDirection == DimensionOffsetDirection.LEFT || OffsetDirection == DimensionOffsetDirection.RIGHT)
				{
					// rotate vertical text
					format.FormatFlags = StringFormatFlags.DirectionVertical;

				}
				if (OffsetDirection == DimensionOffsetDirection.LEFT)
				{
					// For LEFT, the text is drawn rotated 180° about the centre of its box, so it
					// reads the opposite way to RIGHT. The rotation and translation are then
					// undone in reverse order, which restores the Graphics transform for whatever
					// the caller draws next.
					float fRotationCenterX = (fTextX + fRightTextX) / 2;
					float fRotationCenterY = (fTextY + fBottomTextY) / 2;
					graphicsDimensions.TranslateTransform(fRotationCenterX, fRotationCenterY);
					graphicsDimensions.RotateTransform(DrawAngles.ONE_EIGHTY);

					if (!bGetDimensionOnly)
					{
						graphicsDimensions.DrawString(strOutput, fntDimension, brushBrush, -fDimensionHeight / 2, -fDimensionWidth / 2, format);
					}

					graphicsDimensions.RotateTransform(-DrawAngles.ONE_EIGHTY);
					graphicsDimensions.TranslateTransform(-fRotationCenterX, -fRotationCenterY);
				}

				else
				{
					if (!bGetDimensionOnly)
					{
						graphicsDimensions.DrawString(strOutput, fntDimension, brushBrush, fTextX, fTextY, format);
					}
				}
				format.Dispose();
			}
			// Frees the pen and the local font copy. The returned values are packed as described
			// above, not a drawn rectangle.
			penPen.Dispose();
			fntDimension.Dispose();
			RectangleF rectReturn = new RectangleF();
			rectReturn.X = fMaxDimensionOffset;
			rectReturn.Y = fDimensionHeight;
			rectReturn.Width = fDimensionWidth;
			return rectReturn;
		}

		/// <summary>
		/// Draws a brace and its name beside a vertical span. Points that don't share an X draw
		/// nothing but still return the offset, height and width packed the same way as
		/// DrawDimension. The offset is scaled by half a text height here, compared with a full
		/// height in DrawDimension.
		/// </summary>
		public static RectangleF DrawBraces(
			PointF pntfStart,
			PointF pntfEnd,
			float fOffset,
			string strName,
			float fDistance,
			DimensionOffsetDirection OffsetDirection,
         Graphics graphicsDimensions,
			Graphics graphicsDimensionUnits,
			Graphics graphicsDimensionSymbols,
			Font fntDimension,
			int iZoomPercent,
			float fScale)
		{
			Color clrColor = System.Drawing.Color.Black;
			float fPenThickness = m_fDimensionThickness;
			Brush brushBrush = Brushes.Black;
			Pen penPen = new Pen(clrColor, fPenThickness);
			float fMaxDimensionOffset = 0;
			int iOffsetMultiplier = 0;
			switch (OffsetDirection)
			{
				case DimensionOffsetDirection.LEFT:
				case DimensionOffsetDirection.ABOVE:
					iOffsetMultiplier = -1;
					break;
				case DimensionOffsetDirection.RIGHT:
				case DimensionOffsetDirection.BELOW:
					iOffsetMultiplier = 1;
					break;
			}
			fntDimension = new Font(fntDimension.FontFamily, fntDimension.Size, GraphicsUnit.Point);
			SizeF strSize = graphicsDimensions.MeasureString(strName, fntDimension);
			float fDimensionHeight = strSize.Height;
			float fDimensionWidth = strSize.Width;
			fMaxDimensionOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;

			// offsets of segments
			float fOuterSegmentOffset = fDimensionHeight * DIMESION_OFFSET_FROM_ASSEMBLAGE;
			// The brace ends bend outward by an eighth of the text height (2.5 when the height is
			// 20).
			float fOpenBraceHeight = fDimensionHeight / 8;

			// start drawing brace
			if (Arithmetic.Equals(pntfStart.X, pntfEnd.X))
			{
				if (pntfStart.Y < pntfEnd.Y)
				{
					PointF pntfSwap = pntfStart;
					pntfStart = pntfEnd;
					pntfEnd = pntfSwap;
				}
				// Example: height 20, fOffset 2, RIGHT and start.X 100 give fOffset 2.5 and an
				// outer offset of 35. The ticks run from X 110 to X 155, the arms sit at X 155,
				// and the point of the brace is at X 190.
				if (Arithmetic.IsNegative(20 - fOffset) || Arithmetic.IsNegative(fOffset))
				{
					fOffset = 0;
				}
				else
				{
					fOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;
				}
				fOuterSegmentOffset += fOffset * fDimensionHeight / 2;
				fMaxDimensionOffset += fOffset;
				float fFirstOffset = pntfStart.X + iOffsetMultiplier * fDimensionHeight * DIMESION_OFFSET_FROM_ASSEMBLAGE;
				float fEndLineOffset = pntfStart.X + iOffsetMultiplier * (fOuterSegmentOffset + fDimensionHeight);
				// set up open-brace arrows
				graphicsDimensions.DrawLine(penPen, fFirstOffset, pntfStart.Y, fEndLineOffset, pntfStart.Y - fOpenBraceHeight);
				graphicsDimensions.DrawLine(penPen, fFirstOffset, pntfEnd.Y, fEndLineOffset, pntfEnd.Y + fOpenBraceHeight);
				float fVerticalArmOffset = fEndLineOffset;
				PointF pntfMiddleOfBrace = pntfStart;
				pntfMiddleOfBrace.Y = (pntfStart.Y + pntfEnd.Y) / 2;
				// first two vertical arms
				graphicsDimensions.DrawLine(penPen, fVerticalArmOffset, pntfStart.Y - fOpenBraceHeight, fVerticalArmOffset, pntfMiddleOfBrace.Y + fOpenBraceHeight);
				graphicsDimensions.DrawLine(penPen, fVerticalArmOffset, pntfMiddleOfBrace.Y - fOpenBraceHeight, fVerticalArmOffset, pntfEnd.Y + fOpenBraceHeight);
				// second two arrows that are angled
				graphicsDimensions.DrawLine(penPen, fVerticalArmOffset + iOffsetMultiplier * fOuterSegmentOffset, pntfMiddleOfBrace.Y, fVerticalArmOffset, pntfMiddleOfBrace.Y - fOpenBraceHeight);
				graphicsDimensions.DrawLine(penPen, fVerticalArmOffset + iOffsetMultiplier * fOuterSegmentOffset, pntfMiddleOfBrace.Y, fVerticalArmOffset, pntfMiddleOfBrace.Y + fOpenBraceHeight);

				// draw text
				float fTextX = fVerticalArmOffset - fDimensionWidth * 1.3f;
				float fTextY = (pntfStart.Y + pntfEnd.Y) / 2 - fDimensionHeight / 2;
				StringFormat format = new StringFormat();
				graphicsDimensions.DrawString(strName, fntDimension, brushBrush, fTextX, fTextY, format);
				format.Dispose();
			}
			penPen.Dispose();
			fntDimension.Dispose();
			RectangleF rectReturn = new RectangleF();
			rectReturn.X = fMaxDimensionOffset;
			rectReturn.Y = fDimensionHeight;
			rectReturn.Width = fDimensionWidth;
			return rectReturn;
		}

		/// <summary>
		/// Places strName where a dimension's text would go, or only works out where when
		/// bGetLocationOnly is set. Only the horizontal branch fills the returned rectangle; for
		/// vertical or unaligned points it comes back all zeros. The fit test uses fDistance, not
		/// the points.
		/// </summary>
		public static RectangleF DrawText(
			PointF pntfStart,
			PointF pntfEnd,
			float fOffset,
			string strName,
			float fDistance,
			DimensionOffsetDirection OffsetDirection,
         Graphics graphicsDimensions,
			Font fntDimension,
			int iZoomPercent,
			float fScale,
			bool bGetLocationOnly)
		{
			RectangleF rectText = new RectangleF();
			Color clrColor = System.Drawing.Color.Black;
			float fPenThickness = m_fDimensionThickness;
			Brush brushBrush = Brushes.Black;
			Pen penPen = new Pen(clrColor, fPenThickness);
			float fMaxDimensionOffset = 0;
			PointF[] polygon = new PointF[4];		// to draw dimension arrows
			int iOffsetMultiplier = 0;
			switch (OffsetDirection)
			{
				case DimensionOffsetDirection.LEFT:
					iOffsetMultiplier = -1;
					break;
				case DimensionOffsetDirection.ABOVE:
					iOffsetMultiplier = -1;
					break;
				case DimensionOffsetDirection.RIGHT:
					iOffsetMultiplier = 1;
					break;
				case DimensionOffsetDirection.BELOW:
					iOffsetMultiplier = 1;
					break;
			}
			((Distance)fDistance).OutputPrecision = 0;
			fntDimension = new Font(fntDimension.FontFamily, fntDimension.Size, GraphicsUnit.Point);
			SizeF strSize = graphicsDimensions.MeasureString(strName, fntDimension);
			float fDimensionHeight = strSize.Height;
			float fDimensionWidth = strSize.Width;
			fMaxDimensionOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;

			// offsets of segments
			float fOuterSegmentOffset = fDimensionHeight * DIMESION_OFFSET_FROM_ASSEMBLAGE;
			float fInnerSegmentOffset = fDimensionHeight;
			float fArrowLength = fDimensionHeight * ARROW_LENGTH;
			float fArrowHeight = fDimensionHeight * ARROW_WIDTH;

			// find when the text doesn't fit in the middle
			float fDistanceLeft = fDistance - fArrowHeight * 2 - fDimensionHeight * 2;
			float fMiddleTextOffset = 0;
			if (Arithmetic.IsPositive(fDimensionWidth - fDistanceLeft))
			{
				switch (OffsetDirection)
				{
					case DimensionOffsetDirection.ABOVE:
					case DimensionOffsetDirection.LEFT:
						fMiddleTextOffset = -fDimensionHeight * 1.2f;
						break;
					case DimensionOffsetDirection.BELOW:
					case DimensionOffsetDirection.RIGHT:
						fMiddleTextOffset = fDimensionHeight * 1.2f;
						break;
				}
				fMaxDimensionOffset += 1.2f;
			}

			// start drawing dimension
			if (Arithmetic.Equals(pntfStart.Y, pntfEnd.Y))
			{
				if (Arithmetic.IsPositive(pntfStart.X - pntfEnd.X))
				{
					PointF pntfSwap = pntfStart;
					pntfStart = pntfEnd;
					pntfEnd = pntfSwap;
				}
				if (Arithmetic.IsNegative(20 - fOffset) || Arithmetic.IsNegative(fOffset))
				{
					fOffset = 0;
				}
				fOuterSegmentOffset += fOffset * fDimensionHeight;
				fMaxDimensionOffset += fOffset;
				// Zeroing the multiplier means fOffset and the direction don't move the text
				// vertically. Example: points (0,100) to (200,100) with text 60 by 20 and
				// fDistance 200 leave 148 of room, so the text fits and the result is (70, 90, 60,
				// 20).
				iOffsetMultiplier = 0;
				float fFirstOffset = pntfStart.Y + iOffsetMultiplier * fOuterSegmentOffset;
				float fSecondOffset = fFirstOffset + iOffsetMultiplier * fInnerSegmentOffset;
				// scooch the offsets up or down to offset the text so it doesn't intersect the line
				fMaxDimensionOffset++;
				float fTopLineOffset = (fFirstOffset + fSecondOffset) / 2;
				polygon[0] = new PointF(pntfStart.X, fTopLineOffset);
				polygon[1] = new PointF(polygon[0].X + fArrowHeight, polygon[0].Y - fArrowLength / 2);
				polygon[2] = new PointF(polygon[1].X, polygon[1].Y + fArrowLength);
				polygon[3] = polygon[0];
				polygon[0] = new PointF(pntfEnd.X, fTopLineOffset);
				polygon[1] = new PointF(polygon[0].X - fArrowHeight, polygon[0].Y - fArrowLength / 2);
				polygon[2] = new PointF(polygon[1].X, polygon[1].Y + fArrowLength);
				polygon[3] = polygon[0];
				float fTextY = fTopLineOffset - fDimensionHeight / 2;
				float fTextX = (pntfStart.X + pntfEnd.X) / 2 - fDimensionWidth / 2;
				fTextY += fMiddleTextOffset;
				rectText.X = fTextX;
				rectText.Y = fTextY;
				rectText.Height = fDimensionHeight;
				rectText.Width = fDimensionWidth;
				if (!bGetLocationOnly)
				{
					graphicsDimensions.DrawString(strName, fntDimension, brushBrush, fTextX, fTextY);
				}
			}

			else if (Arithmetic.Equals(pntfStart.X, pntfEnd.X))
			{
				// Same layout as the vertical branch of DrawDimension, including the extra 0.5 on
				// a valid offset. The LEFT rotation here is applied and undone only when drawing.
				if (pntfStart.Y < pntfEnd.Y)
				{
					PointF pntfSwap = pntfStart;
					pntfStart = pntfEnd;
					pntfEnd = pntfSwap;
				}
				if (Arithmetic.IsNegative(20 - fOffset) || Arithmetic.IsNegative(fOffset))
				{
					fOffset = 0;
				}
				else
				{
					fOffset += DIMESION_OFFSET_FROM_ASSEMBLAGE;
				}
				fOuterSegmentOffset += fOffset * fDimensionHeight;
				fMaxDimensionOffset += fOffset;
				float fFirstOffset = pntfStart.X + iOffsetMultiplier * fOuterSegmentOffset;
				float fEndLineOffset = pntfStart.X + iOffsetMultiplier * (fOuterSegmentOffset + fDimensionHeight);

				float fTopLineOffset = (fFirstOffset + fEndLineOffset) / 2;
				polygon[0] = new PointF(fTopLineOffset, pntfStart.Y);
				polygon[1] = new PointF(polygon[0].X + fArrowLength / 2, polygon[0].Y - fArrowHeight);
				polygon[2] = new PointF(polygon[1].X - fArrowLength, polygon[1].Y);
				polygon[3] = polygon[0];
				polygon[0] = new PointF(fTopLineOffset, pntfEnd.Y);
				polygon[1] = new PointF(polygon[0].X + fArrowLength / 2, polygon[0].Y + fArrowHeight);
				polygon[2] = new PointF(polygon[1].X - fArrowLength, polygon[1].Y);
				polygon[3] = polygon[0];
				float fTextX = fTopLineOffset - fDimensionHeight / 2;
				float fRightTextX = fTopLineOffset + fDimensionHeight / 2;
				float fTextY = (pntfStart.Y + pntfEnd.Y) / 2 - fDimensionWidth / 2;
				float fBottomTextY = (pntfStart.Y + pntfEnd.Y) / 2 + fDimensionWidth / 2;
				fTextX += fMiddleTextOffset;
				fRightTextX += fMiddleTextOffset;
				StringFormat format = new StringFormat();
				if (OffsetDirection == DimensionOffsetDirection.LEFT || OffsetDirection == DimensionOffsetDirection.RIGHT)
				{
					// rotate vertical text
					format.FormatFlags = StringFormatFlags.DirectionVertical;

				}
				if (OffsetDirection == DimensionOffsetDirection.LEFT)
				{
					float fRotationCenterX = (fTextX + fRightTextX) / 2;
					float fRotationCenterY = (fTextY + fBottomTextY) / 2;
					if (!bGetLocationOnly)
					{
						graphicsDimensions.TranslateTransform(fRotationCenterX, fRotationCenterY);
						graphicsDimensions.RotateTransform(DrawAngles.ONE_EIGHTY);


						graphicsDimensions.DrawString(strName, fntDimension, brushBrush, -fDimensionHeight / 2, -fDimensionWidth / 2, format);

						graphicsDimensions.RotateTransform(-DrawAngles.ONE_EIGHTY);
						graphicsDimensions.TranslateTransform(-fRotationCenterX, -fRotationCenterY);
					}
				}

				else
				{
					if (!bGetLocationOnly)
					{
						graphicsDimensions.DrawString(strName, fntDimension, brushBrush, fTextX, fTextY, format);
					}
				}
				format.Dispose();
			}
			penPen.Dispose();
			fntDimension.Dispose();
			return rectText;
		}

		/// <summary>
		/// The font is 40 world units, so the label scales with the Graphics transform. The font
		/// and brush are created and disposed on every call.
		/// </summary>
		public static void DrawLabel(string strNumber, PointF pntfLocation, Graphics graphicsUnitDivisions)
		{
			Font fntUnitDivision = new Font("Courier New", 40, GraphicsUnit.World);
			Brush brshBrush = new SolidBrush(Color.Black);
			graphicsUnitDivisions.DrawString(strNumber, fntUnitDivision, brshBrush, pntfLocation.X, pntfLocation.Y);
			fntUnitDivision.Dispose();
			brshBrush.Dispose();
		}

		public static Brush GetInterfaceBrush()
		{
			return Brushes.Black;
		}

		public static Brush GetBlankBrush()
		{
			return Brushes.White;
		}

		/// <summary>
		/// Also serves as the background colour of both hatch brushes.
		/// </summary>
		public static Color GetClearColor()
		{
			return Color.White;
		}
		#endregion
	}
}
