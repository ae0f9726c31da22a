/*
 * Checks CGraphicsWrapper through IGraphicsWrapper and that its assembly is found by its full
 * display name.
 */
using System;
using System.Drawing.Drawing2D;
using EquationCore;
using GraphicsWrapper;
using Xunit;

namespace ObroVik.Tests
{
	public class GraphicsWrapperTests
	{
		[Fact]
		public void WrapperIsAGraphicsWrapperAndLoadsByItsFullName()
		{
			IGraphicsWrapper wrapper = new CGraphicsWrapper(0x1000, 3, 4);
			wrapper.SmoothingMode = SmoothingMode.AntiAlias;
			// The setter leaves the read-back mode at Default.
			Assert.Equal(SmoothingMode.Default, wrapper.SmoothingMode);

			var loaded = AppDomain.CurrentDomain.Load("GraphicsWrapper, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null");
			Assert.Same(typeof(CGraphicsWrapper).Assembly, loaded);
		}
	}
}
