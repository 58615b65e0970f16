using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace ModelingAddIns
{
	/// <summary>
	/// An EventArgs for a document event.
	/// </summary>
	public class DocumentEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of a DocumentEventArgs object.
		/// </summary>
		/// <param name="rdt">An IVsRunningDocumentTable.</param>
		/// <param name="docCookie">A System.UInt32.</param>
		public DocumentEventArgs(IVsRunningDocumentTable rdt, uint docCookie)
			: base()
		{
			if (rdt == null) throw new ArgumentNullException("rdt");
			// The nil cookie identifies no running document, so it is rejected.
			if (docCookie == Microsoft.VisualStudio.VSConstants.VSCOOKIE_NIL) throw new ArgumentOutOfRangeException("docCookie");

			m_rdt = rdt;
			m_docCookie = docCookie;
		}
		private IVsRunningDocumentTable m_rdt;
		private uint m_docCookie;
		private object m_docData;

		/// <summary>
		/// Gets the document cookie.
		/// </summary>
		public uint DocCookie
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_docCookie; }
		}

		/// <summary>
		/// Gets the document data.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public object DocData
		{
			[System.Diagnostics.DebuggerStepThrough]
			get 
			{
				// The object is looked up once and cached. If the lookup fails, the value stays
				// null and is looked up again on the next access.
				if (m_docData == null)
				{
					uint flags;
					uint readLocks, editLocks;
					string name;
					IVsHierarchy hierarchy;
					uint itemId;
					IntPtr docData = IntPtr.Zero;
					try
					{
						if (Microsoft.VisualStudio.ErrorHandler.Succeeded(m_rdt.GetDocumentInfo(m_docCookie, out flags, out readLocks, out editLocks, out name, out hierarchy, out itemId, out docData)))
						{
							m_docData = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(docData);
						}
					}
					finally
					{
						// GetDocumentInfo returns an IUnknown that carries a reference.
						// GetObjectForIUnknown takes its own reference, so this one is released
						// here even when the call fails.
						if (docData != IntPtr.Zero)
							System.Runtime.InteropServices.Marshal.Release(docData);
					}
				}
				return m_docData; 
			}
		}
	}
}
