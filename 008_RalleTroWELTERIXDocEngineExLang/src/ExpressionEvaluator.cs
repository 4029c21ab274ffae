/*
 * Translates an ExLang expression into Flee syntax and has the factory from the parameters compile
 * and run it, with this instance as the owner whose public methods the compiled code calls.
 * Evaluate puts the parameters in _params for the length of the call and restores the earlier
 * value afterwards, so a nested Evaluate on the same instance does not disturb the outer one.
 * GetVariable and PathExists read _params, so they depend on running inside Evaluate. Translation
 * is a single left-to-right scan that picks a token kind by its first character and copies or
 * rewrites that token.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Flee.PublicTypes;

namespace RalleTro.WELTERIX.DocEngine.ExLang
{
    /// <summary>
    /// Evaluates ExLang expressions with Flee. The expression text is first turned into Flee syntax:
    /// 'text' literals become "text", [path] becomes the quoted path from the base path, @Name and
    /// plain names become environment reads, and the Russian function names become the methods
    /// below. The evaluator is the owner of every compiled expression, so those methods read the
    /// data and variables of the current call.
    /// </summary>
    public class ExpressionEvaluator : IExpressionEvaluator
    {
        /// <summary>
        /// A name that is neither a function, a keyword nor a member or call becomes a call to this
        /// method; for example, Sum becomes GetVariable("Sum").
        /// </summary>
        private const string VariableFunction = "GetVariable";

        /// <summary>
        /// Looked up before the keyword and variable rules. A match replaces the name even when it
        /// follows '.' or precedes '('.
        /// </summary>
        private static readonly IDictionary<string, string> Functions =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Если", "if" },
                { "ПутьСуществует", "PathExists" }
            };

        /// <summary>
        /// These pass through unchanged as Flee operators and literals, unless written with '@',
        /// which forces a variable read.
        /// </summary>
        private static readonly ISet<string> Keywords =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "and", "or", "xor", "not", "true", "false", "null", "in", "mod", "if", "cast" };

        private readonly IEvaluatorEnvironment _environment;
        /// <summary>
        /// Non-null only while an Evaluate call is in progress.
        /// </summary>
        private EvaluatorParams _params;

        public ExpressionEvaluator(IEvaluatorEnvironment environment)
        {
            _environment = environment;
        }

        /// <summary>
        /// The context the expression factories compile in, owned by an evaluator so that the
        /// methods below are the language's functions.
        /// </summary>
        public static ExpressionContext CreateDefaultContext()
        {
            var context = new ExpressionContext(new ExpressionEvaluator(new DefaultEvaluatorEnvironment()));
            context.Options.ParseCulture = new DefaultDocEngineCultureInfo();
            return context;
        }

        /// <summary>
        /// Evaluation errors of the language pass as they are; any other compile or run error comes
        /// out as InvalidExpressionException with the cause inside.
        /// </summary>
        public object Evaluate(EvaluatorParams prms, string expression)
        {
            if (prms == null)
            {
                throw new ArgumentNullException("prms");
            }
            // The previous value is kept so that a nested Evaluate, for example from a function
            // call during execution, hands the outer parameters back in finally.
            EvaluatorParams previous = _params;
            _params = prms;
            try
            {
                string fleeExpression = ToFleeSyntax(expression, prms.BaseDataRef);
                // Create compiles the text with this evaluator as owner; the trailing () runs the
                // compiled delegate.
                return prms.ExpressionFactory.Create(fleeExpression, this)();
            }
            catch (EvaluationException)
            {
                // Language errors are rethrown unwrapped, so callers can tell them apart from
                // malformed expressions.
                throw;
            }
            catch (Exception ex)
            {
                throw new InvalidExpressionException(string.Format("Некорректное выражение '{0}': {1}", expression, ex.Message), ex);
            }
            finally
            {
                _params = previous;
            }
        }

        /// <summary>
        /// The value of an environment variable; an unset one throws UndefinedNodeValueException.
        /// </summary>
        public string GetVariable(string name)
        {
            string value = _environment.GetValue(name);
            if (value == null)
            {
                throw new UndefinedNodeValueException(string.Format("Значение переменной '{0}' не определено", name)) { DataRef = name };
            }
            // With EmptyValuesAsZeros set, an empty value reads as "0". Without it, or when there
            // is no current call, the empty string is returned as is.
            return value.Length == 0 && _params != null && _params.EmptyValuesAsZeros ? "0" : value;
        }

        /// <summary>
        /// ПутьСуществует: true when the source has the path; a relative path starts from the base
        /// path of the call.
        /// </summary>
        public bool PathExists(string path)
        {
            DataPath dataPath;
            try
            {
                dataPath = GetBasePath(_params.BaseDataRef).Combine(DataPath.Parse(path));
            }
            catch (ArgumentException ex)
            {
                // Parse and combine failures come out as ArgumentException and are rewrapped with
                // the offending text.
                throw new InvalidValueException(string.Format("Значение '{0}' не является путем к данным", path), ex) { Value = path };
            }
            // Without a source, every path is reported as missing rather than raising an error.
            return _params.Source != null && _params.Source.HasPath(dataPath);
        }

        private static DataPath GetBasePath(string baseDataRef)
        {
            // A null or empty base means the root path.
            return string.IsNullOrEmpty(baseDataRef) ? DataPath.EmptyPath : DataPath.Parse(baseDataRef);
        }

        private static string ToFleeSyntax(string expression, string baseDataRef)
        {
            var result = new StringBuilder();
            // At the root the base has no components: the path is quoted on its own.
            DataPath groupPath = GetBasePath(baseDataRef);
            if (groupPath.PathComponents.Length == 0)
            {
                groupPath = DataPath.EmptyPath;
            }
            int i = 0;
            while (i < expression.Length)
            {
                char c = expression[i];
                int end;
                if (c == '"')
                {
                    end = FindLiteralEnd(expression, i, '"');
                    result.Append(expression, i, end - i);
                }
                else if (c == '\'')
                {
                    end = FindLiteralEnd(expression, i, '\'');
                    // The span includes both quotes, so 2 is subtracted: 'ab' at i=0 gives end=4
                    // and the text "ab". Math.Max covers a lone quote at the very end, where
                    // end-i-2 is -1.
                    string text = expression.Substring(i + 1, Math.Max(0, end - i - 2));
                    // Backslashes and double quotes are escaped so that the text survives inside a
                    // Flee string literal. Single-quoted text has no escapes of its own.
                    result.Append('"').Append(text.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
                }
                else if (c == '[')
                {
                    end = FindBracketEnd(expression, i);
                    // The whole bracket span, nested brackets included, is rewritten by the
                    // evaluator built for the base path.
                    result.Append(Regex.Replace(expression.Substring(i, end - i), @"^\[.*\]$",
                        ExpressionMatchEvaluatorDelegates.ExpressionMatchEvaluator(groupPath), RegexOptions.Singleline));
                }
                else if (c == '@' || char.IsLetter(c) || c == '_')
                {
                    // A name stops at '.', so in a.b the a and the b are translated separately.
                    // The '@' stays part of the name.
                    end = FindNameEnd(expression, i + 1, false);
                    result.Append(TranslateName(expression, i, end));
                }
                else if (char.IsDigit(c))
                {
                    // Numbers take '.' and letters, so 1.5 stays one token.
                    end = FindNameEnd(expression, i + 1, true);
                    result.Append(expression, i, end - i);
                }
                else
                {
                    end = i + 1;
                    result.Append(c);
                }
                i = end;
            }
            return result.ToString();
        }

        private static string TranslateName(string expression, int start, int end)
        {
            string name = expression.Substring(start, end - start);
            string function;
            if (Functions.TryGetValue(name, out function))
            {
                return function;
            }
            // Whitespace is skipped on both sides: in x . Length, Length counts as a member, and
            // in Foo (1), Foo counts as a call.
            bool memberOrCall = PreviousChar(expression, start) == '.' || NextChar(expression, end) == '(';
            if (name[0] != '@' && (memberOrCall || Keywords.Contains(name)))
            {
                return name;
            }
            // A name that starts with '@' keeps the '@' in the variable name: @X reads the
            // variable "@X".
            return VariableFunction + "(\"" + name + "\")";
        }

        private static int FindLiteralEnd(string expression, int start, char quote)
        {
            for (int i = start + 1; i < expression.Length; i++)
            {
                if (expression[i] == '\\' && quote == '"')
                {
                    // A backslash hides the next character, so \" does not close a double-quoted
                    // literal.
                    i++;
                }
                else if (expression[i] == quote)
                {
                    return i + 1;
                }
            }
            // An unterminated literal runs to the end of the text.
            return expression.Length;
        }

        private static int FindBracketEnd(string expression, int start)
        {
            int depth = 0;
            for (int i = start; i < expression.Length; i++)
            {
                if (expression[i] == '[')
                {
                    // The depth counts nesting, so [a[b]] ends only after the outer ']'.
                    depth++;
                }
                else if (expression[i] == ']' && --depth == 0)
                {
                    return i + 1;
                }
            }
            // An unclosed bracket takes the rest of the text.
            return expression.Length;
        }

        private static int FindNameEnd(string expression, int start, bool number)
        {
            int i = start;
            while (i < expression.Length && (char.IsLetterOrDigit(expression[i]) || expression[i] == '_' || number && expression[i] == '.'))
            {
                i++;
            }
            return i;
        }

        private static char PreviousChar(string expression, int index)
        {
            while (--index >= 0 && char.IsWhiteSpace(expression[index]))
            {
            }
            // Returns '\0' when only whitespace precedes the index.
            return index < 0 ? '\0' : expression[index];
        }

        private static char NextChar(string expression, int index)
        {
            while (index < expression.Length && char.IsWhiteSpace(expression[index]))
            {
                index++;
            }
            // Returns '\0' when only whitespace follows the index.
            return index < expression.Length ? expression[index] : '\0';
        }
    }
}
