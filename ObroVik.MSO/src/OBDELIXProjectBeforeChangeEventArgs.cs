using System;

namespace ObroVik.MSO
{
	/// <summary>
	/// Provides data for the events raised before a task, resource or assignment field changes.
	/// The Cancel value is passed back to the host.
	/// </summary>
	public class OBDELIXProjectBeforeChangeEventArgs : EventArgs
	{
		private object item;
		private object field;
		private object newValue;
		private bool cancel;

		/// <summary>
		/// Creates an instance with the values the host passed.
		/// </summary>
		/// <param name="item">The task, resource or assignment that changes.</param>
		/// <param name="field">The field that changes.</param>
		/// <param name="newValue">The new value of the field.</param>
		/// <param name="cancel">True to keep the field from changing.</param>
		public OBDELIXProjectBeforeChangeEventArgs(object item, object field, object newValue, bool cancel)
		{
			this.item = item;
			this.field = field;
			this.newValue = newValue;
			this.cancel = cancel;
		}

		#region Properties
		/// <summary>
		/// The task, resource or assignment that changes.
		/// </summary>
		public object Item
		{
			get { return item; }
		}

		/// <summary>
		/// The field that changes.
		/// </summary>
		public object Field
		{
			get { return field; }
		}

		/// <summary>
		/// The new value of the field.
		/// </summary>
		public object NewValue
		{
			get { return newValue; }
		}

		/// <summary>
		/// True to keep the field from changing.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
		#endregion Properties
	}
}
