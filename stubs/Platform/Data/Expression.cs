// Stand-in for the platform's formula engine (N_MISPRO.Utility.gtExpression): evaluates the
// price and freight formulas the program stores, after it has put numbers in place of their
// tokens. Numbers, + - * / % ^, parentheses, comparisons (= <> != > < >= <=, giving 1 or 0) and
// the functions ROUND, ABS, MAX, MIN, CEILING, FLOOR, INT, SQRT, POWER and IF. Anything else,
// and a division by zero, throws.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BraraRia.N_MISPRO.Utility
{
    public class gtExpression
    {
        private string _text;
        private int _pos;

        public double Evaluate(string expression)
        {
            _text = (expression ?? "").Replace("×", "*").Replace("÷", "/").Replace("（", "(").Replace("）", ")").Replace("，", ",");
            _pos = 0;
            double v = Comparison();
            SkipBlanks();
            if (_pos < _text.Length) throw Error("unexpected '" + _text[_pos] + "'");
            if (double.IsNaN(v) || double.IsInfinity(v)) throw new ArithmeticException("formula result is not a number: " + expression);
            return v;
        }

        private double Comparison()
        {
            double left = Sum();
            while (true)
            {
                SkipBlanks();
                string op = Match(">=", "<=", "<>", "!=", "=", ">", "<");
                if (op == null) return left;
                double right = Sum();
                bool r;
                switch (op)
                {
                    case ">=": r = left >= right; break;
                    case "<=": r = left <= right; break;
                    case "<>": case "!=": r = left != right; break;
                    case "=": r = left == right; break;
                    case ">": r = left > right; break;
                    default: r = left < right; break;
                }
                left = r ? 1 : 0;
            }
        }

        private double Sum()
        {
            double v = Product();
            while (true)
            {
                SkipBlanks();
                if (Match("+") != null) v += Product();
                else if (Match("-") != null) v -= Product();
                else return v;
            }
        }

        private double Product()
        {
            double v = Power();
            while (true)
            {
                SkipBlanks();
                if (Match("*") != null) v *= Power();
                else if (Match("/") != null)
                {
                    double d = Power();
                    if (d == 0) throw new DivideByZeroException("division by zero in formula: " + _text);
                    v /= d;
                }
                else if (Match("%") != null)
                {
                    double d = Power();
                    if (d == 0) throw new DivideByZeroException("division by zero in formula: " + _text);
                    v %= d;
                }
                else return v;
            }
        }

        private double Power()
        {
            double v = Unary();
            SkipBlanks();
            if (Match("^") != null) return Math.Pow(v, Power());
            return v;
        }

        private double Unary()
        {
            SkipBlanks();
            if (Match("-") != null) return -Unary();
            if (Match("+") != null) return Unary();
            return Primary();
        }

        private double Primary()
        {
            SkipBlanks();
            if (_pos >= _text.Length) throw Error("formula ends too early");
            char c = _text[_pos];
            if (c == '(')
            {
                _pos++;
                double v = Comparison();
                Expect(")");
                return v;
            }
            if (char.IsDigit(c) || c == '.')
            {
                int start = _pos;
                while (_pos < _text.Length && (char.IsDigit(_text[_pos]) || _text[_pos] == '.')) _pos++;
                if (_pos < _text.Length && (_text[_pos] == 'e' || _text[_pos] == 'E'))
                {
                    int save = _pos++;
                    if (_pos < _text.Length && (_text[_pos] == '+' || _text[_pos] == '-')) _pos++;
                    if (_pos < _text.Length && char.IsDigit(_text[_pos])) while (_pos < _text.Length && char.IsDigit(_text[_pos])) _pos++;
                    else _pos = save;
                }
                if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
                    throw Error("bad number");
                return n;
            }
            if (char.IsLetter(c))
            {
                int start = _pos;
                while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_')) _pos++;
                string name = _text.Substring(start, _pos - start).ToUpperInvariant();
                SkipBlanks();
                if (Match("(") == null) throw Error("unknown name " + name);
                List<double> args = new List<double>();
                SkipBlanks();
                if (Match(")") == null)
                {
                    do args.Add(Comparison()); while (Match(",") != null);
                    Expect(")");
                }
                return Call(name, args);
            }
            throw Error("unexpected '" + c + "'");
        }

        private double Call(string name, List<double> a)
        {
            switch (name)
            {
                case "ROUND": Need(name, a, 1, 2); return Math.Round(a[0], a.Count > 1 ? (int)a[1] : 0, MidpointRounding.AwayFromZero);
                case "ABS": Need(name, a, 1, 1); return Math.Abs(a[0]);
                case "MAX": Need(name, a, 1, int.MaxValue); { double m = a[0]; foreach (double x in a) m = Math.Max(m, x); return m; }
                case "MIN": Need(name, a, 1, int.MaxValue); { double m = a[0]; foreach (double x in a) m = Math.Min(m, x); return m; }
                case "CEILING": Need(name, a, 1, 1); return Math.Ceiling(a[0]);
                case "FLOOR": Need(name, a, 1, 1); return Math.Floor(a[0]);
                case "INT": Need(name, a, 1, 1); return Math.Truncate(a[0]);
                case "SQRT": Need(name, a, 1, 1); return Math.Sqrt(a[0]);
                case "POWER": Need(name, a, 2, 2); return Math.Pow(a[0], a[1]);
                case "IF": case "IIF": Need(name, a, 3, 3); return a[0] != 0 ? a[1] : a[2];
                default: throw Error("unknown function " + name);
            }
        }

        private void Need(string name, List<double> args, int min, int max)
        {
            if (args.Count < min || args.Count > max) throw Error(name + " takes " + min + (max == min ? "" : " or more") + " arguments");
        }

        private string Match(params string[] tokens)
        {
            foreach (string t in tokens)
                if (string.CompareOrdinal(_text, _pos, t, 0, t.Length) == 0) { _pos += t.Length; return t; }
            return null;
        }

        private void Expect(string token)
        {
            SkipBlanks();
            if (Match(token) == null) throw Error("'" + token + "' expected");
        }

        private void SkipBlanks()
        {
            while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos])) _pos++;
        }

        private FormatException Error(string what) => new FormatException("formula syntax error at " + _pos + ": " + what + " in " + _text);
    }
}
