// A plain stand-in for Visual Studio, the host of an add-in, that does the host's part and no more:
// it reads the .AddIn file named on its command line, connects the add-in that the file names, shows
// the add-in's Tools | Options page in a dialog with OK and Cancel, and then disconnects the add-in.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using EnvDTE;
using Extensibility;

namespace devenv
{
    internal static class Program
    {
        private static readonly XNamespace s_namespace = "http://schemas.microsoft.com/AutomationExtensibility";

        [STAThread]
        private static void Main(string[] args)
        {
            string directory = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            XElement addInFile = XElement.Load(args[0]);
            IDTExtensibility2 addIn = (IDTExtensibility2)Create(directory, addInFile.Element(s_namespace + "Addin"));
            Array custom = new object[0];
            addIn.OnConnection(null, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            try
            {
                IDTToolsOptionsPage page = (IDTToolsOptionsPage)Create(directory, addInFile.Descendants(s_namespace + "SubCategory").First());
                page.OnAfterCreated(null);
                using (Form dialog = new Form())
                {
                    Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                    Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                    dialog.Text = "Options";
                    dialog.Controls.AddRange(new Control[] { (Control)page, ok, cancel });
                    dialog.AcceptButton = ok;
                    dialog.CancelButton = cancel;
                    if (dialog.ShowDialog() == DialogResult.OK)
                        page.OnOK();
                    else
                        page.OnCancel();
                }
            }
            finally
            {
                addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
        }

        // Create the class that an element of the .AddIn file names, from the assembly beside the file.
        private static object Create(string directory, XElement element)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(directory, (string)element.Element(s_namespace + "Assembly")));
            return assembly.CreateInstance((string)element.Element(s_namespace + "FullClassName"));
        }
    }
}
