using System.Drawing.Drawing2D;

namespace EquationCore
{
	/// <summary>
	/// The drawing surface an equation is painted on; implemented by GraphicsWrapper.CGraphicsWrapper.
	/// </summary>
	public interface IGraphicsWrapper
	{
		/// <summary>
		/// The smoothing mode of the surface.
		/// </summary>
		SmoothingMode SmoothingMode { get; set; }
	}
}
