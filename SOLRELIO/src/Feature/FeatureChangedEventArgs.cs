/*
 * Event data naming a feature and the kind of change made to it; both properties are set in the
 * constructor and can only be changed by subclasses.
 */
using System;



namespace SOLRELIO.Feature

{
    public class FeatureChangedEventArgs : EventArgs

    {

        #region Accessors

        public string Name { get; protected set; }

        public FeatureActionType ActionType { get; protected set; }

        #endregion

        #region Constructor

        public FeatureChangedEventArgs(string featureName, FeatureActionType featureChanged)

        {

            Name = featureName;

            ActionType = featureChanged;

        }

        #endregion

    }

}
