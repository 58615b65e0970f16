using System;

namespace ModelingAddIns
{
    /// <summary>
    /// Declares a class of an add-in's assembly as a feature of the add-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class FeatureAttribute : Attribute
    {
        /// <summary>
        /// Initialize a new instance of a FeatureAttribute.
        /// </summary>
        /// <param name="parentType">The type of the parent feature, GlobalContext at the top.</param>
        /// <param name="name">The name of the feature, such as "&amp;Search...".</param>
        /// <param name="description">The description of the feature.</param>
        public FeatureAttribute(Type parentType, string name, string description)
        {
            ParentType = parentType;
            Name = name;
            Description = description;
        }
        /// <summary>
        /// Gets the type of the parent feature.
        /// </summary>
        public Type ParentType { get; private set; }
        /// <summary>
        /// Gets the name of the feature.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets the description of the feature.
        /// </summary>
        public string Description { get; private set; }
    }
}
