/*
 * Builds, from one assembly, a lookup of feature descriptions keyed by the implementing type and a
 * lookup of child lists keyed by parent type. A root entry keyed by GlobalContext and named after
 * the assembly heads the tree. The constructor fills both dictionaries once, and the two queries
 * only read them. Both lookups hold the same MetaFeature objects, so an Enabled change made
 * through one is seen through the other.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ModelingAddIns
{
    /// <summary>
    /// The features that the FeatureAttributes of an add-in's assembly declare.
    /// </summary>
    internal sealed class MetaFeatureStore : IMetaFeatureService
    {
        private readonly Dictionary<Type, MetaFeature> m_features = new Dictionary<Type, MetaFeature>();
        private readonly Dictionary<Type, List<MetaFeature>> m_children = new Dictionary<Type, List<MetaFeature>>();

        /// <summary>
        /// Read the features of an assembly, below a root named after the assembly.
        /// </summary>
        public MetaFeatureStore(Assembly assembly)
        {
            m_features.Add(typeof(GlobalContext), new MetaFeature(typeof(GlobalContext), assembly.GetName().Name, String.Empty));
            foreach (Type type in assembly.GetTypes())
            {
                FeatureAttribute attribute = (FeatureAttribute)Attribute.GetCustomAttribute(type, typeof(FeatureAttribute));
                if (attribute == null)
                    continue;
                MetaFeature metaFeature = new MetaFeature(type, attribute.Name, attribute.Description);
                m_features.Add(type, metaFeature);
                List<MetaFeature> children;
                if (!m_children.TryGetValue(attribute.ParentType, out children))
                    m_children.Add(attribute.ParentType, children = new List<MetaFeature>());
                // Children keep the order in which GetTypes listed their types.
                children.Add(metaFeature);
            }
        }
        public MetaFeature FindMetaFeature(Type featureType)
        {
            MetaFeature metaFeature;
            // An unknown type leaves metaFeature null, and that null is returned.
            m_features.TryGetValue(featureType, out metaFeature);
            return metaFeature;
        }
        public IList<MetaFeature> GetRolePlayers(MetaFeature metaFeature, MetaRelationshipKind kind)
        {
            List<MetaFeature> children;
            // The kind argument is not consulted. A feature with no children gets a fresh empty
            // list, while one with children gets the stored list itself.
            return m_children.TryGetValue(metaFeature.FeatureType, out children) ? children : new List<MetaFeature>();
        }
    }
}
