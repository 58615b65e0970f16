using System;

namespace ModelingAddIns
{
    /// <summary>
    /// Describes a feature of an add-in.
    /// </summary>
    public sealed class MetaFeature
    {
        internal MetaFeature(Type featureType, string name, string description)
        {
            FeatureType = featureType;
            Name = name;
            Description = description;
            Enabled = true;
        }
        /// <summary>
        /// Gets the name of the feature.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the description of the feature.
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Gets the class that implements the feature.
        /// </summary>
        public Type FeatureType { get; private set; }
        /// <summary>
        /// Gets or sets whether the feature is loaded with the add-in.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
