/*
 * Turns project-scheduling host callbacks into .NET events. Each internal Do method does nothing
 * when no handler is attached, raises its event with this component as sender, and reports any
 * handler exception to AddinModule.DoError instead of letting it reach the host. Only NewProject
 * and ProjectCalculate are plain notifications. Every other event is cancelable: the host's cancel
 * flag is wrapped in an args object and the handler's Cancel is written back through the ref
 * parameter. Field-change events use their own args type that also carries the field and the
 * proposed value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXProjectAppEvents
	/// <summary>
	/// This component raises the project-scheduling host's application events to designer-wired handlers.
	/// A handler exception is reported through AddinModule and is never passed to the host.
	/// </summary>
	[ToolboxItem(false)]
	[DesignTimeVisible(true)]
	[ComVisible(false)]
	[ToolboxBitmap(typeof(OBDELIXProjectAppEvents), "Project.bmp")]
	public class OBDELIXProjectAppEvents : OBDELIXBaseAppEvents {
		#region Host Events
		[Category("Project")]
		[Description("Occurs when a project is created.")]
		public event OBDELIXHostActiveObject_EventHandler NewProject;
		[Category("Project")]
		[Description("Occurs before a project is closed. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeClose;
		[Category("Project")]
		[Description("Occurs before a project is printed. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforePrint;
		/// <summary>
		/// Save is the one event with BeforeSave args, which also expose the host's saveAsUI value.
		/// </summary>
		[Category("Project")]
		[Description("Occurs before a project is saved. This event can be cancelled.")]
		public event OBDELIXHostBeforeSave_EventHandler ProjectBeforeSave;
		[Category("Project")]
		[Description("Occurs after a project is calculated.")]
		public event OBDELIXHostActiveObject_EventHandler ProjectCalculate;
		[Category("Task")]
		[Description("Occurs when the user enters a new task, before the task is created. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeTaskNew;
		/// <summary>
		/// The three change events use OBDELIXProjectBeforeChange_EventHandler, whose args add a
		/// field and a new value to the item and the cancel flag.
		/// </summary>
		[Category("Task")]
		[Description("Occurs when the user changes a task field, before the change is made. This event can be cancelled.")]
		public event OBDELIXProjectBeforeChange_EventHandler ProjectBeforeTaskChange;
		[Category("Task")]
		[Description("Occurs before a task is deleted. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeTaskDelete;
		[Category("Resource")]
		[Description("Occurs when the user enters a new resource, before the resource is created. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeResourceNew;
		[Category("Resource")]
		[Description("Occurs when the user changes a resource field, before the change is made. This event can be cancelled.")]
		public event OBDELIXProjectBeforeChange_EventHandler ProjectBeforeResourceChange;
		[Category("Resource")]
		[Description("Occurs before a resource is deleted. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeResourceDelete;
		[Category("Assignment")]
		[Description("Occurs when the user creates a new assignment, before it is created. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeAssignmentNew;
		[Category("Assignment")]
		[Description("Occurs when the user changes an assignment field, before the change is made. This event can be cancelled.")]
		public event OBDELIXProjectBeforeChange_EventHandler ProjectBeforeAssignmentChange;
		[Category("Assignment")]
		[Description("Occurs before an assignment is deleted. This event can be cancelled.")]
		public event OBDELIXHostBeforeAction_EventHandler ProjectBeforeAssignmentDelete;
		#endregion

		#region Support Members
		/// <summary>
		/// Assigned a new Container by InitializeComponent, which both constructors call.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Creates an instance and adds it to the container, which then disposes it along with its owner.
		/// </summary>
		public OBDELIXProjectAppEvents(System.ComponentModel.IContainer container) {container.Add(this); InitializeComponent();}

		/// <summary>
		/// Creates an instance without a designer container.
		/// </summary>
		public OBDELIXProjectAppEvents() {InitializeComponent();}

		/// <summary>
		/// Only creates the components container; it is called after the container registration in
		/// the container-taking constructor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// The key the add-in module looks this component up by when it connects the host's event sink.
		/// </summary>
		[Browsable(false)]
		public override string ClassName {get {return "Microsoft Project Events";}}
		#endregion

		#region Internal Methods
		internal void DoNewProject(object project) {
			if (this.NewProject != null) {
				try {
					// Handlers run synchronously inside the host's call, in subscription order,
					// and an exception skips the remaining handlers.
					NewProject(this, project);
				}
				catch (Exception exception) {
					// Handler failures stop here, so the host's callback returns normally after a
					// handler throws.
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The event args start from the host's cancel value; the handler's Cancel is copied back only
		/// when the handler returns normally, so after an exception the host keeps its own value.
		/// </summary>
		internal void DoProjectBeforeClose(object project, ref bool cancel) {
			if (this.ProjectBeforeClose != null) {
				try {
					// Example: cancel arrives false, a handler sets e.Cancel true, and the next
					// line returns true to the host. Several handlers share this one args object,
					// so the last to set Cancel wins.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(project, cancel);
					ProjectBeforeClose(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforePrint(object project, ref bool cancel) {
			if (this.ProjectBeforePrint != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(project, cancel);
					ProjectBeforePrint(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The host passes saveAsUI by value, so only Cancel is copied back.
		/// </summary>
		internal void DoProjectBeforeSave(object project, bool saveAsUI, ref bool cancel) {
			if (this.ProjectBeforeSave != null) {
				try {
					// saveAsUI is copied into the args for handlers to read alongside the cancel
					// flag.
					OBDELIXHostBeforeSaveEventArgs e = new OBDELIXHostBeforeSaveEventArgs(project, saveAsUI, cancel);
					ProjectBeforeSave(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectCalculate(object project) {
			if (this.ProjectCalculate != null) {
				try {
					ProjectCalculate(this, project);
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeTaskNew(object project, ref bool cancel) {
			if (this.ProjectBeforeTaskNew != null) {
				try {
					// The new-task event wraps the project, not a task object.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(project, cancel);
					ProjectBeforeTaskNew(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		/// <summary>
		/// The field and the new value are handed on as the host gave them; only Cancel is copied back.
		/// </summary>
		internal void DoProjectBeforeTaskChange(object task, object pjField, object newVal, ref bool cancel) {
			if (this.ProjectBeforeTaskChange != null) {
				try {
					// A handler sees the task, the host's field identifier and the proposed value
					// as untyped objects. Setting e.Cancel true is returned to the host, while the
					// field and value are not passed back.
					OBDELIXProjectBeforeChangeEventArgs e = new OBDELIXProjectBeforeChangeEventArgs(task, pjField, newVal, cancel);
					ProjectBeforeTaskChange(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeTaskDelete(object task, ref bool cancel) {
			if (this.ProjectBeforeTaskDelete != null) {
				try {
					// Delete events wrap the task itself rather than the project.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(task, cancel);
					ProjectBeforeTaskDelete(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeResourceNew(object project, ref bool cancel) {
			if (this.ProjectBeforeResourceNew != null) {
				try {
					// Resource creation also wraps the project, matching the task-creation method.
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(project, cancel);
					ProjectBeforeResourceNew(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeResourceChange(object resource, object pjField, object newVal, ref bool cancel) {
			if (this.ProjectBeforeResourceChange != null) {
				try {
					// Same as the task-change method, with the resource as the item.
					OBDELIXProjectBeforeChangeEventArgs e = new OBDELIXProjectBeforeChangeEventArgs(resource, pjField, newVal, cancel);
					ProjectBeforeResourceChange(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeResourceDelete(object resource, ref bool cancel) {
			if (this.ProjectBeforeResourceDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(resource, cancel);
					ProjectBeforeResourceDelete(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeAssignmentNew(object project, ref bool cancel) {
			if (this.ProjectBeforeAssignmentNew != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(project, cancel);
					ProjectBeforeAssignmentNew(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeAssignmentChange(object assignment, object pjAssignmentField, object newVal, ref bool cancel) {
			if (this.ProjectBeforeAssignmentChange != null) {
				try {
					// The assignment field parameter fills the same field slot as pjField in the
					// task and resource versions.
					OBDELIXProjectBeforeChangeEventArgs e = new OBDELIXProjectBeforeChangeEventArgs(assignment, pjAssignmentField, newVal, cancel);
					ProjectBeforeAssignmentChange(this, e);
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}

		internal void DoProjectBeforeAssignmentDelete(object assignment, ref bool cancel) {
			if (this.ProjectBeforeAssignmentDelete != null) {
				try {
					OBDELIXHostBeforeActionEventArgs e = new OBDELIXHostBeforeActionEventArgs(assignment, cancel);
					ProjectBeforeAssignmentDelete(this, e);
					// With no subscriber at all, the host's flag is returned unchanged.
					cancel = e.Cancel;
				}
				catch (Exception exception) {
					this.AddinModule.DoError(exception);
				}
			}
		}
		#endregion
	}
	#endregion
}
