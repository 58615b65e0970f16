/*
 * Tests how DocumentEventArgs turns a running-document-table cookie into its document, using a
 * mocked table, and which arguments its constructor rejects.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Moq;
using Xunit;

namespace ModelingAddIns.Tests
{
    public sealed class DocumentEventArgsTests
    {
        [Fact]
        public void DocDataIsTheDocumentOfTheCookieOrNull()
        {
            object document = new object();
            IntPtr unknown = Marshal.GetIUnknownForObject(document), none = IntPtr.Zero;
            uint u;
            string s;
            IVsHierarchy h;
            Mock<IVsRunningDocumentTable> rdt = new Mock<IVsRunningDocumentTable>();
            // Moq hands back the out values captured at setup. Cookie 1 succeeds with the IUnknown
            // of document, and cookie 2 fails with a null pointer.
            rdt.Setup(r => r.GetDocumentInfo(1, out u, out u, out u, out s, out h, out u, out unknown)).Returns(VSConstants.S_OK);
            rdt.Setup(r => r.GetDocumentInfo(2, out u, out u, out u, out s, out h, out u, out none)).Returns(VSConstants.E_FAIL);
            Assert.Same(document, new DocumentEventArgs(rdt.Object, 1).DocData);
            Assert.Null(new DocumentEventArgs(rdt.Object, 2).DocData);
        }

        [Fact]
        public void NullTableOrZeroCookieIsRefused()
        {
            Assert.Throws<ArgumentNullException>(() => new DocumentEventArgs(null, 1));
            // A zero cookie is rejected even though the mocked table is valid.
            Assert.Throws<ArgumentOutOfRangeException>(() => new DocumentEventArgs(new Mock<IVsRunningDocumentTable>().Object, 0));
        }
    }
}
