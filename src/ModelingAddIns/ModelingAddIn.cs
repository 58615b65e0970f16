using System;
using System.Collections.Generic;
using System.Reflection;
using Extensibility;

namespace ModelingAddIns
{
    /// <summary>
    /// The base of a Modeling add-in: it loads the enabled features of its assembly.
    /// </summary>
    public abstract class ModelingAddIn : IDTExtensibility2
    {
        private static readonly Dictionary<Assembly, ModelingAddIn> s_instances = new Dictionary<Assembly, ModelingAddIn>();
        private readonly List<object> m_features = new List<object>();
        private IMetaFeatureService m_store;

        /// <summary>
        /// Gets the connected add-in of an assembly, or null.
        /// </summary>
        public static ModelingAddIn GetInstance(Assembly assembly)
        {
            ModelingAddIn addIn;
            s_instances.TryGetValue(assembly, out addIn);
            return addIn;
        }
        /// <summary>
        /// Gets the features of the add-in.
        /// </summary>
        public IMetaFeatureService Store
        {
            get { return m_store; }
        }
        /// <summary>
        /// Unload the loaded features and load those that are enabled now.
        /// </summary>
        public void Reload()
        {
            Unload();
            Load(m_store.FindMetaFeature(typeof(GlobalContext)));
        }
        // Create an instance of each enabled feature below a loaded one.
        private void Load(MetaFeature parent)
        {
            foreach (MetaFeature metaFeature in m_store.GetRolePlayers(parent, MetaRelationshipKind.Child))
            {
                if (metaFeature.Enabled)
                {
                    m_features.Add(Activator.CreateInstance(metaFeature.FeatureType));
                    Load(metaFeature);
                }
            }
        }
        private void Unload()
        {
            foreach (object feature in m_features)
            {
                IDisposable disposable = feature as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
            m_features.Clear();
        }
        #region IDTExtensibility2 Members
        /// <summary>
        /// This method is called when the add-in is connected: it registers the add-in and loads its features.
        /// </summary>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            s_instances[GetType().Assembly] = this;
            if (m_store == null)
                m_store = new MetaFeatureStore(GetType().Assembly);
            Reload();
        }
        /// <summary>
        /// This method is called when the add-in is disconnected: it unloads its features and unregisters it.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            Unload();
            s_instances.Remove(GetType().Assembly);
        }
        /// <summary>
        /// This method is called when the collection of add-ins has changed.
        /// </summary>
        public void OnAddInsUpdate(ref Array custom)
        {
        }
        /// <summary>
        /// This method is called when the host has completed loading.
        /// </summary>
        public void OnStartupComplete(ref Array custom)
        {
        }
        /// <summary>
        /// This method is called when the host is shutting down.
        /// </summary>
        public void OnBeginShutdown(ref Array custom)
        {
        }
        #endregion
    }
}
