/*
 * A feature that treats every name as enabled by returning true unconditionally; its constructor
 * passes the value and the device straight to FeatureBase.
 */
using System;


using System.Linq.Expressions;
using SOLRELIO.Common;
using SOLRELIO.Data;
using SOLRELIO.Feature;
using SOLRELIO.Network;

namespace SOLRELIO.Core
{
    public class DebugFeature : FeatureBase, IFeature
    {
        public DebugFeature(String value, IDevice device)
            : base(value, device)
        {
        }

        public bool IsFeatureEnabled(string name)
        {
            return true;
        }
    }
}
