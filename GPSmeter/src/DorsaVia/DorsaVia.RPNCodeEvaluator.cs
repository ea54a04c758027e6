using System;
using System.Collections.Generic;
using System.Globalization;

namespace DorsaVia
{
	/// <summary>
	/// Evaluates a code expression in reverse Polish notation over an owner name. Tokens are
	/// separated by spaces: whole numbers, the operators + - * /, and three values taken from the
	/// owner name: c (its number of characters), i (the sum of its character codes) and key (the
	/// sum of each character code times its position, counting from 1).
	/// </summary>
	public static class RPNCodeEvaluator
	{
		/// <summary>
		/// The value of the expression for the owner name, as a decimal number. An unknown token,
		/// an operator without two operands or an expression that does not end with exactly one
		/// value throws a FormatException; a division by zero or an overflow throws as well.
		/// </summary>
		public static string CalculateCode(string owner, string rpn)
		{
			if (owner == null)
				owner = "";
			long c = owner.Length;
			long i = 0;
			long key = 0;
			for (int n = 0; n < owner.Length; n++)
			{
				i += owner[n];
				key += (n + 1) * (long)owner[n];
			}

			Stack<long> stack = new Stack<long>();
			foreach (string token in rpn.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				long number;
				if (token == "c")
					stack.Push(c);
				else if (token == "i")
					stack.Push(i);
				else if (token == "key")
					stack.Push(key);
				else if (long.TryParse(token, NumberStyles.None, CultureInfo.InvariantCulture, out number))
					stack.Push(number);
				else if (token == "+" || token == "-" || token == "*" || token == "/")
				{
					if (stack.Count < 2)
						throw new FormatException("Operator '" + token + "' needs two operands.");
					long b = stack.Pop();
					long a = stack.Pop();
					checked
					{
						if (token == "+")
							stack.Push(a + b);
						else if (token == "-")
							stack.Push(a - b);
						else if (token == "*")
							stack.Push(a * b);
						else
							stack.Push(a / b);
					}
				}
				else
					throw new FormatException("Unknown token '" + token + "'.");
			}
			if (stack.Count != 1)
				throw new FormatException("The expression does not give exactly one value.");
			return stack.Pop().ToString(CultureInfo.InvariantCulture);
		}
	}
}
