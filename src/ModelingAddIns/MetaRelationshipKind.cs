namespace ModelingAddIns
{
    /// <summary>
    /// A relationship between meta-features.
    /// </summary>
    public enum MetaRelationshipKind
    {
        /// <summary>
        /// The features directly below a feature.
        /// </summary>
        Child,
    }
}
