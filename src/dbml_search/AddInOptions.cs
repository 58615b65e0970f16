using System.Runtime.InteropServices;
using ModelingAddIns;

namespace dbml_search
{
    /// <summary>
    /// Adds an Options page in the Tools | Options menu page for the add-in.
    /// </summary>
    [ComVisible(true)]
    public sealed class AddInOptions : ModelingAddInOptions
    {
        /// <summary>
        /// Initialize a new instance of the Options class.
        /// </summary>
        public AddInOptions()
            : base()
        {
        }
    }
}
