// Tests of 002's feature expressions (ExpressionParser + FeatureExpression over an IFeatureManager).
using System;
using System.Linq;
using SOLRELIO.Client;
using SOLRELIO.Feature;
using Xunit;

namespace ZALREVAN.Tests.SOLRELIO
{
    public class FeatureTests
    {
        /// <summary>Test double: features A and C are on, every other feature is off.</summary>
        private class Features : IFeatureManager
        {
            /// <summary>
            /// Contains uses default string equality, so the names match case-sensitively.
            /// </summary>
            public bool IsFeatureEnabled(string name) { return new[] { "A", "C" }.Contains(name); }
            public void InitializeFeatures() { }
            /// <summary>
            /// Evaluate is expected not to call this, since it throws.
            /// </summary>
            public bool IsFeatureSetMatch(string expressionString) { throw new NotSupportedException(); }
            public void Clear() { }
            public bool IsFeatureInitialized() { return true; }
            public void Dispose() { }
        }

        /// <summary>
        /// With A=C=true and B=D=false, "A Or B And C And D" is true only if And binds tighter than
        /// Or: A Or (B And C And D) is true, while left to right ((A Or B) And C) And D is false.
        /// </summary>
        [Theory]
        [InlineData("A And B", false)]
        [InlineData("A Or B", true)]
        [InlineData("Not B", true)]
        [InlineData("A And Not B", true)]
        [InlineData("(A Or B) And C", true)]
        [InlineData("Not (A And C)", false)]
        [InlineData("A Or B And C And D", true)]
        [InlineData("A And B Or D", false)]
        public void ExpressionEvaluatesOverTheFeatures(string expression, bool expected)
        {
            // A new FeatureExpression is made for each case, so no state carries over between
            // expressions.
            Assert.Equal(expected, new FeatureExpression(new Features()).Evaluate(expression));
        }
    }
}
