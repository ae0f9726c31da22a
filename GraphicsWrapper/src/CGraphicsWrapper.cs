/*
 * Holds a device-context pointer with x/y shifts, and converts pen and solid-brush colors from
 * ARGB to 0x00BBGGRR integers, dropping alpha.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EquationCore;
using System.Security;
using System.Security.Permissions;
using Microsoft.VisualC;
namespace GraphicsWrapper
{
    public class CGraphicsWrapper : IGraphicsWrapper
    {
        private unsafe CDC* pDC;
        private int shiftx, shifty;

        private uint getBrushColor(Brush brush)
        {
            // Only solid brushes have a single color; other brushes yield 0.
            if (brush as SolidBrush != null)
            {
                int color = (brush as SolidBrush).Color.ToArgb();
                // Reorders bytes, e.g. red 0xFFFF0000 becomes 0x000000FF.
                return (uint)((((color >> 8) & 0xff) | ((color & 0xff) << 8)) << 8) | (uint)(color >> 16 & 0xff);
            }
            else
                return 0;
        }
        private uint getPenColor(Pen pen)
        {
            int color = pen.Color.ToArgb();
            return (uint)((((color >> 8) & 0xff) | ((color & 0xff) << 8)) << 8) | (uint)(color >> 16 & 0xff);
        }
        public unsafe CGraphicsWrapper(int _pDC, int _shiftx, int _shifty)
        {
            // The integer is reinterpreted as the device-context address.
            pDC = (CDC*)_pDC;
            shiftx = _shiftx;
            shifty = _shifty;
        }

        /// <summary>
        /// Reads always return Default; assignments are ignored.
        /// </summary>
        public virtual SmoothingMode SmoothingMode { get => SmoothingMode.Default; set { } }
    }
}
