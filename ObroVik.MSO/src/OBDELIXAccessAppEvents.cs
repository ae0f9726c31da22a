using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// Represents Microsoft Access application events. For more information, see <see cref="ObroVik.MSO.OBDELIXAddinModule"/>, 
	/// <see href="ObroVikAppEvents_ovr.htm">Working with Application Events in ObroVik - Overview</see>.
	/// </summary>
	/// <example>
	/// The example demonstrates how to use an OBDELIXMicrosoftAccessEvents event component. 
	/// Note that AddImproveMenuAfterStartup procedure is called on Microsoft Access initialization from the module folder, 
	/// ImproveOfficeAppFunctionalityExample1Click procedure handles the OBDELIXCommandBarButton#Click event.
	/// For this example, also see an ObroVik event component class - 
	/// <see cref="ObroVik.MSO.OBDELIXAccessAppEvents">OBDELIXAccessAppEvents</see>.
	/// <note type="caution">
	/// To hide all the code statements that come from the ObroVik Framework in general, and from modules 
	/// in particular, ufew all the methods or ufew all the members (pictures below are a part of them).
	/// <para>
	/// To eventViz this example in the VS.NET code editor, copy a procedure body to your add-in module.
	/// Do not forget to create and connect OBDELIXCommandBarButton1 to ImproveOfficeAppFunctionalityExample1Click
	/// </para>
	/// </note>
	/// <code lang="cs"><include file='..\..\..\VisualBasicCSharpGen\CSharp\Outlook.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
	/// <code lang="vb"><include file='..\..\..\VisualBasicCSharpGen\VisualBasic.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
	/// <b>Project | Show All Files</b>
	/// <para>
	/// <img src="OBDELIXMicrosoftAccessEvents_ExpandAll.png"/>
	/// </para>
	/// The image depicts the added event handling procedure that is spied on the Add-in Designer surface by example
	/// <para>
	/// <img src="OBDELIXAccessAppEvents_ovr_.png"/>
	/// </para>
	/// </example>
	[ToolboxBitmapAttribute(typeof(OBDELIXAccessAppEvents), "Access.bmp")]
	[DesignTimeVisibleAttribute(true), ToolboxItemAttribute(false), ComVisible(false)]
	public class OBDELIXAccessAppEvents : OBDELIXBaseAppEvents
	{
		/// <summary>
		/// Occurs when a database is opened.
		/// </summary>
		/// <remarks>
		/// For more information on how to use this event, 
		/// see the ObroVikAppEvents_example_VBNet.htm example file in the Example subfolder of this ObroVik installation folder.
		/// </remarks>
		/// <example>
		/// The example demonstrates how to use an OBDELIXMicrosoftAccessEvents event component. 
		/// Note that AddImproveMenuAfterStartup procedure is called on Microsoft Access initialization from the module folder, 
		/// ImproveOfficeAppFunctionalityExample1Click procedure handles the OBDELIXCommandBarButton#Click event.
		/// For this example, also see an ObroVik event component class - 
		/// <see cref="ObroVik.MSO.OBDELIXAccessAppEvents">OBDELIXAccessAppEvents</see>.
		/// <note type="caution">
		/// To hide all the code statements that come from the ObroVik Framework in general, and from modules 
		/// in particular, ufew all the methods or ufew all the members (pictures below are a part of them).
		/// <para>
		/// To eventViz this example in the VS.NET code editor, copy a procedure body to your add-in module.
		/// Do not forget to create and connect OBDELIXCommandBarButton1 to ImproveOfficeAppFunctionalityExample1Click
		/// </para>
		/// </note>
		/// <para>
		/// <code lang="cs"><include file='..\..\..\VisualBasicCSharpGen\CSharp\Outlook.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// <code lang="vb"><include file='..\..\..\VisualBasicCSharpGen\VisualBasic.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// </para>
		/// <b>Project | Show All Files</b>
		/// <para>
		/// <img src="OBDELIXMicrosoftAccessEvents_ExpandAll.png"/>
		/// </para>
		/// The image depicts the added event handling procedure that is spied on the Add-in Designer surface by example
		/// <para>
		/// <img src="OBDELIXAccessAppEvents_ovr_.png"/>
		/// </para>
		/// </example>
		[Description("Occurs when a database is opened.")]
		[Category("Application")]
		public event System.EventHandler OpenDatabase;
		/// <summary>
		/// Occurs when a database is closed.
		/// </summary>
		/// <remarks>
		/// For more information on how to use this event, 
		/// see the ObroVikAppEvents_example_VBNet.htm example file in the Example subfolder of this ObroVik installation folder.
		/// </remarks>
		/// <example>
		/// The example demonstrates how to use an OBDELIXMicrosoftAccessEvents event component. Note that AddImproveMenuAfterStartup procedure is called on Microsoft Access initialization from the module folder, ImproveOfficeAppFunctionalityExample1Click procedure handles the OBDELIXCommandBarButton#Click event.
		/// For this example, also see an ObroVik event component class - <see cref="ObroVik.MSO.OBDELIXAccessAppEvents">OBDELIXAccessAppEvents</see>.
		/// <note type="caution">
		/// To hide all the code statements that come from the ObroVik Framework in general, and from modules 
		/// in particular, ufew all the methods or ufew all the members (pictures below are a part of them).
		/// <para>
		/// To eventViz this example in the VS.NET code editor, copy a procedure body to your add-in module.
		/// Do not forget to create and connect OBDELIXCommandBarButton1 to ImproveOfficeAppFunctionalityExample1Click
		/// </para>
		/// </note>
		/// <para>
		/// <code lang="cs"><include file='..\..\..\VisualBasicCSharpGen\CSharp\Outlook.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// <code lang="vb"><include file='..\..\..\VisualBasicCSharpGen\VisualBasic.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// </para>
		/// <b>Project | Show All Files</b>
		/// <para>
		/// <img src="OBDELIXMicrosoftAccessEvents_ExpandAll.png"/>
		/// </para>
		/// The image depicts the added event handling procedure that is spied on the Add-in Designer surface by example
		/// <para>
		/// <img src="OBDELIXAccessAppEvents_ovr_.png"/>
		/// </para>
		/// </example>
		[Category("Application")]
		[Description("Occurs when a database is closed.")]
		public event System.EventHandler CloseDatabase;
		/// <summary>
		/// Occurs when the user manipulates UI.
		/// </summary>
		/// <remarks>
		/// For more information on how to use this event, 
		/// see the ObroVikAppEvents_example_VBNet.htm example file in the Example subfolder of this ObroVik installation folder.
		/// </remarks>
		/// <example>
		/// The example demonstrates how to use an OBDELIXMicrosoftAccessEvents event component. Note that AddImproveMenuAfterStartup procedure is called on Microsoft Access initialization from the module folder, ImproveOfficeAppFunctionalityExample1Click procedure handles the OBDELIXCommandBarButton#Click event.
		/// For this example, also see an ObroVik event component class - <see cref="ObroVik.MSO.OBDELIXAccessAppEvents">OBDELIXAccessAppEvents</see>.
		/// <note type="caution">
		/// To hide all the code statements that come from the ObroVik Framework in general, and from modules 
		/// in particular, ufew all the methods or ufew all the members (pictures below are a part of them).
		/// <para>
		/// To eventViz this example in the VS.NET code editor, copy a procedure body to your add-in module.
		/// Do not forget to create and connect OBDELIXCommandBarButton1 to ImproveOfficeAppFunctionalityExample1Click
		/// </para>
		/// </note>
		/// <para>
		/// <code lang="cs"><include file='..\..\..\VisualBasicCSharpGen\CSharp\Outlook.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// <code lang="vb"><include file='..\..\..\VisualBasicCSharpGen\VisualBasic.cs' path='//event[@id="OBDELIXMicrosoftAccessEvents"]/*'/></code>
		/// </para>
		/// <b>Project | Show All Files</b>
		/// <para>
		/// <img src="OBDELIXMicrosoftAccessEvents_ExpandAll.png"/>
		/// </para>
		/// The image depicts the added event handling procedure that is spied on the Add-in Designer surface by example
		/// <para>
		/// <img src="OBDELIXAccessAppEvents_ovr_.png"/>
		/// </para>
		/// </example>
		[Category("Application")]
		[Description("Occurs when the user manipulates UI.")]
		public event global::ObroVik.MSO.OBDELIXAccessObjectChanged_EventHandler CurrentObjectChanged;
		/// <summary>
		/// Occurs when the internal timer interval has elapsed.
		/// </summary>
		/// <remarks>
		/// For more information on how to use this event, 
		/// see the ObroVikAppEvents_example_VBNet.htm example file in the Example subfolder of this ObroVik installation folder.
		/// </remarks>
		[Category("Application")]
		[Description("Occurs when the internal timer interval has elapsed.")]
		public event System.EventHandler AccessIdle;

		#region Events routing
		internal void DoOpenDatabase()
		{
			// The null check skips the call when nothing is subscribed. Handlers run inside try,
			// so a subscriber's exception goes to AddinModule.DoError instead of back into the
			// host. Subscribers after the throwing one in the multicast list are not called.
			if(OpenDatabase != null)
			{
				try
				{
					OpenDatabase(this, EventArgs.Empty);
				}
				catch(Exception ex)
				{
					// If AddinModule was never assigned, this line throws NullReferenceException
					// and that exception leaves the catch block.
					this.AddinModule.DoError(ex);
				}
			}
		}

		internal void DoCloseDatabase()
		{
			if(CloseDatabase != null)
			{
				try
				{
					CloseDatabase(this, EventArgs.Empty);
				}
				catch(Exception ex)
				{
					this.AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// name, objType and objState are forwarded to handlers unchanged, with no validation.
		/// </summary>
		internal void DoCurrentObjectChanged(string name, OBDELIXAcObjectType objType, OBDELIXAcObjectState objState)
		{
			if(CurrentObjectChanged != null)
			{
				try
				{
					CurrentObjectChanged(this, name, objType, objState);
				}
				catch(Exception ex)
				{
					this.AddinModule.DoError(ex);
				}
			}
		}

		/// <summary>
		/// This follows the same pattern as DoOpenDatabase: it is skipped without subscribers and
		/// handler exceptions are routed to DoError.
		/// </summary>
		internal void DoAccessIdle()
		{
			if(AccessIdle != null)
			{
				try
				{
					AccessIdle(this, EventArgs.Empty);
				}
				catch(Exception ex)
				{
					this.AddinModule.DoError(ex);
				}
			}
		}
		#endregion Events routing

		/// <summary>
		/// This field is separate from the base class's private components field, so each instance
		/// ends up holding two containers: one from each InitializeComponent.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the specified container.  
		/// </summary>
		/// <param name="container">The component container of this component.</param>
		/// <remarks>
		/// <para>
		/// You do not typically call the constructor, since the class is derived automatically at ObroVik module's compile time.
		/// </para>
		/// For more information, see <see cref="ObroVik.MSO.OBDELIXAddinModule"/>, 
		/// <see cref='ObroVik.MSO.OBDELIXAccessAppEvents.OBDELIXAccessAppEvents()'>OBDELIXAccessAppEvents constructor</see>.
		/// </remarks>
		public OBDELIXAccessAppEvents(IContainer container)
		{
			// The implicit base() call runs the base parameterless constructor first, so the
			// component is added to the container only once, here.
			container.Add(this);
			InitializeComponent();
		}
		
		/// <summary>
		/// Creates an instance.  
		/// </summary>
		/// <remarks>
		/// For more information, see <see cref='ObroVik.MSO.OBDELIXAccessAppEvents.OBDELIXAccessAppEvents(System.ComponentModel.IContainer)'>OBDELIXAccessAppEvents(IContainer) constructor</see>.
		/// </remarks>
		public OBDELIXAccessAppEvents()
		{
			// The base constructor has already run its own InitializeComponent before this line.
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion Component Designer generated code

		#region Public Property PROCs
		/// <summary>
		/// The name of the class. 
		/// This property is overridden by each product specific event component implementation.
		/// </summary>
		/// <value>The name of the class.</value>
		/// <remarks>
		/// For more information, see <see cref="ObroVik.MSO.OBDELIXAddinModule"/>, 
		/// <see cref='ObroVik.MSO.OBDELIXAccessAppEvents.OBDELIXAccessAppEvents()'>OBDELIXAccessAppEvents constructor</see>.
		/// </remarks>
		[Browsable(false)]
		public override string ClassName
		{
			// This is a fixed display name used to identify the event component.
			get{ return "Microsoft Access Events";}
		}

		#endregion Public Property PROCs
	}
}
