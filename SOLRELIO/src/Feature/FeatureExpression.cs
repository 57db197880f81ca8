using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Diagnostics;

using SOLRELIO.Client;

namespace SOLRELIO.Feature
{
    /// <summary>
    /// Evaluates a feature switch expression written as prefix tokens "And", "Or", "Not" and
    /// feature names, each name resolved through the feature manager.
    /// </summary>
    public class FeatureExpression : IExpression
    {
        private IFeatureManager _FeatureManager = null;
        
        public FeatureExpression(IFeatureManager featureManager)
        {
            _FeatureManager = featureManager;
        }

        private bool IsFeatureEnabled(string name)
        {
            return _FeatureManager.IsFeatureEnabled(name);
        }

        /// <summary>
        /// Tokens are read from the last to the first while names are turned into invoke nodes,
        /// so each operator is applied as soon as it is read, to the operands that follow it; e.g.
        /// "Or And A B C" gives OrElse(AndAlso(A, B), C).
        /// </summary>
        private bool Resolve(string expressionString)
        {
            Util.Guard.StringNotNullOrEmpty(expressionString, "expressionString");
            ExpressionParser parser = new ExpressionParser(expressionString);
            string[] prefixArray = parser.PrefixArray;  
    
            // The lambda is invoked per name when the compiled tree runs, so the feature manager
            // is queried at evaluation time, not at parse time.
            Expression<Func<string, bool>> predicate = name => IsFeatureEnabled(name);
            Stack<string> stackOperator = new Stack<string>();
            Stack<Expression> stackExpression = new Stack<Expression>();     
            
            //Traverse the Array from the end   
            for (int index = prefixArray.Length - 1; index >= 0; index--)   
            {   
                string mToken = prefixArray[index];
                switch (mToken)   
                {   
                    case "And":  
                    case "Or":     
                    case "Not":     
                        stackOperator.Push(mToken);   
                        break;
                    default:
                        // Operators are applied in the same pass they are read, so a "Not" is
                        // applied below, to the name read just before it: "And Not A B" gives
                        // AndAlso(Not(A), B).
                        Expression expression = Expression.Invoke(predicate, Expression.Constant(mToken));
                        stackExpression.Push(expression);

                        break;
                } 
            
                // Binary operators pop two operands. The later pushed one is the earlier token and
                // becomes the left side, so short-circuiting follows the token order.
                while (stackOperator.Count != 0)   
                {   
                    string operatorSymbol = stackOperator.Pop();   
                    switch (operatorSymbol)   
                    {   
                        case "And":   
                        {   
                            Expression operand1 = stackExpression.Pop();   
                            Expression operand2 = stackExpression.Pop();   
                            Expression expression = Expression.AndAlso(operand1, operand2);   
                            stackExpression.Push(expression);   
                            break;   
                        }   
                        case "Or":   
                        {   
                            Expression operand1 = stackExpression.Pop();   
                            Expression operand2 = stackExpression.Pop();   
                            Expression expression = Expression.OrElse(operand1, operand2);   
                            stackExpression.Push(expression);   
                            break;   
                        }   
                        case "Not":   
                        {   
                            Expression operand2 = stackExpression.Pop();   
                            Expression expression = Expression.Not(operand2);   
                            stackExpression.Push(expression);   
                            break;   
                        }   
                    }   
                }
            }

            // Only checked in debug builds. Unbalanced input either fails on an empty stack pop or
            // compiles just the top expression.
            Debug.Assert(stackExpression.Count == 1);

            Expression finalExpression = stackExpression.Pop();
            Expression<Func<bool>> lambda = Expression.Lambda<Func<bool>>(finalExpression);
            // The tree is compiled again on every call; nothing is cached.
            bool result = lambda.Compile().Invoke();

            return result;
        }

        public bool Evaluate(string expression)
        {
            return Resolve(expression);
        }
    }
}
