/*
 * Turns a feature expression written in infix form, with And, Or, Not and parentheses, into prefix
 * token order, and records every operand token in FeatureList. Parsing runs once, from the string
 * constructor. The parameterless constructor leaves the expression null, so Parse would fail on
 * it.
 */
using System;
using System.Collections.Generic;

namespace SOLRELIO.Feature
{
	public class ExpressionParser
	{
		private String _expression;
		private List<String> _FeatureList;
		protected string[] _PrefixArray;
		public string[] PrefixArray
		{
			get { return _PrefixArray; }
		}

		public List<string> FeatureList
		{
			get { return _FeatureList; }
		}

		public ExpressionParser()
		{
		}

		public ExpressionParser(String expression)
		{
			_expression = expression;
			this.Parse();
		}

		internal void Parse()
		{
			_FeatureList = new List<string>();
			// Parentheses are padded with spaces so "(A" splits into two tokens. Operators are
			// matched case-sensitively, so "and" counts as a feature.
			_expression = _expression.Replace("(", " ( ");
			_expression = _expression.Replace(")", " ) ");
			String[] postfixExpression = _expression.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Scanning the reversed tokens with ")" as the opening bracket, then reversing the
			// output, gives prefix order. "A And Not B" is scanned as B, Not, And, A, produces B
			// Not A And, and ends as And A Not B. FeatureList therefore holds operands last-first,
			// here B then A, with repeats kept.
			Array.Reverse(postfixExpression);

			Stack<String> operatorStack = new Stack<String>();

			List<String> prefixStack = new List<String>();
			String token;
			foreach (string expChar in postfixExpression)
			{
				token = expChar;

				switch (token)
				{
					case "(":
						Boolean opensParanthesisFound = false;
						while (!opensParanthesisFound && operatorStack.Count > 0)
						{
							String top = operatorStack.Pop();
							opensParanthesisFound = (top == ")");
							if (!opensParanthesisFound)
							{
								prefixStack.Add(top);
							}
						}
						break;
					case ")":
						operatorStack.Push(token);
						break;
					case "And":
						// Precedence is Not over And over Or; And pops at most one Not per
						// token.
						if (operatorStack.Count > 0)
						{
							if (operatorStack.Peek() == "Not")
							{
								String op = operatorStack.Pop();
								prefixStack.Add(op);
							}
						}
						operatorStack.Push(token);
						break;
					case "Or":
						while (operatorStack.Count > 0)
						{
							if (operatorStack.Peek() == "And")
							{
								String op = operatorStack.Pop();
								prefixStack.Add(op);
							}
							else if (operatorStack.Peek() == "Not")
							{
								String op = operatorStack.Pop();
								prefixStack.Add(op);
							}
							else
							{
								break;
							}
						}
						operatorStack.Push(token);
						break;
					case "Not":
						operatorStack.Push(token);
						break;
					default:
						_FeatureList.Add(token);
						prefixStack.Add(token);
						break;
				}
				
			}

			while (operatorStack.Count != 0)
			{
				String op = operatorStack.Pop();
				prefixStack.Add(op);
			}
			
			_PrefixArray = prefixStack.ToArray();
			Array.Reverse(_PrefixArray);
		}
	}
}
