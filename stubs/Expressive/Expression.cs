// Stand-in for the Expressive expression library (not served here): a small evaluator of the
// subset the achievement conditions use: int, decimal, string ('..' or "..") and true/false
// literals, registered function calls, ! && || == != > >= < <= and parentheses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Expressive.Expressions;
using Expressive.Functions;

namespace Expressive.Expressions
{
    public interface IExpression
    {
        object Evaluate(IDictionary<string, object> variables);
    }
}

namespace Expressive.Functions
{
    public interface IFunction
    {
        IDictionary<string, object> Variables { get; set; }
        string Name { get; }
        object Evaluate(IExpression[] parameters, ExpressiveOptions options);
    }
}

namespace Expressive
{
    [Flags]
    public enum ExpressiveOptions
    {
        None = 0
    }

    public class Expression
    {
        /// <summary>
        /// Only these tokens are read in this stub, so arithmetic such as + - * / and [variable]
        /// references stop the parse with a FormatException, which EvaluateAsync passes to the
        /// callback; Expressive evaluates them.
        /// </summary>
        private static readonly Regex Token = new Regex(@"\s*(?:(\d+(?:\.\d+)?)|'([^']*)'|""([^""]*)""|([A-Za-z_]\w*)|(&&|\|\||>=|<=|==|!=|[<>!(),]))");

        private readonly string _text;
        private readonly Dictionary<string, IFunction> _functions = new Dictionary<string, IFunction>(StringComparer.OrdinalIgnoreCase);
        private List<Match> _tokens;
        private int _at;

        public Expression(string expression)
        {
            _text = expression;
        }

        public void RegisterFunction(IFunction function)
        {
            _functions.Add(function.Name, function);
        }

        /// <summary>
        /// Evaluates on the caller's thread, then calls back with (null, result), or with
        /// (message, null) when the text does not parse or evaluate.
        /// </summary>
        public void EvaluateAsync(Action<string, object> callback, IDictionary<string, object> variables)
        {
            object result;
            try
            {
                result = Parse().Evaluate(variables);
            }
            catch (Exception e)
            {
                callback(e.Message, null);
                return;
            }
            callback(null, result);
        }

        private IExpression Parse()
        {
            _tokens = new List<Match>();
            _at = 0;
            var position = 0;
            while (position < _text.Length && _text.Substring(position).Trim().Length > 0)
            {
                var match = Token.Match(_text, position);
                if (!match.Success || match.Index != position) throw new FormatException("Unexpected text at " + position + " in '" + _text + "'");
                _tokens.Add(match);
                position += match.Length;
            }
            var expression = ParseOr();
            if (_at < _tokens.Count) throw new FormatException("Unexpected '" + _tokens[_at].Value.Trim() + "' in '" + _text + "'");
            return expression;
        }

        private string Peek()
        {
            return _at < _tokens.Count ? _tokens[_at].Groups[5].Value : null;
        }

        private void Expect(string op)
        {
            if (Peek() != op) throw new FormatException("'" + op + "' expected in '" + _text + "'");
            _at++;
        }

        private IExpression ParseOr()
        {
            var left = ParseAnd();
            while (Peek() == "||")
            {
                _at++;
                var l = left;
                var r = ParseAnd();
                left = new Node(v => Convert.ToBoolean(l.Evaluate(v)) || Convert.ToBoolean(r.Evaluate(v)));
            }
            return left;
        }

        private IExpression ParseAnd()
        {
            var left = ParseComparison();
            while (Peek() == "&&")
            {
                _at++;
                var l = left;
                var r = ParseComparison();
                left = new Node(v => Convert.ToBoolean(l.Evaluate(v)) && Convert.ToBoolean(r.Evaluate(v)));
            }
            return left;
        }

        private IExpression ParseComparison()
        {
            var left = ParseUnary();
            var op = Peek();
            if (op != "==" && op != "!=" && op != ">" && op != ">=" && op != "<" && op != "<=") return left;
            _at++;
            var right = ParseUnary();
            return new Node(v => Compare(op, left.Evaluate(v), right.Evaluate(v)));
        }

        private static bool Compare(string op, object a, object b)
        {
            int order;
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string) && !(a is bool) && !(b is bool))
            {
                order = Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }
            else if (op == "==" || op == "!=")
            {
                order = Equals(a, b) ? 0 : 1;
            }
            else
            {
                throw new InvalidOperationException("Cannot compare " + a + " and " + b);
            }
            switch (op)
            {
                case "==": return order == 0;
                case "!=": return order != 0;
                case ">": return order > 0;
                case ">=": return order >= 0;
                case "<": return order < 0;
                default: return order <= 0;
            }
        }

        private IExpression ParseUnary()
        {
            if (Peek() == "!")
            {
                _at++;
                var operand = ParseUnary();
                return new Node(v => !Convert.ToBoolean(operand.Evaluate(v)));
            }
            return ParsePrimary();
        }

        private IExpression ParsePrimary()
        {
            if (_at >= _tokens.Count) throw new FormatException("Unexpected end of '" + _text + "'");
            var token = _tokens[_at++];
            if (token.Groups[1].Success)
            {
                var text = token.Groups[1].Value;
                object number = text.Contains(".") ? (object) decimal.Parse(text, CultureInfo.InvariantCulture) : int.Parse(text, CultureInfo.InvariantCulture);
                return new Node(v => number);
            }
            if (token.Groups[2].Success || token.Groups[3].Success)
            {
                var text = token.Groups[2].Success ? token.Groups[2].Value : token.Groups[3].Value;
                return new Node(v => text);
            }
            if (token.Groups[4].Success)
            {
                var name = token.Groups[4].Value;
                if (name == "true" || name == "false")
                {
                    var value = name == "true";
                    return new Node(v => value);
                }
                return ParseCall(name);
            }
            if (token.Groups[5].Value == "(")
            {
                var inner = ParseOr();
                Expect(")");
                return inner;
            }
            throw new FormatException("Unexpected '" + token.Value.Trim() + "' in '" + _text + "'");
        }

        private IExpression ParseCall(string name)
        {
            IFunction function;
            if (!_functions.TryGetValue(name, out function)) throw new InvalidOperationException("Function '" + name + "' is not registered");
            Expect("(");
            var parameters = new List<IExpression>();
            if (Peek() != ")")
            {
                parameters.Add(ParseOr());
                while (Peek() == ",")
                {
                    _at++;
                    parameters.Add(ParseOr());
                }
            }
            Expect(")");
            var arguments = parameters.ToArray();
            return new Node(v =>
            {
                function.Variables = v;
                return function.Evaluate(arguments, ExpressiveOptions.None);
            });
        }

        private class Node : IExpression
        {
            private readonly Func<IDictionary<string, object>, object> _evaluate;

            public Node(Func<IDictionary<string, object>, object> evaluate)
            {
                _evaluate = evaluate;
            }

            public object Evaluate(IDictionary<string, object> variables)
            {
                return _evaluate(variables);
            }
        }
    }
}
