using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.MSO
{
	/// <summary>
	/// Serves as the base class for <see cref="ObroVik.MSO.OBDELIXCommandBarAdvancedControl"/>'s behind object adapters.
	/// ObroVik auto-generates a derived class for each <see cref="ObroVik.MSO.OBDELIXCommandBarAdvancedControl"/>.
	/// You can access your class through the 'Control.ObdelixAdapter' property of a <see cref="ObroVik.MSO.OBDELIXCommandBarAdvancedControl"/>.
	/// </summary> 
	/// 
	/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//class/*'/>
	[ToolboxItemAttribute(false), DesignTimeVisibleAttribute(false), ComVisible(false)]
	abstract public class OBDELIXAbstractControlAdapter : Component
	{
		private bool		disposed = false;
		private	OBDELIXCommandBarAdvancedControl owner = null;

		/// <summary>
		/// Called when you need an instance of a control this add-in part hosts within an Microsoft Outlook application.
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <returns>
		/// <para>To implement an extensibility module, you need to wrap the System.Windows.Forms.Control class
		/// and return an instance of that wrapper.</para>
		/// </returns>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="GetActiveInstance"]/*'/>
		/// 
		protected abstract Control GetActiveInstance();
		/// <summary>
		/// Called when you need an instance of a control to dock within this add-in's host Microsoft Outlook form.
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <returns>
		/// <para>To implement an extensibility module, you need to wrap the System.Windows.Forms.Control class and return an instance of that wrapper.</para>
		/// </returns>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="CreateInstance"]/*'/>
		/// 
		protected abstract object CreateInstance();
		/// <summary>
		/// Raised by an ObroVik NewExplorer event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="NewExplorer"]/*'/>
		/// 
		protected abstract void NewExplorer(object dispObj);
		/// <summary>
		/// Raised by an ObroVik ExplorerActivate event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="ExplorerActivate"]/*'/>
		/// 
		protected abstract void ExplorerActivate(object dispObj);
		/// <summary>
		/// Raised by an ObroVik ExplorerClose event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="ExplorerClose"]/*'/>
		/// 
		protected abstract void ExplorerClose(object dispObj);
		/// <summary>
		/// Raised by an ObroVik NewInspector event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="NewInspector"]/*'/>
		/// 
		protected abstract void NewInspector(object dispObj);
		/// <summary>
		/// Raised by an ObroVik InspectorActivate event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="InspectorActivate"]/*'/>
		/// 
		protected abstract void InspectorActivate(object dispObj);
		/// <summary>
		/// Raised by an ObroVik InspectorClose event. 
		/// This method is overridden by the ObroVik auto-generated part.
		/// </summary>
		/// <param name="dispObj">A pointer to the ObroVik auto-generated module object.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//method[@name="InspectorClose"]/*'/>
		/// 
		protected abstract void InspectorClose(object dispObj);

		/// <summary>
		/// The constructor creates an instance of the class as well as components within it. You do not typically call the constructor,
		/// since the class is derived automatically at ObroVik part compile time.
		/// </summary>
		/// <param name="owner">The <see cref="ObroVik.MSO.OBDELIXCommandBarAdvancedControl"/> component that represents a host for your ActiveX control.</param>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//class/*'/>
		/// 
		public OBDELIXAbstractControlAdapter (OBDELIXCommandBarAdvancedControl owner)
		{
			// Only this constructor sets owner. Adapters built with the other two constructors
			// keep owner null, so Owner returns null and AddinModule throws a
			// NullReferenceException when read.
			this.owner = owner;
			InitializeComponent();
		}  

		/// <summary>
		/// Creates an instance and adds it to the specified container.  
		/// </summary>
		/// <param name="container">The container of this component.</param>
		/// <remarks>
		/// <para>
		/// You do not typically call the constructor, since the class is derived automatically at ObroVik module's compile time.
		/// </para>
		/// For more information, see <see cref="ObroVik.MSO.OBDELIXCommandBarAdvancedControl"/>, 
		/// <see cref='ObroVik.MSO.OBDELIXAbstractControlAdapter.OBDELIXAbstractControlAdapter()'>OBDELIXAbstractControlAdapter constructor</see>.
		/// </remarks>
		public OBDELIXAbstractControlAdapter (IContainer container)
		{
			// Adding to the container means disposing the container also disposes this adapter. A
			// null container throws here, before InitializeComponent runs.
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Creates an instance.  
		/// </summary>
		/// <remarks>
		/// For more information, see <see cref='ObroVik.MSO.OBDELIXAbstractControlAdapter.OBDELIXAbstractControlAdapter(System.ComponentModel.IContainer)'>OBDELIXAbstractControlAdapter(IContainer) constructor</see>.
		/// </remarks>
		public OBDELIXAbstractControlAdapter()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// This is intentionally empty. It keeps all three constructors on the same initialization
		/// path.
		/// </summary>
		private void InitializeComponent()
		{
			// do nothing here ...
		}
		#endregion Component Designer generated code

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag only tracks the first disposing call, and this class releases nothing
			// itself. base.Dispose still runs on every call, including from finalization.
			if( disposing && !disposed )
			{
                disposed = true;
			}
			base.Dispose( disposing );
		}
		#endregion Dispose

		#region Property PROCs
		/// <summary>
		/// Use the OBDELIXCommandBarAdvancedControl.Control.ObdelixAdapter.Owner property to get the OBDELIXCommandBarAdvancedControl that generated the adapter object.
		/// </summary>
		/// <value><para>Use the Owner property to get the OBDELIXCommandBarAdvancedControl that generated the adapter object.</para></value>
		/// 
		/// <include file='..\..\..\Doc_XmlComments\OBDELIXAbstractControlAdapter.xml' path='//property[@name="Owner"]/*'/>
		[Browsable(false)]
		public OBDELIXCommandBarAdvancedControl Owner 
		{
			get
			{
				return owner;
			}
		}
		/// <summary>
		/// The type of the module that is hosting the component.
		/// Internal property used by the ObroVik Framework, its value never changes.
		/// </summary>
		/// <value>
		/// The type of the module that is hosting the component.
		/// Internal property used by the ObroVik Framework, its value never changes.
		/// </value>
		protected OBDELIXAddinModule AddinModule
		{
			get
			{
				// This dereferences owner without a null check, so it only works for adapters
				// created through the owner constructor.
				return owner.AddinModule;
			}
		}

		/// <summary>
		/// The type of the Microsoft Office host application.
		/// </summary>
		/// <value>
		/// The type of the Microsoft Office host application.
		/// </value>
		protected virtual OBDELIXOfficeHostApp HostType
		{
			// The default is ohaUnknown. Derived adapters override this to report their host, and
			// GetHostType reads the value through here.
			get { return OBDELIXOfficeHostApp.ohaUnknown; }
		}
		#endregion

		#region Internal methods
		/// <summary>
		/// The internal Do* wrappers let framework code in this assembly reach the protected
		/// abstract members. Each forwards unchanged, so an exception from a generated override
		/// reaches the caller.
		/// </summary>
		internal Control DoGetActiveInstance () 
		{
			return GetActiveInstance ();
		}
		
		internal object DoCreateInstance ()
		{
			return CreateInstance ();
		}

		/// <summary>
		/// dispObj is passed exactly as received, with no null check at this level.
		/// </summary>
		internal void DoNewExplorer(object dispObj)
		{
			NewExplorer(dispObj);
		}

		internal void DoExplorerActivate(object dispObj)
		{
			ExplorerActivate(dispObj);
		}

		internal void DoExplorerClose(object dispObj)
		{
			ExplorerClose(dispObj);
		}

		internal void DoNewInspector(object dispObj)
		{
			NewInspector(dispObj);
		}

		internal void DoInspectorActivate(object dispObj)
		{
			InspectorActivate(dispObj);
		}

		internal void DoInspectorClose(object dispObj)
		{
			InspectorClose(dispObj);
		}

		internal OBDELIXOfficeHostApp GetHostType()
		{
			return HostType;
		}
		#endregion Internal methods
	}
}
