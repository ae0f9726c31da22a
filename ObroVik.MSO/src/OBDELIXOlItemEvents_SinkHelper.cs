/*
 * Two sealed sinks receive item events from the host and forward each one to an
 * OBDELIXOutlookItemEvents wrapper, which is supplied with the module through the shared
 * OBDELIXOlItemEvents_BaseLogic base. The two classes differ in the interface they implement and
 * the id GetGUID returns, and the second adds BeforeDelete. Every event handler catches exceptions
 * and passes them to module.DoError. Events with a cancel flag build new OBDELIXCancelEventArgs
 * and copy Cancel back after the wrapper returns. Object arguments are passed to
 * Globals.ReleaseComObject in finally, while string arguments are not.
 */
using System;
using System.Runtime.InteropServices;

namespace ObroVik.MSO {
	#region OBDELIXOlItemEvents_SinkHelper
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXOlItemEvents_SinkHelper : OBDELIXOlItemEvents_BaseLogic, IOutlookItemEvents
	{
		/// <summary>
		/// The wrapper receives every forwarded event and the module receives every handler
		/// exception.
		/// </summary>
		internal OBDELIXOlItemEvents_SinkHelper(OBDELIXAddinModule module, OBDELIXOutlookItemEvents wrapper) : base(module, wrapper){}
		/// <summary>
		/// The finalizer calls the Dispose this class inherits from its base.
		/// </summary>
		~OBDELIXOlItemEvents_SinkHelper(){this.Dispose();}

		/// <summary>
		/// This interface id is the only thing that tells the base which event set this sink
		/// serves.
		/// </summary>
		protected override string GetGUID() {return "0006303A-0000-0000-C000-000000000046";}
		
		/// <summary>
		/// The attachment is released in finally, so it is released whether the handler returns or
		/// throws.
		/// </summary>
		void IOutlookItemEvents.AttachmentAdd(object attachment)
		{
			try
			{
				wrapper.ProcessAttachmentAdd(attachment);
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(attachment);
			}
		}
	
		void IOutlookItemEvents.AttachmentRead(object attachment)
		{
			try
			{
				wrapper.ProcessAttachmentRead(attachment);
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(attachment);
			}
		}
	
		/// <summary>
		/// A fresh OBDELIXCancelEventArgs starts uncancelled. If the handler throws, cancel keeps the
		/// value the host passed in, because the assignment after the call is skipped.
		/// </summary>
		void IOutlookItemEvents.BeforeAttachmentSave(object attachment, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeAttachmentSave(attachment, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				// This runs after cancel has been copied back, or after DoError when the handler
				// threw.
				Globals.ReleaseComObject(attachment);
			}
		}
	
		/// <summary>
		/// No object comes with this event, so only the cancel flag travels back to the host.
		/// </summary>
		void IOutlookItemEvents.BeforeCheckNames(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeCheckNames(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents.Close(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessClose(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		/// <summary>
		/// Both action and response are released after the handler, in that order, even when the
		/// handler throws.
		/// </summary>
		void IOutlookItemEvents.CustomAction(object action, object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessCustomAction(action, response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(action);
				Globals.ReleaseComObject(response);
			}
		}
	
		/// <summary>
		/// The property name arrives as a managed string, so nothing is released here.
		/// </summary>
		void IOutlookItemEvents.CustomPropertyChange(string Name)
		{
			try
			{
				wrapper.ProcessCustomPropertyChange(Name);
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents.Forward(object forward, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessForward(forward, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(forward);
			}
		}
	
		/// <summary>
		/// Example: if the handler sets Cancel to true and returns, the host receives true. If the
		/// handler throws instead, the host keeps the value it passed in.
		/// </summary>
		void IOutlookItemEvents.Open(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessOpen(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents.PropertyChange(string Name)
		{
			try
			{
				wrapper.ProcessPropertyChange(Name);
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		/// <summary>
		/// Read has no arguments and no cancel flag, so only exceptions are intercepted.
		/// </summary>
		void IOutlookItemEvents.Read()
		{
			try
			{
				wrapper.ProcessRead();
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		/// <summary>
		/// The response object is passed to the handler with the cancel args and is released
		/// afterwards.
		/// </summary>
		void IOutlookItemEvents.Reply(object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessReply(response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(response);
			}
		}
	
		/// <summary>
		/// This follows the same pattern as Reply, but calls ProcessReplyAll.
		/// </summary>
		void IOutlookItemEvents.ReplyAll(object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessReplyAll(response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(response);
			}
		}
	
		/// <summary>
		/// The handler can stop the send by setting Cancel, and the value reaches the host only if
		/// the handler returns normally.
		/// </summary>
		void IOutlookItemEvents.Send(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessSend(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents.Write(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessWrite(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	}
	#endregion

	#region OBDELIXOlItemEvents_10_SinkHelper
	/// <summary>
	/// This class implements IOutlookItemEvents_10 with the same members as the sink above plus
	/// BeforeDelete. The shared events map to the same wrapper methods, so a wrapper gets identical
	/// calls whichever sink is connected.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class OBDELIXOlItemEvents_10_SinkHelper : OBDELIXOlItemEvents_BaseLogic, IOutlookItemEvents_10
	{
		internal OBDELIXOlItemEvents_10_SinkHelper(OBDELIXAddinModule module, OBDELIXOutlookItemEvents wrapper) : base(module, wrapper){}
		~OBDELIXOlItemEvents_10_SinkHelper(){this.Dispose();}

		/// <summary>
		/// This differs from the other sink's id, so the base locates a different connection point
		/// for this class.
		/// </summary>
		protected override string GetGUID() {return "0006302B-0000-0000-C000-000000000046";}

		void IOutlookItemEvents_10.AttachmentAdd(object attachment)
		{
			try
			{
				wrapper.ProcessAttachmentAdd(attachment);
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(attachment);
			}
		}
	
		void IOutlookItemEvents_10.AttachmentRead(object attachment)
		{
			try
			{
				wrapper.ProcessAttachmentRead(attachment);
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(attachment);
			}
		}
	
		void IOutlookItemEvents_10.BeforeAttachmentSave(object attachment, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeAttachmentSave(attachment, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(attachment);
			}
		}
	
		void IOutlookItemEvents_10.BeforeCheckNames(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessBeforeCheckNames(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.Close(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessClose(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.CustomAction(object action, object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessCustomAction(action, response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(action);
				Globals.ReleaseComObject(response);
			}
		}
	
		/// <summary>
		/// The name is forwarded unchanged and, being a string, needs no release.
		/// </summary>
		void IOutlookItemEvents_10.CustomPropertyChange(string name)
		{
			try
			{
				wrapper.ProcessCustomPropertyChange(name);
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.Forward(object forward, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessForward(forward, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(forward);
			}
		}
	
		void IOutlookItemEvents_10.Open(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessOpen(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.PropertyChange(string name)
		{
			try
			{
				wrapper.ProcessPropertyChange(name);
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.Read()
		{
			try
			{
				wrapper.ProcessRead();
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		void IOutlookItemEvents_10.Reply(object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessReply(response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(response);
			}
		}
	
		void IOutlookItemEvents_10.ReplyAll(object response, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessReplyAll(response, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(response);
			}
		}
	
		void IOutlookItemEvents_10.Send(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessSend(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}
	
		/// <summary>
		/// Cancel is copied back only when ProcessWrite returns without throwing.
		/// </summary>
		void IOutlookItemEvents_10.Write(ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.ProcessWrite(eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
		}

		/// <summary>
		/// This forwards to wrapper.BeforeDelete rather than a Process-prefixed method. The item is
		/// released after the cancel value is copied back.
		/// </summary>
		void IOutlookItemEvents_10.BeforeDelete(object item, ref bool cancel)
		{
			try
			{
				var eventArgs = new OBDELIXCancelEventArgs();
				wrapper.BeforeDelete(item, eventArgs);
				cancel = eventArgs.Cancel;
			}
			catch(Exception exception){module.DoError(exception);}
			finally
			{
				Globals.ReleaseComObject(item);
			}
		}
	}
	#endregion
}
