// Stand-in for the Office host: Microsoft.Office.Core.CommandBars of office.dll.
using System.Collections;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// The host's command bars, enumerable.
	/// </summary>
	public interface CommandBars : _CommandBars, IEnumerable
	{
	}
}
