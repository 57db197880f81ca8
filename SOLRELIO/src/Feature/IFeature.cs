using System;

namespace SOLRELIO.Feature
{
    /// <summary>
    /// A feature of the device that screens and rules ask for (base class <see cref="FeatureBase"/>).
    /// </summary>
    public interface IFeature : IDisposable
    {
        event FeatureChangedDelegate FeatureChanged;

        void InitializeFeature();
        bool IsInitialized();
        bool IsFeatureEnabled(string name);
    }
}
