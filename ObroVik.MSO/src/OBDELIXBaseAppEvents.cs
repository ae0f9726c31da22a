using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// ObroVik event component class that is a base one for all product specific implementations.
	/// The host Office application triggers these events while working.
	/// </summary>
	[DesignTimeVisibleAttribute(false), ToolboxItemAttribute(false), ComVisible(false)]
	abstract public class OBDELIXBaseAppEvents : Component
	{
		private System.ComponentModel.Container components = null;
		private bool	disposed = false;
		private OBDELIXAddinModule addinModule = null;

		/// <summary>
		/// Creates an instance and adds it to the specified container.  
		/// </summary>
		/// <param name="container">The container of this component.</param>
		/// <remarks>
		/// <para>
		/// You do not typically call the constructor, since the class is derived automatically at ObroVik module's compile time.
		/// </para>
		/// For more information, see <see cref="ObroVik.MSO.OBDELIXAddinModule"/>, 
		/// <see cref='ObroVik.MSO.OBDELIXBaseAppEvents.OBDELIXBaseAppEvents()'>OBDELIXBaseAppEvents constructor</see>.
		/// </remarks>
		public OBDELIXBaseAppEvents(IContainer container)
		{
			// Registering with the container ties this component's disposal to the container's.
			container.Add(this);
			InitializeComponent();
		}  

		/// <summary>
		/// Creates an instance.  
		/// </summary>
		/// <remarks>
		/// For more information, see <see cref='ObroVik.MSO.OBDELIXBaseAppEvents.OBDELIXBaseAppEvents(System.ComponentModel.IContainer)'>OBDELIXBaseAppEvents(IContainer) constructor</see>.
		/// </remarks>
		public OBDELIXBaseAppEvents()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// This container is private to the base class and nothing shown adds to it.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion Component Designer generated code

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag only makes the disposing branch run once. No resources are released here.
			if( disposing && !disposed )
			{
				disposed = true;
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Public Property PROCs
		/// <summary>
		/// The name of the class. 
		/// This property is overridden by each product specific event component implementation.
		/// </summary>
		/// <value>The name of the class. 
		/// This property is overridden by each product specific event component implementation.</value>
		/// <remarks>
		/// For more information, see <see cref="ObroVik.MSO.OBDELIXAddinModule"/>, 
		/// <see cref='ObroVik.MSO.OBDELIXBaseAppEvents.OBDELIXBaseAppEvents()'>OBDELIXBaseAppEvents constructor</see>.
		/// </remarks>
		abstract public string ClassName { get;}  
		#endregion Public Property PROCs

		#region Internal Property PROCs
		/// <summary>
		/// The instance of the ObroVik module class (<see cref="ObroVik.MSO.OBDELIXAddinModule"/>) that is hosting the component.
		/// </summary>
		/// <value>
		/// The instance of the ObroVik module class (<see cref="ObroVik.MSO.OBDELIXAddinModule"/>) that is hosting the component.
		/// </value>
		internal OBDELIXAddinModule AddinModule
		{
			// This stays null until framework code assigns it. Derived routing methods call
			// DoError through it when a handler throws.
			get{ return addinModule;}
			set{ addinModule = value;}
		}
		#endregion Internal Property PROCs
	}
}
