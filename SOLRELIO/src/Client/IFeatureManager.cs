/*
 * Declares the indexing modes None, Linear and Matrix, and a disposable feature manager contract
 * that initializes features, tests a named feature or an expression string against the feature
 * set, clears its state and reports whether it is initialized.
 */
using System;


using System.Net.Sockets;

using Microsoft.Win32;

using System.Linq.Expressions;

using SOLRELIO.Common;
using SOLRELIO.Core;
using SOLRELIO.Data;
using SOLRELIO.Network;

using SOLRELIO.DataAccess;

namespace SOLRELIO.Client
{
    public enum IndexType
    {
        None,
        Linear,
        Matrix
    };

    public interface IFeatureManager : IDisposable
    {
        void InitializeFeatures();

        /// <summary>
        /// Validate the condition
        /// </summary>
        bool IsFeatureSetMatch(String expressionString);

        bool IsFeatureEnabled(string name);

        void Clear();
        bool IsFeatureInitialized();

    }

}
