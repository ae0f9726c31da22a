using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace ObroVik.MSO
{
	/// <summary>
	/// The additional modules of an add-in module (its Modules property). Each item knows its
	/// collection while it is in it, and takes itself out when it is disposed.
	/// </summary>
	[ComVisible(false)]
	public sealed class OBDELIXAddinAdditionalModuleCollection : CollectionBase, IDisposable
	{
		private OBDELIXAddinModule owner = null;

		/// <summary>
		/// Creates the collection of the given add-in module.
		/// </summary>
		/// <param name="owner">The add-in module that owns the collection.</param>
		public OBDELIXAddinAdditionalModuleCollection(OBDELIXAddinModule owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// The add-in module that owns the collection.
		/// </summary>
		public OBDELIXAddinModule Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Returns the item at the given index.
		/// </summary>
		public OBDELIXAddinAdditionalModuleItem this[int index]
		{
			get { return (OBDELIXAddinAdditionalModuleItem)List[index]; }
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <returns>The index of the item.</returns>
		public int Add(OBDELIXAddinAdditionalModuleItem item)
		{
			return List.Add(item);
		}

		/// <summary>
		/// Removes an item from the collection; an item that is not in it is ignored.
		/// </summary>
		public void Remove(OBDELIXAddinAdditionalModuleItem item)
		{
			if (List.Contains(item))
				List.Remove(item);
		}

		/// <summary>
		/// Disposes every item (and so the module each one holds) and empties the collection.
		/// </summary>
		public void Dispose()
		{
			// A copy, as each item removes itself from the list when it is disposed.
			foreach (OBDELIXAddinAdditionalModuleItem item in new ArrayList(InnerList))
				item.Dispose();
			InnerList.Clear();
		}

		/// <summary>
		/// Links an added item to this collection.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			((OBDELIXAddinAdditionalModuleItem)value).SetCollection(this);
		}

		/// <summary>
		/// Unlinks a removed item from this collection.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			((OBDELIXAddinAdditionalModuleItem)value).SetCollection(null);
		}
	}
}
