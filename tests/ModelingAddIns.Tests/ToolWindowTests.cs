/*
 * Checks that AddInToolWindow creates the control of its type argument and returns that same
 * instance on every read of Window.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace ModelingAddIns.Tests
{
    public sealed class ToolWindowTests
    {
        private sealed class TextBoxToolWindow : AddInToolWindow<TextBox>
        {
            public TextBoxToolWindow() : base(null) { }
        }

        [Fact]
        public void WindowIsTheDerivedClassControlMadeOnce()
        {
            TextBoxToolWindow toolWindow = new TextBoxToolWindow();
            Assert.IsType<TextBox>(toolWindow.Window);
            Assert.Same(toolWindow.Window, toolWindow.Window);
        }
    }
}
