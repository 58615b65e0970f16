using System;
using System.Collections.Generic;

namespace ModelingAddIns
{
    /// <summary>
    /// Gives the features of an add-in.
    /// </summary>
    public interface IMetaFeatureService
    {
        /// <summary>
        /// Gets the feature of a type, or null.
        /// </summary>
        MetaFeature FindMetaFeature(Type featureType);
        /// <summary>
        /// Gets the features in a relationship to a feature.
        /// </summary>
        IList<MetaFeature> GetRolePlayers(MetaFeature metaFeature, MetaRelationshipKind kind);
    }
}
