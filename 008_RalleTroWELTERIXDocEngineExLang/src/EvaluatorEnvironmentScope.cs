/*
 * Keeps a per-thread stack of name-to-value maps that act as nested variable scopes. Constructing
 * a scope pushes it, disposing pops it, and lookups search from the innermost scope outward.
 */
using System;
using System.Collections.Generic;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
	public sealed class EvaluatorEnvironmentScope : IDisposable
	{
		[ThreadStatic]
		private static Stack<EvaluatorEnvironmentScope> scopes;

		private readonly IDictionary<string, string> _variables;

		protected internal static void ResetScopeStack()
		{
			scopes = null;
		}
		
		public EvaluatorEnvironmentScope(IDictionary<string, string> variables)
		{
			_variables = variables;
			Scopes.Push(this);
		}

		public static Stack<EvaluatorEnvironmentScope> Scopes
		{
			// The stack is created lazily because a ThreadStatic field starts as null on every
			// thread.
			get { return scopes ?? (scopes=new Stack<EvaluatorEnvironmentScope>()); }
		}

		public void Dispose()
		{
			if (Scopes.Peek() != this)
				throw new InvalidOperationException("Попытка закрыть EvaluatorEnvironmentScope незакрыв вложенный.");
			Scopes.Pop();
		}

		public static string GetValue(string name)
		{
			// Stack enumeration runs from the top, so an inner scope shadows outer ones.
			foreach (EvaluatorEnvironmentScope scope in Scopes)
			{
				string value;
				if (scope._variables.TryGetValue(name, out value))
					return value;
			}
			return null;
		}
	}
}
