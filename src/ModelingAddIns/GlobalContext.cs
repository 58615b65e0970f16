namespace ModelingAddIns
{
    /// <summary>
    /// The type that keys the root feature of an add-in.
    /// </summary>
    public static class GlobalContext
    {
    }
}
