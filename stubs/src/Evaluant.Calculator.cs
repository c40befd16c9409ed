// Stand-in for the Evaluant.Calculator expression library (not served on NuGet), with what
// 013_VELRETEC's statement formulas use: new Expression(text).Evaluate(), the text being numbers
// joined by + - * / with parentheses and unary minus ("100-(-30)", "10+-5", "(1.5+2)*4").
// Evaluate() returns a boxed decimal, since the callers cast the result with (decimal).
using System;
using System.Globalization;

namespace Evaluant.Calculator
{
    public class Expression
    {
        private readonly string _expression;
        private int _position;

        public Expression(string expression)
        {
            this._expression = expression ?? "";
        }

        public object Evaluate()
        {
            this._position = 0;
            decimal result = this._sum();
            this._skipSpace();
            if (this._position < this._expression.Length)
            {
                throw new FormatException("Unexpected '" + this._expression[this._position] + "' at " + this._position + " in: " + this._expression);
            }
            return result;
        }

        private void _skipSpace()
        {
            while (this._position < this._expression.Length && char.IsWhiteSpace(this._expression[this._position]))
            {
                this._position++;
            }
        }

        private bool _take(char c)
        {
            this._skipSpace();
            if (this._position < this._expression.Length && this._expression[this._position] == c)
            {
                this._position++;
                return true;
            }
            return false;
        }

        private decimal _sum()
        {
            decimal value = this._product();
            while (true)
            {
                if (this._take('+'))
                {
                    value += this._product();
                }
                else if (this._take('-'))
                {
                    value -= this._product();
                }
                else
                {
                    return value;
                }
            }
        }

        private decimal _product()
        {
            decimal value = this._unary();
            while (true)
            {
                if (this._take('*'))
                {
                    value *= this._unary();
                }
                else if (this._take('/'))
                {
                    value /= this._unary();
                }
                else
                {
                    return value;
                }
            }
        }

        private decimal _unary()
        {
            if (this._take('-'))
            {
                return -this._unary();
            }
            if (this._take('+'))
            {
                return this._unary();
            }
            if (this._take('('))
            {
                decimal value = this._sum();
                if (!this._take(')'))
                {
                    throw new FormatException("Missing ')' at " + this._position + " in: " + this._expression);
                }
                return value;
            }
            // Anything other than a digit or point here, such as a function name, a parameter or a
            // comparison operator that the Evaluant.Calculator library accepts, raises
            // FormatException in this stub instead of being evaluated.
            this._skipSpace();
            int start = this._position;
            while (this._position < this._expression.Length && (char.IsDigit(this._expression[this._position]) || this._expression[this._position] == '.'))
            {
                this._position++;
            }
            if (this._position == start)
            {
                throw new FormatException("Number expected at " + start + " in: " + this._expression);
            }
            return decimal.Parse(this._expression.Substring(start, this._position - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }
    }
}
