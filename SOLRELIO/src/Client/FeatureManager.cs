/*
 * Creates and caches feature objects described by a feature configuration section, and answers
 * whether a named feature is enabled. The constructor picks the section. GetOrCreateFeature builds
 * each feature lazily, the first time any query names it: it loads the configured type, resolves
 * it through a fresh container holding the device and the configured value, subscribes to its
 * change event and initializes it. The dictionary of built features is the shared state. Clear
 * empties it so that later queries rebuild, and Dispose disposes every cached feature and the
 * section. Feature change events are passed on to the device as a one-name list.
 */
using System;
using System.Collections.Generic;
using SOLRELIO.Configuration;
using SOLRELIO.Feature;
using SOLRELIO.Common;
using SOLRELIO.Util;
using SOLRELIO.Network;
using InversionOfControl;

namespace SOLRELIO.Client
{
    /// <summary>
    /// FeatureManager
    /// </summary>
    public class FeatureManager : IFeatureManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// The device whose configuration supplies the feature section; it is handed to every
        /// feature built and receives their change notifications.
        /// </summary>
        IDevice _Device;
        Section _FeatureSection = null;
        string _FeatureSecName = "featureSection";
        /// <summary>
        /// Maps a feature name to its built instance; several names can map to one instance when
        /// their definitions are marked Singleton.
        /// </summary>
        Dictionary<string, IFeature> _Featuredictionary = null;
        
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Device"></param>
        public FeatureManager(IDevice Device)
        {
            // Device must not be null, because its configuration properties are read straight away
            // below.
            _Device = Device;

            _Featuredictionary = new Dictionary<string, IFeature>();
            //Try and get the FDA section
            if (_Device.DeviceConfiguration != null)
            {
                // The device section is preferred; the FDA section is consulted when the device
                // configuration lacks a feature section.
                _FeatureSection = _Device.DeviceConfiguration.GetSection(_FeatureSecName);
            }
            // If neither configuration has the section it stays null, so IsFeatureEnabled answers
            // false and IsFeatureInitialized answers true.
            if (_FeatureSection == null && _Device.FDADeviceConfiguration != null)
            {
                //Some time FeatureSection exists in FDAConfiguration and not in device section.
                _FeatureSection = _Device.FDADeviceConfiguration.GetSection(_FeatureSecName);
            }
        }
        
        #endregion


        #region Public Methods

        /// <summary>
        /// Inintailize all the feaures respectively
        /// </summary>
        public void InitializeFeatures()
        {
            if (_FeatureSection != null)
            {
                // Building every feature here brings creation work and type-load errors forward to
                // start-up; failures inside the creation step are logged there and the loop goes
                // on.
                foreach (FeatureDefinition featureDefn in _FeatureSection.Children)
                {
                    GetOrCreateFeature(featureDefn.Name);
                    Log.Debug("GetOrCreate Features to the dictionary : " + featureDefn.Name);
                }
            }
        }

        /// <summary>
        /// Pass the feature name as an argument and it checks if the featue is enabled or not.
        /// </summary>
        /// <param name="name"></param>
        public bool IsFeatureEnabled(string name)
        {
            // Null or empty names answer false without touching the dictionary.
            if (string.IsNullOrEmpty(name))
                return false;
 
            bool result = false;
            IFeature feature = null;
            feature = GetOrCreateFeature(name);
            if (feature != null)
            {
                // The feature is asked about the same name it was looked up by, which matters when
                // one Singleton instance serves several names.
                result = feature.IsFeatureEnabled(name);
            }
            return result;
        }


        /// <summary>
        /// evaluates the featureSet expression.
        /// </summary>
        /// <param name="expressionString"></param>
        public bool IsFeatureSetMatch(string expressionString)
        {
            if (expressionString == null)
                return false;

            // A new FeatureExpression is made on each call and given this manager as its argument.
            FeatureExpression expression = new FeatureExpression(this);
            return expression.Evaluate(expressionString);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the cached feature, or builds one from its definition; returns null when there
        /// is no section, no element of that name, the element is not a FeatureDefinition, or
        /// building fails.
        /// </summary>
        private IFeature GetOrCreateFeature(string name)
        {
            //Look for the FDAFeatureDefn
            if (_Featuredictionary.ContainsKey(name))
            {
                return _Featuredictionary[name];
            }
            else if (_FeatureSection == null)
                return null;

            if (!_FeatureSection.ContainsElement(name))
                return null;

            FeatureDefinition featureDefn = (_FeatureSection.GetElement(name) as FeatureDefinition);
            if (featureDefn == null)
                return null;

            string configvalue = featureDefn.Value;
            // A missing value becomes an empty string, so the container always has a non-null
            // string to supply as "value".
            if (string.IsNullOrEmpty(configvalue))
            {
                configvalue = string.Empty;
            }
            try
            {
                Type featureType = TypeLoader.LoadType(featureDefn.Type);
                IFeature featureInst = null;

                // Exact, case-sensitive match; for Singleton definitions, an already built
                // instance of the same loaded type is reused instead of constructing another.
                if (featureDefn.InstanceType == "Singleton")
                {
                    //Get type of FeatureInst from the dictionary of any mathing exist return
                    foreach (IFeature instFeature in _Featuredictionary.Values)
                    {
                        if (featureType == instFeature.GetType())
                        {
                            featureInst = instFeature;
                            break;
                        }
                    }
                }

                // A reused instance already has the change handler attached and was initialized
                // when it was first built, so it is only registered under the new name.
                if (featureInst != null)
                {
                    //Add this to dictionary with this key!
                    _Featuredictionary[name] = featureInst;
                    //Already there, no need to initialize twice
                    return featureInst; ;
                }
                
                if (featureInst == null)
                {
                    // A new container is made for each feature, so each non-Singleton definition
                    // yields its own instance.
                    CompactContainer container = new CompactContainer();

                    //bind the type and value to add the dependencies
                    container.AddComponentInstance("value", typeof(string), configvalue);
                    // The container supplies the configured value, the device and the FDA
                    // configuration as constructor dependencies; the FDA configuration is supplied
                    // only when present.
                    container.AddComponentInstance(_Device.ToString(), typeof(IDevice), _Device);
                    if (_Device.FDADeviceConfiguration != null)
                        container.AddComponentInstance(_Device.FDADeviceConfiguration.GetType().ToString(), typeof(FDADeviceConfiguration), _Device.FDADeviceConfiguration);
                    //bind the IFeature and feature type, mapping interface and its concrete type.
                    container.AddComponent(typeof(IFeature).ToString(), typeof(IFeature), featureType);
                    //Resolve the 'IFeature'
                    featureInst = container.Resolve<IFeature>();
                    if (featureInst != null)
                    {
                        featureInst.FeatureChanged +=new FeatureChangedDelegate(feature_FeatureChanged);
                    }
                    else
                    {
                        return null;
                    }
                    // The instance is cached before initialization; if InitializeFeature throws,
                    // the entry is removed and the handler detached, so a later query tries to
                    // create it again.
                    _Featuredictionary[name] = featureInst;
                    try
                    {
                        featureInst.InitializeFeature();
                    }
                    catch
                    {
                        _Featuredictionary.Remove(name);
                        featureInst.FeatureChanged -= new FeatureChangedDelegate(feature_FeatureChanged);
                        // The rethrown exception is caught by the outer handler below, which logs
                        // it, so the caller gets null rather than the exception.
                        throw;
                    }
                    return featureInst; ;
                }
            }
            catch (Exception e)
            {
                // Debug.Assert acts only in debug builds, where it reports the message; the error
                // is logged either way.
                System.Diagnostics.Debug.Assert(false, e.Message);
                Log.Error("Error in creating feature " + name + " type : " + featureDefn.Type, e);
            }
            return null;
        }

        void feature_FeatureChanged(object sender, FeatureChangedEventArgs args)
        {
            if (args == null)
                return;
            if (string.IsNullOrWhiteSpace(args.Name))
                return;
            // One feature's change reaches the device as a single-name list.
            _Device.FeatureChanged(new List<string> { args.Name });
        }

        public void Clear()
        {
            // Only forgets the built features without disposing them; the next query builds fresh
            // instances.
            _Featuredictionary.Clear();
        }

        /// <summary>
        /// Checks whether all the features are initialized
        /// </summary>
        public bool IsFeatureInitialized()
        {
            // Stays true when there is no section, and features that could not be built do not
            // count against the result.
            bool result = true;
            
            //Get the instance list
            if (_FeatureSection != null)
            {
                //Check in the load feature
                foreach (FeatureDefinition featureDefn in _FeatureSection.Children)
                {
                    IFeature feature = GetOrCreateFeature(featureDefn.Name);
                    // Stops at the first built feature that reports it is not initialized; every
                    // definition up to that point is built on the way, as in InitializeFeatures.
                    if (feature != null && !feature.IsInitialized())
                    {
                        result = false;
                        Log.Debug("GetOrCreate Features to the dictionary : " + featureDefn.Name + ":" + result);
                        break;
                    }
                    Log.Debug("GetOrCreate Features to the dictionary : " + featureDefn.Name + ":" + result);
                }
            }
            return result;

        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposable)
        {
            if (disposable)
            {
                // After Dispose the fields are null, so the manager must not be queried again.
                if (_FeatureSection != null)
                {
                    _FeatureSection.Dispose();
                    _FeatureSection = null;
                }

                if (_Featuredictionary != null)
                {
                    // Each cached feature is disposed; the dictionary is then cleared and dropped.
                    foreach (KeyValuePair<string, IFeature> feature in _Featuredictionary)
                    {
                        IFeature featureInst = feature.Value;
                        if (featureInst == null)
                            continue;
                        featureInst.Dispose();
                        featureInst = null;
                    }
                    _Featuredictionary.Clear();
                    _Featuredictionary = null;
                }
                if (_Device != null)
                {
                    // Only the reference is dropped; the device itself is not disposed here.
                    _Device = null;
                }
            }
        }
        #endregion
    }
}
