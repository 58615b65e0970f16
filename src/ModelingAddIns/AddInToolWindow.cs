using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;


namespace ModelingAddIns
{
	/// <summary>
	/// This class implements a tool window that can be used in an add-in.
	/// </summary>
	public abstract class AddInToolWindow<TControl> : AddInToolWindow
		where TControl : Control, new()
	{
		/// <summary>
		/// Initializes a new instance of an AddInToolWindow object.
		/// </summary>
		/// <param name="serviceProvider">A reference to a System.IServiceProvider.</param>
		protected AddInToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Creates a System.Windows.Forms.Control that is used to display the tool window in the Visual Studio environment.
		/// </summary>
		protected override Control CreateControl()
		{
			// The new() constraint lets the base create the control with no arguments. Each call
			// returns a fresh instance.
			return new TControl();
		}
	}

	/// <summary>
	/// The base of a tool window whose control a derived class creates.
	/// </summary>
	public abstract class AddInToolWindow : ToolWindowPane
	{
		private Control m_control;

		/// <summary>
		/// Initializes a new instance of an AddInToolWindow object.
		/// </summary>
		/// <param name="serviceProvider">A reference to a System.IServiceProvider.</param>
		protected AddInToolWindow(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}

		/// <summary>
		/// Creates the control that the tool window displays.
		/// </summary>
		protected abstract Control CreateControl();

		/// <summary>
		/// Gets the control of the tool window, created on first use.
		/// </summary>
		public override IWin32Window Window
		{
			get
			{
				if (m_control == null)
					m_control = CreateControl();
				return m_control;
			}
		}
	}
}
