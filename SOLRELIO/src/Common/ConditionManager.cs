/*
 * Evaluates named boolean conditions, defined in the device's FDA configuration, against current
 * device variable values. InitializeConditions walks each condition's expression tree to gather
 * the distinct variable names it uses, then starts one asynchronous read of them so that the
 * device creates those variables; the response is only logged. IsConditionValid later looks up a
 * condition, turns its first expression into a LINQ expression tree of Or and enum-equality nodes,
 * and compiles and runs it; a failure while building or running the tree gives false. The section
 * and the variable list are held from construction until Dispose.
 */
using System;
using System.Linq;
using SOLRELIO.Configuration;
using SOLRELIO.Client;
using SOLRELIO.Common;
using System.Linq.Expressions;
using SOLRELIO.Data;
using SOLRELIO.Network;
using System.Diagnostics;
using InversionOfControl;

namespace SOLRELIO.Common
{
    /// <summary>
    /// ConditionManager
    /// </summary>
    public class ConditionManager : IConditionManager, IDisposable
    {
        #region Fields

        private SOLRELIO.Network.IDevice _Device = null;
        private Section _ConditionSection = null;
        private string _ConditionSectionName = "conditionSection";
        /// <summary>
        /// Distinct variable names referenced by any condition, filled by InitializeConditions; one
        /// entry per name.
        /// </summary>
        private ItemCollection _ItemsToRead = null;
        
        #endregion
        
        #region Constructor

        /// <summary>
        /// Regular constructor of ConditionManager
        /// </summary>
        /// <param name="Device"></param>
        public ConditionManager(IDevice Device)
        {
            _ItemsToRead = new SOLRELIO.Data.ItemCollection();
            _Device = Device;
            // Only the FDA configuration is consulted; without it, or without the section, every
            // condition evaluates false.
            if (_Device.FDADeviceConfiguration != null)
            {
                _ConditionSection = _Device.FDADeviceConfiguration.GetSection(_ConditionSectionName);
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Reads all the variables used in conditional expressions.
        /// </summary>
        public void InitializeConditions()
        {
            if (_ConditionSection != null)
            {
                foreach (ConditionDefinition conditionDefn in _ConditionSection.Children)
                {
                    foreach (ExpressionDefinition expDefn in conditionDefn.Children)
                    {
                        ParseAndAddItemsToRead(expDefn);
                    }
                }

                //Read the variables. This will also create the variables

                if (_ItemsToRead.Count > 0)
                {
                    // The read context has priority 1; the callback ignores the values, and the
                    // method returns without waiting for the read.
                    _Device.ReadAsync(new OperationContext { Priority = 1 }, _ItemsToRead, (SOLRELIO.Client.ReadResponse readResult) =>
                    {
                        Log.Debug("Result Received : " + readResult.ResultCollection.Count.ToString());
                       //DOn't do anything. This call will make the variable creation.
                    });
                }

               
            }
        }

       /// <summary>
        /// Returns the value of the requested condition variable. 
       /// </summary>
        /// <param name="name"></param>
        public bool IsConditionValid(string name)
        {
            bool result = false;
            if (_ConditionSection != null)
            {
                // A name missing from the section, or not a ConditionDefinition, leaves condDefn
                // null and the condition evaluates to false.
                ConditionDefinition condDefn = _ConditionSection.GetElement(name) as ConditionDefinition;
                if (condDefn == null)
                {
                    return result;
                }
                // Only the first child expression of a condition is evaluated; any further
                // children are ignored.
                ExpressionDefinition expDefn = condDefn.Children.ElementAtOrDefault(0) as ExpressionDefinition;
                result = RunExpression(expDefn);
                Log.Debug("IsConditionValid Name : " + name + " Result : " + result.ToString());
            }
            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Recursively parse the expression definition modifies _ItemsToRead dictionary
        /// </summary>
        /// <param name="exprDefn"></param>
        private void ParseAndAddItemsToRead(ExpressionDefinition exprDefn)
        {
            // A comparison at this level is added, each comparison child is added, and any other
            // child has its own children parsed recursively. Example: Or(EnumEqual X, Or(EnumEqual
            // Y, EnumEqual X)) adds X, then Y, and the second X is skipped.
            if (exprDefn is EnumEqualExprDefinition)
            {
                AddItemsToRead(exprDefn as ComparisonExpressionDefinition); //Add itemvalue
            }
            exprDefn.Children.ToList().ForEach((IConfigurationElement C) =>
            {
                if (C is EnumEqualExprDefinition)
                {
                    AddItemsToRead(C as ComparisonExpressionDefinition); //Add itemvalue
                }
                else
                {
                    C.Children.ToList().ForEach((IConfigurationElement E) =>
                    {
                        ParseAndAddItemsToRead(E as ExpressionDefinition);
                    });
                }
            } 
            );
        }
        
        /// <summary>
        /// Add the unique itemvalue to _ItemsToRead this could be used to read all the variables for all conditions
        /// </summary>
        /// <param name="exprDefn"></param>
        private void AddItemsToRead(ComparisonExpressionDefinition exprDefn)
        {
            if (exprDefn != null)
            {
                string varName = exprDefn.VarName;
                // Lookup by variable name keeps one item per name, however many conditions use it.
                if (!_ItemsToRead.Contains(varName))
                {
                    _ItemsToRead.Add(new Item(varName));
                }
            }
        }
        /// <summary>
        ///runs the expression using Expression.Compile();
        /// </summary>
        /// <param name="expressionDefinition"></param>
        /// <returns></returns>
        private bool RunExpression(ExpressionDefinition expressionDefinition)
        {
            bool result = false;
            try
            {
                // The tree is rebuilt and compiled on every call, so the constants taken from
                // variable values reflect the values at this moment.
                Expression body = BuildExpression(expressionDefinition);

                // When BuildExpression returns null, Lambda throws, and the handler below logs the
                // error and leaves the result false.
                var lamda = System.Linq.Expressions.Expression.Lambda<Func<bool>>(body);
                Func<bool> compiled = lamda.Compile();
                result = compiled();
            }
            catch (Exception e)
            {
                // Debug.Assert acts only in debug builds; release builds just log and return
                // false.
                Debug.Assert(false, e.Message);
                Log.Error("Exception occured while executing the expression : " + expressionDefinition.Name, e);
            }
            return result;
        }

        /// <summary>
        /// Builds the expression
        /// </summary>
        /// <param name="expressionDefn"></param>
        /// <returns></returns>
        private Expression BuildExpression(ExpressionDefinition expressionDefn)
        {
            // Only Or and EnumEqual definitions produce a node; any other type leaves the result
            // null.
            Expression exp = null;
            if (expressionDefn is OrExprDefinition)
            {
                exp = CreateOrExpression(expressionDefn as OrExprDefinition);
            }
            if (expressionDefn is EnumEqualExprDefinition)
            {
                exp = CreateEnumEqualExpression(expressionDefn as EnumEqualExprDefinition);
            }
            return exp;
        }

        /// <summary>
        /// Builds the Or expression
        /// </summary>
        /// <param name="expressionDefn"></param>
        /// <returns></returns>
        private Expression CreateOrExpression(OrExprDefinition expressionDefn)
        {
            // Children are combined left to right: with children A, B and C the result is Or(Or(A,
            // B), C), and Or on bool operands evaluates both sides. A null operand, from a missing
            // second child or a variable without a value, makes Expression.Or throw, so the whole
            // condition becomes false.
            Expression result = Expression.Or(BuildExpression(expressionDefn.Children.ElementAtOrDefault(0) as ExpressionDefinition), BuildExpression(expressionDefn.Children.ElementAtOrDefault(1) as ExpressionDefinition));
            if (expressionDefn.Children.Count > 2)
            {
                for (int i = 2; i < expressionDefn.Children.Count; i++)
                {
                    result = Expression.Or(result, BuildExpression(expressionDefn.Children.ElementAtOrDefault(i) as ExpressionDefinition));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the 'CreateEnumEqualExpression'
        /// </summary>
        /// <param name="expressionDefn"></param>
        /// <returns></returns>
        private Expression CreateEnumEqualExpression(EnumEqualExprDefinition expressionDefn)
        {
            // Creates the variable on the device if it does not exist yet.
            IVariable var = _Device.GetOrCreateVariable(expressionDefn.VarName);
            // A null value yields no node, and RunExpression then treats the condition as false.
            if (var.Value == null) 
            {
                Log.Debug("CreateEnumEqualExpression : variable " + var.Name + " value is null. ");
                return null;
            }
            string s = var.Value.ToString();
            // Both sides are constants: the configured PreCondition and the value's ToString text.
            // Example: a value of 3 becomes "3", which equals a PreCondition of "3".
            Expression result = Expression.Equal(Expression.Constant(expressionDefn.PreCondition), Expression.Constant(s));
            return result;
        }

       #endregion
        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Virtual so that a derived class can release its own resources; disposes and drops the
        /// section and the item list.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (_ConditionSection != null)
                {
                    _ConditionSection.Dispose();
                    _ConditionSection = null;
                }
                if (_ItemsToRead != null)
                {
                    _ItemsToRead.Dispose();
                    _ItemsToRead = null;
                }
            }
        }

        #endregion
    }
}
