/*
 * Holds one named drawing layer whose bitmap is the temporary bitmap that DrawingCanvas assigns to
 * each layer. DrawingCanvas also copies its printing state into the public fields. The Graphics
 * property gives callers a surface on the bitmap, or on the printer while printing. A disabled
 * layer not named "Masonry Units" gets a surface on a small static scratch bitmap, so its drawing
 * is discarded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Utilities;

namespace Masonry.UserInterface
{
	/// <summary>
	/// A named drawing layer that draws a shared bitmap when enabled.
	/// </summary>
	public class GraphicsBuffer
    {
        private string m_sName = null;
		private Bitmap m_Bitmap;              
        private bool m_bEnabled;

        public bool m_bPrintingDrawing = false;
        public System.Drawing.Graphics m_gPrintingGraphics = null;

        public static Bitmap UnEndabledBMP = new Bitmap(10, 10);
		
		/// <summary>
		/// Creates an enabled GraphicsBuffer with the supplied name
		/// </summary>
		/// <param name="name"></param>
		/// <param name="bufferSize"></param>
		public GraphicsBuffer(string name, Size bufferSize)
		{
			try
			{
				m_bEnabled = true;
                m_sName = name;
			}			
			catch (Exception)
			{
				Console.WriteLine("Exception ");
			}
		}

		public void Dispose()
		{
		}

		public void Draw(Graphics gr)
		{
			if (m_Bitmap != null)
			{
				gr.DrawImage(m_Bitmap, 0, 0);
			}
		}

		public void Clear()
		{
            Graphics g = Graphics.FromImage(m_Bitmap);
			g.Clear(Color.Transparent);
            g.Dispose();
		}

        #region "Getters"
        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// <summary>
        /// Outside printing mode, each call returns a new Graphics that the caller must dispose. In
        /// printing mode, the page's own Graphics is returned every time.
        /// </summary>
        public Graphics Graphics
        {
            get
            {
                if (Enabled || m_sName.CompareTo("Masonry Units") == 0)
                {
                    if (m_bPrintingDrawing && m_gPrintingGraphics != null)
                        return m_gPrintingGraphics;
                    else
                        return Graphics.FromImage(m_Bitmap);
                }
                else
                    return Graphics.FromImage(UnEndabledBMP);
            }
        }

        public Bitmap SetBitmap
        {
            set { m_Bitmap = value; }
        }

        public string Name
        {
            set { m_sName = value; }
            get { return m_sName; }
        }
        #endregion

    }
}
