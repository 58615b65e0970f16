using ModelingAddIns;

namespace dbml_search
{
    /// <summary>
    /// The add-in that the host connects.
    /// </summary>
    public sealed class Connect : ModelingAddIn
    {
    }
}
