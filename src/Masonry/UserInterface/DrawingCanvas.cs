/*
 * A Windows Forms panel that shows a drawing composed from layer bitmaps and adds zoom,
 * right-button panning, scrolling and printing. RedrawRequested is raised on a zoom change, on a
 * resize of the parent, after printing and on each printed page, so handlers can redraw the
 * layers. RefreshDrawing then has DrawBuffers compose the layers into m_BufferedImage and
 * invalidates the panel, and OnPaint copies that buffer to the screen through DrawImage. Two flags
 * select one of three bitmap modes, which decide how the zoom maps the buffer onto the client
 * area. The pan origin fImgX/fImgY is shared by the wheel, mouse, scroll and drawing code. Until
 * InitializeGraphicBufferLayers runs there are no layers: enabling a layer does nothing and
 * IsEnabled reports true.
 */
using Masonry.UserInterface;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using Utilities;

namespace Masonry.UserInterface
{
    public class DrawingCanvas : Panel
    {
        /// <summary>
        /// Without a handler the canvas never recomposes its buffer on a zoom change, on a resize
        /// or after printing, because each of those paths calls RefreshDrawing only when this event
        /// has a handler.
        /// </summary>
        public event EventHandler RedrawRequested;
        /// <summary>
        /// Raised inside DrawBuffers after the buffer has been cleared to BackColor and before the
        /// first enabled layer is drawn onto it.
        /// </summary>
        public event EventHandler BeforeLayersCombined;
        public event EventHandler ZoomChanged;

        #region public routines

        /// <summary>
        /// Prints the drawing on the default printer: the owner draws the layers onto the page on RedrawRequested.
        /// </summary>
        public void PrintCanvas()
        {
            // The document title is shown only for identification, and the page content comes
            // entirely from PrintPage.
            PrintDocument printDocument = new PrintDocument();
            printDocument.DocumentName = DrawingTitle;
            printDocument.PrintPage += new PrintPageEventHandler(PrintPage);
            try
            {
                printDocument.Print();
            }
            finally
            {
                // The finally block disposes the document even when Print throws, and the screen
                // redraw below is then skipped.
                printDocument.Dispose();
            }

            // the owner's drawing for the page cleared the layers: draw them for the screen again
            if (RedrawRequested != null)
            {
                RedrawRequested(this, EventArgs.Empty);
                RefreshDrawing();
            }
        }

        /// <summary>
        /// Handles each page: every layer's Graphics property returns the printer's Graphics while
        /// printing mode is on, so handlers of RedrawRequested draw straight onto the page. The
        /// finally block turns printing mode off even when a handler throws.
        /// </summary>
        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                SetPrintingMode(e.Graphics);
                if (RedrawRequested != null)
                    RedrawRequested(this, EventArgs.Empty);
            }
            finally
            {
                SetPrintingMode(null);
            }
        }

        /// <summary>
        /// Puts the canvas and its layers into printing mode with the given Graphics, or out of it with null.
        /// </summary>
        private void SetPrintingMode(System.Drawing.Graphics gPrintingGraphics)
        {
            m_bPrintingDrawing = (gPrintingGraphics != null);
            m_gPrintingGraphics = gPrintingGraphics;
            // Before the layers exist, only the canvas fields are set;
            // InitializeGraphicBufferLayers copies the state into the layers later.
            if (m_aGraphicsBufferLayers != null)
                SetAllLayersToPrintingMode(m_aGraphicsBufferLayers.Length);
        }

        #region static memebers

        /// <summary>
        /// Zoom ceiling in the plain bitmap mode, and also the point above which hybrid mode
        /// stretches the buffer instead of redrawing it larger. MAX_ZOOM_PERCENT_UNLOCKED is the
        /// ceiling in the two other modes.
        /// </summary>
        public static double MAX_ZOOM_PERCENT = 400.0;
        public static double MAX_ZOOM_PERCENT_UNLOCKED = 2500.0;
        public static int ZOOM_DELTA = 25;

        public const float m_fTriangleHeight = 50;		//The height of the triangles
        public const float m_fTriangleWidth = 30;
        /// <summary>
        /// Current zoom in percent. It starts at 100 and changes in steps of ZOOM_DELTA. The
        /// ZoomPercent setter keeps it within IsValidZoom.
        /// </summary>
        protected int m_iZoomPercent;	//The zoom of the drawing to fit the screen
        public static int BITMAP_INCREASE_STEP = 500;
        public static Bitmap clipBMP = null;
        public static System.Drawing.Rectangle clipRectangle = new System.Drawing.Rectangle();
        public static bool s_bClipCleared = true;
        public static bool g_bApplicationIsLoading = false;

        /// <summary>
        /// Copies a screen region into a static bitmap that is reused across calls. The bitmap
        /// grows to the largest width and height requested so far and never shrinks, so callers
        /// must not dispose the returned bitmap. For example, after a 300x200 capture, a 100x400
        /// capture produces a 300x400 bitmap.
        /// </summary>
        public static Bitmap CaptureClip(int x, int y, int width, int height)
        {
            if (clipBMP == null)
            {
                clipBMP = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            }
            else if (clipBMP.Width < width || clipBMP.Height < height)
            {
                int newWidth = clipBMP.Width;
                if (newWidth < width) newWidth = width;
                int newHeight = clipBMP.Height;
                if (newHeight < height) newHeight = height;
                clipBMP.Dispose();
                clipBMP = new Bitmap(newWidth, newHeight, PixelFormat.Format32bppArgb);
            }

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(clipBMP);
            g.FillRectangle(Brushes.White, 0, 0, clipBMP.Width, clipBMP.Height);
            // The copied area has the bitmap's full size, so it can extend beyond the requested
            // width and height. The requested size is recorded only in clipRectangle.
            g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(clipBMP.Width, clipBMP.Height), CopyPixelOperation.SourceCopy);
            g.Dispose();
            clipRectangle.X = x;
            clipRectangle.Y = y;
            clipRectangle.Width = width;
            clipRectangle.Height = height;

            DrawingCanvas.s_bClipCleared = false;

            // Callers get the same shared instance each time, so a later capture overwrites its
            // pixels.
            return clipBMP;
        }

        #endregion static members

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoSize = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Composes the enabled layer into m_BufferedImage. Every layer created by
        /// InitializeGraphicBufferLayers holds the same temporary bitmap, so the loop draws only
        /// the first enabled, non-null layer and then stops.
        /// </summary>
        public void DrawBuffers()
        {
            if (m_BufferedImage == null) return;
            if (m_aGraphicsBufferLayers == null) return;
            // In the plain and hybrid modes, the buffer is composed only once after each
            // InitializeGraphicBufferLayers, the only code here that clears m_bBufferRendered.
            // Later calls return early. In the original-image-only mode, the buffer is composed on
            // every call.
            if (m_bBufferRendered && !m_bOnlyStoreOriginalImage) return;
            
            System.Drawing.Graphics g = Graphics.FromImage(m_BufferedImage);
            g.Clear(this.BackColor);

            if (BeforeLayersCombined != null)
                BeforeLayersCombined(this, EventArgs.Empty);

            foreach (GraphicsBuffer buf in m_aGraphicsBufferLayers)
            {
                if (buf == null || !buf.Enabled)
                    continue;

                buf.Draw(g);
                break;
            }
            g.Dispose();
            m_bBufferRendered = true;
        }

        /// <summary>
        /// Rebuilds the layer array, with one layer per value of the enum T and its description as
        /// the layer name. The old layers are disposed first, the shared bitmaps are created, grown
        /// or cleared, and each layer gets the temporary bitmap.
        /// </summary>
        public void InitializeGraphicBufferLayers<T>(int nSize, ToolStripItemCollection toolStripItems)
        {
            Size size = VirtualSize;
            if (m_bOnlyStoreOriginalImage)
            {
                size.Width = size.Width;
                size.Height = size.Height;
            }

            ToolStripMenuItem menuItem = null;
            string layerString = null;
            int index = 0;

            if (this.m_aGraphicsBufferLayers != null)
            {
                int nBufferLayerSize = this.m_aGraphicsBufferLayers.Length;
                for (int i = 0; i < nBufferLayerSize; ++i)
                {
                    if (m_aGraphicsBufferLayers[i] != null)
                        this.m_aGraphicsBufferLayers[i].Dispose();
                }
            }

            m_aGraphicsBufferLayers = new GraphicsBuffer[nSize];
            try
            {
                // This must run before the layers are created, because each new layer takes
                // m_BufferedImageTemp as it is after this call.
                CreateBitmapBlock(ref size, ref m_BufferedImageTemp, ref m_BufferedImage);
                m_bBufferRendered = false;
                foreach (object nodeLayer in Enum.GetValues(typeof(T)))
                {
                    layerString = EnumUtilities.GetDescription(nodeLayer as Enum);
                    // All slots except the last take their enabled state from the menu item at the
                    // same index. Values from index nSize - 1 onward all go into the last slot,
                    // which keeps the enabled default from the constructor. For example, with
                    // nSize 3 and four enum values, slots 0 and 1 follow menu items 0 and 1, and
                    // slot 2 ends up named after the fourth value.
                    if (index < nSize - 1)
                    {
                        m_aGraphicsBufferLayers[index] = new GraphicsBuffer(layerString, size);
                        if (m_BufferedImageTemp != null)
                            m_aGraphicsBufferLayers[index].SetBitmap = m_BufferedImageTemp;
                        // The caller must pass items whose first nSize - 1 entries are
                        // ToolStripMenuItems. Any failure here is rethrown by the catch below as
                        // the wrapped exception.
                        menuItem = (ToolStripMenuItem)toolStripItems[index];
                        m_aGraphicsBufferLayers[index].Enabled = menuItem.Checked;
                        ++index;
                    }
                    else
                    {
                        m_aGraphicsBufferLayers[index] = new GraphicsBuffer(layerString, size);
                        if (m_BufferedImageTemp != null)
                            m_aGraphicsBufferLayers[index].SetBitmap = m_BufferedImageTemp;
                    }
                }

                // This copies the canvas's current printing state into the new layers, so layers
                // rebuilt during printing also draw on the page.
                SetAllLayersToPrintingMode(nSize);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to initialize drawing buffer.", ex);
            }
        }

        /// <summary>
        /// On the first call, both bitmaps are created at exactly the requested size. If the
        /// existing ones are too small in either direction, both are replaced, each side growing to
        /// the required size plus BITMAP_INCREASE_STEP. For example, an 800x600 buffer that must
        /// hold 1000x600 becomes 1500x1100. Otherwise both are only filled white. The temporary
        /// bitmap must exist whenever the main bitmap does.
        /// </summary>
        private static void CreateBitmapBlock(ref Size size, ref Bitmap bitMapTemp, ref Bitmap bitMap)
        {
            int width;
            int height;
            if (bitMap == null)
            {
                bitMap = new Bitmap(size.Width, size.Height);
                bitMapTemp = new Bitmap(size.Width, size.Height);
            }
            else if (bitMap.Height < size.Height || bitMap.Width < size.Width)
            {
                width = bitMap.Width;
                height = bitMap.Height;
                if (width < size.Width || height < size.Height)
                {
                    width = size.Width + BITMAP_INCREASE_STEP;
                    height = size.Height + BITMAP_INCREASE_STEP;
                }
                bitMap.Dispose();
                bitMapTemp.Dispose();
                GC.Collect();
                bitMap = new Bitmap(width, height);
                bitMapTemp = new Bitmap(width, height);
            }
            else
            {
                Brush whiteBrush = Brushes.White;
                Graphics gr = Graphics.FromImage(bitMap);
                gr.FillRectangle(whiteBrush, 0, 0, bitMap.Width, bitMap.Height);
                gr.Dispose();
                Graphics grTemp = Graphics.FromImage(bitMapTemp);
                grTemp.FillRectangle(whiteBrush, 0, 0, bitMapTemp.Width, bitMapTemp.Height);
                grTemp.Dispose();
            }
        }

        private void SetAllLayersToPrintingMode(int nSize)
        {
            for (int i = 0; i < nSize; ++i)
            {
                m_aGraphicsBufferLayers[i].m_bPrintingDrawing = m_bPrintingDrawing;
                m_aGraphicsBufferLayers[i].m_gPrintingGraphics = m_gPrintingGraphics;
            }
        }

        /// <summary>
        /// The enum value's integer, parsed from its name, is used directly as the array index. T
        /// must therefore be an enum with an int underlying type whose values match the layer
        /// order.
        /// </summary>
        public void EnableGraphicBufferLayer<T>(T t, bool bEnabled)
        {
            if (m_aGraphicsBufferLayers != null)
            {
                int val = (int)Enum.Parse(typeof(T), t.ToString());
                m_aGraphicsBufferLayers[val].Enabled = bEnabled;
            }
        }

        /// <summary>
        /// Returns true before any layers exist; otherwise it uses the same value-as-index rule as
        /// EnableGraphicBufferLayer.
        /// </summary>
        public bool IsEnabled<T>(T t)
        {
            bool bReturn = true;
            if (m_aGraphicsBufferLayers != null)
            {
                int val = (int)Enum.Parse(typeof(T), t.ToString());
                bReturn = m_aGraphicsBufferLayers[val].Enabled;
            }
            return bReturn;
        }
        #endregion public routines

        #region reset logic

        /// <summary>
        /// Starts at 100% zoom in millimetre page units with a page scale of 0.1. The X and Y
        /// scales start at zero, which disables the aspect-ratio branches in OnMouseMove.
        /// </summary>
        public DrawingCanvas()
        {
            this.BackColor = Color.White;
            this.DoubleBuffered = false;
            m_iZoomPercent = 100;
            m_Unit = GraphicsUnit.Millimeter;
            m_fScale = 0.1f;
            m_fScaleX = 0;
            m_fScaleY = 0;

            // Field initializers have already run here, so m_bHybridBmpMode is true. The buffers
            // are therefore sized to the panel's client area at construction.
            InitializeBuffer();
        }

        protected void InitializeBuffer()
        {
            if (m_bOnlyStoreOriginalImage || m_bHybridBmpMode)
            {
                Size clientSize = ClientSize;
                m_VirtualSize = new Size(clientSize.Width, clientSize.Height);
                m_BufferedImage = new Bitmap(clientSize.Width, clientSize.Height);
                m_BufferedImageTemp = new Bitmap(clientSize.Width, clientSize.Height);
            }
            else
                m_VirtualSize = new Size(100, 100);
        }

        protected override void Dispose(bool disposing)
        {
            if (m_aGraphicsBufferLayers != null)
                foreach (GraphicsBuffer buf in m_aGraphicsBufferLayers)
                    if (buf != null)
                        buf.Dispose();

            base.Dispose(disposing);
        }

        // Adjust the scroll bars.
        public virtual void AdjustScrollBars()
        {
            // In hybrid mode up to MAX_ZOOM_PERCENT, and in the plain mode, the scroll range is
            // the virtual size. Otherwise it is the client size scaled by the zoom. For example,
            // an 800x600 client at 800% gives 6400x4800.
            if (m_bHybridBmpMode)
            {
                if (ZoomPercent <= (int)MAX_ZOOM_PERCENT)
                {
                    AutoScrollMinSize = m_VirtualSize;
                }
                else
                {
                    double dFactor = ZoomPercent / 100.0;
                    Size scrollSize;

                    scrollSize = new Size((int)(ClientSize.Width * dFactor), (int)(ClientSize.Height * dFactor));
                    AutoScrollMinSize = scrollSize;
                }
            }
            else if (m_bOnlyStoreOriginalImage)
            {
                double dFactor = ZoomPercent / 100.0;
                Size scrollSize;

                scrollSize = new Size((int)(ClientSize.Width * dFactor), (int)(ClientSize.Height * dFactor));
                AutoScrollMinSize = scrollSize;
            }
            else
                AutoScrollMinSize = m_VirtualSize;
        }

        /// <summary>
        /// Always ends a drag and zeroes the drag offsets. The image origin and the drag start are
        /// reset only at 100% zoom or below, or when bResetAll is set, so a zoomed view keeps its
        /// pan position.
        /// </summary>
        public void ResetMousePanningData(bool bResetAll)
        {
            m_bDragging = false;
            m_fOffsetXDown = 0;
            m_fOffsetYDown = 0;
            m_fOffsetX = 0;
            m_fOffsetY = 0;

            if (ZoomPercent <= 100 | bResetAll == true)
            {
                fStartX = 0;
                fStartY = 0;
                fImgX = 0;
                fImgY = 0;
            }
        }

        /// <summary>
        /// Returns how much the buffer must be stretched beyond MAX_ZOOM_PERCENT, which works out
        /// to ZoomPercent / MAX_ZOOM_PERCENT above the limit. For example, 800% gives (400 / 100) /
        /// 4 + 1 = 2, while 400% or less gives 1.
        /// </summary>
        protected virtual double HybridOverMaxZoomFactor()
        {
            double scalingFactor = 1.0;
            if (ZoomPercent > MAX_ZOOM_PERCENT)
                scalingFactor = ((ZoomPercent - MAX_ZOOM_PERCENT) / 100.0 / (MAX_ZOOM_PERCENT / 100.0)) + 1;
            return scalingFactor;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            float fOldZoomPercent = ZoomPercent / 100.0f;
            // One wheel notch is 120, so one notch is one ZOOM_DELTA step. Integer division turns
            // a partial delta below 120 into 0, and Zoom(0) changes nothing.
            var zoomDelta = e.Delta / 120;

            // A successful zoom raises ZoomChanged and RedrawRequested and recomposes the buffer
            // before the pan origin below is updated. If the zoom is rejected, the multiplier
            // equals the old factor and the origin does not move.
            Zoom(zoomDelta);
            if (ZoomPercent == 100)
            {
                ResetMousePanningData(true);
            }
            else
            {
                var multiplier = ZoomPercent / 100.0f;
                double dHybridFactor = HybridOverMaxZoomFactor();

                // Keeps the point under the cursor fixed. For example, going from 100% to 125%
                // with the origin at 0 and the mouse at x = 200: the origin stays 0, mxX = 250,
                // and the origin becomes 0 + (200 - 250) = -50.
                fImgX = fImgX * multiplier / fOldZoomPercent;
                fImgY = fImgY * multiplier / fOldZoomPercent;

                Point mouseLoc = e.Location;
                int mx = mouseLoc.X;
                int my = mouseLoc.Y;

                // multiply the mouse's coordinate by the relative increased/decreased of the zoom percent
                int mxX = (int)(mx * multiplier / fOldZoomPercent);
                int myY = (int)(my * multiplier / fOldZoomPercent);

                // add the difference from the old coordinate and the correspondingly zoomed coordinate
                fImgX += (mx - mxX) * (float)dHybridFactor;
                fImgY += (my - myY) * (float)dHybridFactor;
            }

            AdjustScrollBars();
            // AutoScrollPosition takes positive offsets, so the negative image origin is negated.
            AutoScrollPosition = new Point((int)-fImgX, (int)-fImgY);
            Refresh();
        }

        /// <summary>
        /// A right-button press starts panning by recording the mouse position and the current
        /// image origin. It does not call the base method, so MouseDown subscribers never see right
        /// presses. Taking focus lets the panel receive the key presses handled in OnKeyPress.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                m_bDragging = true;
                m_fOffsetXDown = e.X;
                m_fOffsetYDown = e.Y;
                fStartX = fImgX;
                fStartY = fImgY;
                this.Focus();
            }
            else
            {
                base.OnMouseDown(e);
                this.Focus();
            }
        }

        /// <summary>
        /// Ending a drag repaints once and withholds MouseUp from subscribers. Other releases go to
        /// the base class.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_bDragging)
            {
                m_bDragging = false;
                Refresh();
            }
            else
                //Call the base method immediately since we are not handling this event
                base.OnMouseUp(e);
        }

        /// <summary>
        /// While dragging, the new origin is the start origin plus the mouse movement since the
        /// press, clamped so the image cannot be pulled past its edges.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            float fMinX, fMinY;
            if (m_bDragging)
            {
                m_fOffsetX = e.X - m_fOffsetXDown;
                m_fOffsetY = e.Y - m_fOffsetYDown;
                fImgX = fStartX + m_fOffsetX;
                fImgY = fStartY + m_fOffsetY;
                // When zoomed in, the origin stays between minus the scrollable overflow and zero.
                // For example, an 800-wide client with a 1600-wide scroll range allows fImgX from
                // -800 to 0. The scroll bars follow the origin.
                if (ZoomPercent > 100)
                {
                    if (fImgX > 0) fImgX = 0;
                    if (fImgY > 0) fImgY = 0;
                    fMinY = -(AutoScrollMinSize.Height - ClientSize.Height);
                    if (fImgY < fMinY) fImgY = fMinY;
                    fMinX = -(AutoScrollMinSize.Width - ClientSize.Width);
                    if (fImgX < fMinX) fImgX = fMinX;
                    AutoScrollPosition = new Point((int)-fImgX, (int)-fImgY);
                }
                else
                {
                    // At 100% or less, the image is smaller than the client area and can move only
                    // within the spare space. For example, an 800-wide client at 75% allows fImgX
                    // from 0 to 200.
                    if (fImgX < 0) fImgX = 0;
                    if (fImgY < 0) fImgY = 0;

                    bool bFlipY = Arithmetic.IsPositive(m_fScaleY) &&
                        Arithmetic.IsPositive(m_fScaleX) &&
                        m_fScaleY < m_fScaleX;
                    bool bFlipX = Arithmetic.IsPositive(m_fScaleY) &&
                        Arithmetic.IsPositive(m_fScaleX) &&
                        m_fScaleX < m_fScaleY;
                    float zoomFactor = ZoomPercent / 100.0f;

                    // When both scales are positive and Y is smaller than X, the width limit is
                    // shrunk by scaleY / scaleX, and the mirror case shrinks the height limit. For
                    // example, an 800-wide client at 75% with scales X = 2 and Y = 1 gives xMax =
                    // 800 - 800 * 0.75 * 0.5 = 500.
                    float xMax = ClientSize.Width - ClientSize.Width * zoomFactor;
                    if (bFlipY)
                    {
                        float fRatio = m_fScaleY / m_fScaleX;
                        xMax = ClientSize.Width - ClientSize.Width * zoomFactor * fRatio;
                    }

                    if (fImgX > xMax) fImgX = xMax;

                    float yMax = ClientSize.Height - ClientSize.Height * zoomFactor;
                    if (bFlipX)
                    {
                        float fRatio = m_fScaleX / m_fScaleY;
                        yMax = ClientSize.Height - ClientSize.Height * zoomFactor * fRatio;
                    }

                    if (fImgY > yMax) fImgY = yMax;

                    Refresh();
                }
            }
            else
                //Call the base method immediately since we are not handling this event
                base.OnMouseMove(e);
        }

        /// <summary>
        /// Scrolling moves the image origin by the negated change in the scroll value. For example,
        /// scrolling horizontally from 100 to 150 subtracts 50 from fImgX. A real change returns
        /// without calling the base method, so the Scroll event is raised only when the value did
        /// not change.
        /// </summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            if (se.NewValue != se.OldValue)
            {
                if (se.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                    fImgX = fImgX - (se.NewValue - se.OldValue);
                else if (se.ScrollOrientation == ScrollOrientation.VerticalScroll)
                    fImgY = fImgY - (se.NewValue - se.OldValue);
                return;
            }
            else
                base.OnScroll(se);
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            if (RedrawRequested != null)
            {
                // Redraws only when the parent's size differs from the last recorded one. The size
                // is stored before the redraw, so a repeat at the same size is skipped even if the
                // redraw fails.
                if ((Parent.Size.Width != m_szLastDrawSize.Width) || (Parent.Size.Height != m_szLastDrawSize.Height))
                {
                    // Exceptions from the handlers or from recomposing are discarded, so a failed
                    // redraw leaves the previous buffer on screen.
                    try
                    {
                        m_szLastDrawSize.Width = Parent.Size.Width;
                        m_szLastDrawSize.Height = Parent.Size.Height;
                        RedrawRequested(this, EventArgs.Empty);
                        RefreshDrawing();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The base method is not called, so Paint subscribers are not notified, and all painting
        /// goes through Draw.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Draw(pe.Graphics);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // The base method runs first so KeyPress subscribers still see these keys. Plus and
            // minus each change the zoom by one ZOOM_DELTA step.
            switch (e.KeyChar)
            {
                case '+': Zoom(1); break;
                case '-': Zoom(-1); break;
                default: break;
            }
        }

        /// <summary>
        /// Composes the layers into the buffer (skipped when DrawBuffers returns early) and then
        /// schedules a repaint that shows the result.
        /// </summary>
        public void RefreshDrawing()
        {
            DrawBuffers();
            Invalidate();
        }

        #endregion reset logic

        #region private routines

        /* 
         * Instead of drawing a Bitmap, this DrawingCanvas can store only original bitmap if m_bOnlyStoreOriginalImage = true,
         *      by setting to true m_bOnlyStoreOriginalImage in the DrawingCanvas class.
         * In addition, this DrawingCanvas can store both non zoomed image and zoomed image, if m_bHybridBmpMode = true
         * 
         * There are 3 bitmap modes:
         *      1. Non-zoomed Image. Set both flags to false.
         *      2. Original Image only. Set to true m_bOnlyStoreOriginalImage in the DrawingCanvas class.
         *      3. Mixed-of both images: non-zoomed and zoomed. Set to true m_bHybridBmpMode
         */

        protected void DrawImage(Graphics gr)
        {
            // At or below MAX_ZOOM_PERCENT, the buffer already holds the drawing at the current
            // zoom and is copied unscaled at the pan origin. Above it, only the visible part of
            // the buffer is stretched to the client area.
            if (m_bHybridBmpMode)
            {
                if (ZoomPercent <= (int)MAX_ZOOM_PERCENT)
                    gr.DrawImage(m_BufferedImage, fImgX, fImgY);
                else
                {
                    // calculate the factor that multiplies the image when we zoom over the maximum zoom
                    double dZoomFactor = ((ZoomPercent - MAX_ZOOM_PERCENT) / 100.0) / (MAX_ZOOM_PERCENT / 100.0) + 1.0;
                    // For example, at 800% the factor is 2. With an 800x600 client and fImgX =
                    // -400, the source rectangle starts at x = 200, is 400x300, and is stretched
                    // to 800x600.
                    Rectangle rectDest, rectOriginal;

                    // calculate the rectangle that contains the part of the original image that fits onto the client window
                    rectOriginal = new Rectangle((int)(-fImgX / dZoomFactor), (int)(-fImgY / dZoomFactor), (int)(ClientSize.Width / dZoomFactor), (int)(ClientSize.Height / dZoomFactor));

                    // the destiny image will fit in the size of the visible client window
                    rectDest = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);

                    // Half-pixel offset with nearest-neighbour sampling enlarges each buffer pixel
                    // to a sharp block instead of blending neighbouring pixels.
                    gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                    gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                    gr.DrawImage(m_BufferedImage, rectDest, rectOriginal, GraphicsUnit.Pixel);
                }
            }
            else if (m_bOnlyStoreOriginalImage)
            {
                // The scroll range depends on the zoom, so it is refreshed before the position is
                // read. AutoScrollPosition reads back as negative, hence the negation in the
                // source rectangle.
                AdjustScrollBars();
                int mx = AutoScrollPosition.X;
                int my = AutoScrollPosition.Y;
                double multiplier = ZoomPercent / 100.0;

                // calculate the rectangle that contains the part of the original image that fits onto the client window
                Rectangle rectOriginal = new Rectangle((int)(-mx / multiplier), (int)(-my / multiplier), (int)(ClientSize.Width / multiplier), (int)(ClientSize.Height / multiplier));

                // the destiny image will fit in the size of the visible client window
                Rectangle rectDest = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);

                gr.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                gr.DrawImage(m_BufferedImage, rectDest, rectOriginal, GraphicsUnit.Pixel);
            }
            else
            {
                // In the plain mode, the buffer is copied unscaled at the scroll position, so the
                // layers must already be drawn at the current zoom.
                AdjustScrollBars();
                int x = AutoScrollPosition.X;
                int y = AutoScrollPosition.Y;
                gr.DrawImage(m_BufferedImage, x, y);
            }
        }

        /// <summary>
        /// Nothing is painted until a buffer exists.
        /// </summary>
        protected void Draw(Graphics gr)
        {
            if (m_BufferedImage == null)
                return;

            DrawImage(gr);
        }
        #endregion private routines

        #region public routines

        /// <summary>
        /// Proposes the current zoom plus units ZOOM_DELTA steps and applies it only if it differs
        /// and is valid. For example, from 400% in hybrid mode, Zoom(1) gives 425% and returns
        /// true, while in the plain mode it is rejected and returns false.
        /// </summary>
        public bool Zoom(int units)
        {
            int zoomTest = m_iZoomPercent + (ZOOM_DELTA * units);
            if (ZoomPercent != zoomTest && IsValidZoom(zoomTest))
            {
                ZoomPercent = zoomTest;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A zoom is valid from ZOOM_DELTA (25%) up to 400%, or up to 2500% when either the
        /// original-image-only or the hybrid flag is set.
        /// </summary>
        public bool IsValidZoom(int iNewZoom)
        {
            if (iNewZoom >= ZOOM_DELTA)
            {
                double maxZoomPercent = (m_bOnlyStoreOriginalImage | m_bHybridBmpMode) ? MAX_ZOOM_PERCENT_UNLOCKED : MAX_ZOOM_PERCENT;

                if (iNewZoom <= maxZoomPercent)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Clears only the composed buffer, not the layer bitmaps, and repaints.
        /// </summary>
        public void Clear()
        {
            if (m_BufferedImage != null)
            {
                Graphics g = Graphics.FromImage(m_BufferedImage);
                g.Clear(BackColor);
                g.Dispose();
                Invalidate();
            }
        }

        /// <summary>
        /// The stored page scale includes the zoom. This property removes the zoom on read and adds
        /// it on write. The zoom counts as 100% in the original-image-only mode and is capped at
        /// MAX_ZOOM_PERCENT in hybrid mode, because stretching provides the rest. For example, with
        /// m_fScale 0.1 at 200%, it reads 0.05. Setting 0.05 at 200% stores 0.1.
        /// </summary>
        public float Scale
        {
            get
            {
                int iZoomPercent = m_bOnlyStoreOriginalImage ? 100 : m_iZoomPercent;
                if (m_bHybridBmpMode && iZoomPercent > MAX_ZOOM_PERCENT)
                    iZoomPercent = (int)MAX_ZOOM_PERCENT;
                return m_fScale / (iZoomPercent / 100.0f);
            }

            set
            {
                int iZoomPercent = m_bOnlyStoreOriginalImage ? 100 : m_iZoomPercent;

                if (m_bHybridBmpMode && iZoomPercent > MAX_ZOOM_PERCENT)
                    iZoomPercent = (int)MAX_ZOOM_PERCENT;

                m_fScale = value * (iZoomPercent / 100.0f);
            }
        }

        /// <summary>
        /// Raw page scale with the zoom included, as used by VirtualSize.
        /// </summary>
        public float PageScale
        {
            get { return m_fScale; }
        }

        public virtual Size VirtualSize
        {
            get
            {
                return m_VirtualSize;
            }

            // An empty size means the client size. Any other value is in world units and is
            // converted to device pixels with the current page unit and scale. For example, 100
            // units at scale 0.1 in millimetres is 10 mm, which is about 38 pixels at 96 dpi.
            set
            {
                if (value.Height == 0 && value.Width == 0)
                {
                    m_VirtualSize = ClientSize;
                }
                else
                {
                    Point[] points = new Point[1];
                    points[0] = new Point(value);
                    Graphics gr = CreateGraphics();

                    gr.PageScale = m_fScale;
                    gr.PageUnit = m_Unit;
                    gr.TransformPoints(CoordinateSpace.Device, CoordinateSpace.World, points);
                    gr.Dispose();
                    m_VirtualSize = new Size(points[0]);
                }
            }
        }

        /// <summary>
        /// For example, a page scale of 0.1 in millimetres gives "1mm(screen) = 10mm(world)". Any
        /// unit other than millimetre is labelled inches.
        /// </summary>
        public string ScaleText
        {
            get
            {
                string unit;
                if (m_Unit == GraphicsUnit.Millimeter) unit = "mm";
                else unit = "in";
                return String.Format("1{0}(screen) = {1}{0}(world)", unit, 1f / m_fScale);
            }
        }

        public string DrawingTitle
        {
            get
            {
                return m_sDrawingTitle;
            }

            set
            {
                m_sDrawingTitle = value;
            }
        }

        /// <summary>
        /// Values outside IsValidZoom are ignored without notice. A valid value raises ZoomChanged,
        /// then RedrawRequested so the layers are redrawn at the new zoom, and only then recomposes
        /// the buffer.
        /// </summary>
        public int ZoomPercent
        {
            get
            {
                return m_iZoomPercent;
            }

            set
            {
                if (IsValidZoom(value))
                {
                    m_iZoomPercent = value;

                    if (ZoomChanged != null)
                        ZoomChanged(this, EventArgs.Empty);
                    if (RedrawRequested != null)
                    {
                        RedrawRequested(this, EventArgs.Empty);
                        RefreshDrawing();
                    }
                }
            }
        }

        /// <summary>
        /// Resets the virtual size to the client area, clears the buffer and writes the message in
        /// red at the top left of the given surface. The surface is disposed here, so the caller
        /// must not use it afterwards.
        /// </summary>
        public void ReportDrawingError(Graphics graphicsSystem, string strErrorMsg)
        {
            if (graphicsSystem == null)
                return;
            VirtualSize = new Size(0, 0);
            Clear();

            Font font = new Font("Arial", 10);
            Brush brushRed = new SolidBrush(Color.Red);

            graphicsSystem.DrawString(strErrorMsg, font, brushRed, 0, 0);
            font.Dispose();
            brushRed.Dispose();
            graphicsSystem.Dispose();
        }

        public GraphicsUnit Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }
        #endregion public routines

        #region member variables

        protected string m_sDrawingTitle = string.Empty;
        private GraphicsUnit m_Unit;		//The units to draw with
        private float m_fScale;			//The scale to apply to graphicsSystem
        public float m_fScaleX;
        public float m_fScaleY;
        private Size m_VirtualSize;		//The unscaled size of the drawing

        public float m_fRotateAngle = 0.0f;

        /// <summary>
        /// Drag state. The offsets are the mouse movement since the right-button press, and the
        /// down values are where that press happened.
        /// </summary>
        public bool m_bDragging = false;
        public float m_fOffsetX;			//The x-offset from the mouse down location
        public float m_fOffsetY;

        public float m_fOffsetXDown;		//The last screenspace offset
        public float m_fOffsetYDown;

        /// <summary>
        /// fImgX/fImgY is the image origin in client pixels, and it is negative when a zoomed view
        /// is panned. fStartX/fStartY hold that origin at the start of a drag.
        /// </summary>
        public float fStartX, fStartY;
        public float fImgX, fImgY;

        public bool m_bPrintingDrawing = false;
        public System.Drawing.Graphics m_gPrintingGraphics = null;

        /// <summary>
        /// Defaults to true, so a new canvas is in the hybrid mode and uses the raised zoom
        /// ceiling.
        /// </summary>
        public bool m_bHybridBmpMode = true;                    //  mode 3 of bitmaps
        private bool m_bBufferRendered;
        /// <summary>
        /// Parent size at the last resize redraw, used by OnResize to skip redraws when the size is
        /// unchanged.
        /// </summary>
        private Size m_szLastDrawSize;
        public Bitmap m_BufferedImage;                         // original bitmap
        public Bitmap m_BufferedImageTemp;                     // bitmap temp buffer
        public GraphicsBuffer[] m_aGraphicsBufferLayers;        // array of layers that conform original image
        private bool m_bOnlyStoreOriginalImage = false;          // mode 2

        public Size LastDrawSize
        {
            get { return m_szLastDrawSize; }
            set { m_szLastDrawSize = value; }
        }
        #endregion member variables

        /// <summary>
        /// Every branch returns 0.26, so the result is the same for any primary screen resolution.
        /// </summary>
        public static float GetVerticalHorizontalRatio()
        {
            Screen screen = Screen.PrimaryScreen;
            int width = screen.Bounds.Width;
            int height = screen.Bounds.Height;

            if (width == 1600 && height == 1200)
                return 0.26f;
            else if (width == 1920)
                return 0.26f;
            else
                return 0.26f;
        }
    }
}
