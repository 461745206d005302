// Stand-in for mXparser (org.mariuszgromada.math.mxparser), which NuGet does not serve: a small real evaluator of
// numbers, argument names, + - * / ^, unary minus and parentheses. Bad syntax makes checkSyntax() false and calculate() NaN.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace org.mariuszgromada.math.mxparser
{
    public class Argument
    {
        public Argument(string definition)
        {
            var partes = definition.Split(new[] { '=' }, 2);
            Name = partes[0].Trim();
            Value = partes.Length == 2 ? new Expression(partes[1]).calculate() : double.NaN;
        }

        public string Name { get; }
        public double Value { get; }
    }

    public class Expression
    {
        private readonly string _texto;
        private readonly Dictionary<string, double> _argumentos;
        private int _posicao;

        public Expression(string texto, params Argument[] argumentos)
        {
            _texto = texto ?? "";
            _argumentos = argumentos.GroupBy(a => a.Name).ToDictionary(g => g.Key, g => g.Last().Value);
        }

        public bool checkSyntax() => Avalia() != null;

        public double calculate() => Avalia() ?? double.NaN;

        private double? Avalia()
        {
            _posicao = 0;
            try
            {
                var valor = Soma();
                return Proximo() == '\0' ? valor : (double?)null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private double Soma()
        {
            var valor = Produto();
            while (Proximo() == '+' || Proximo() == '-')
                valor = _texto[_posicao++] == '+' ? valor + Produto() : valor - Produto();
            return valor;
        }

        private double Produto()
        {
            var valor = Unario();
            while (Proximo() == '*' || Proximo() == '/')
                valor = _texto[_posicao++] == '*' ? valor * Unario() : valor / Unario();
            return valor;
        }

        private double Unario()
        {
            if (Proximo() == '-') { _posicao++; return -Unario(); }
            if (Proximo() == '+') { _posicao++; return Unario(); }
            var valor = Primario();
            if (Proximo() != '^') return valor;
            _posicao++;
            return Math.Pow(valor, Unario());
        }

        private double Primario()
        {
            var c = Proximo();
            if (c == '(')
            {
                _posicao++;
                var valor = Soma();
                if (Proximo() != ')') throw new FormatException();
                _posicao++;
                return valor;
            }
            var inicio = _posicao;
            if (char.IsDigit(c) || c == '.')
            {
                while (_posicao < _texto.Length && (char.IsDigit(_texto[_posicao]) || _texto[_posicao] == '.')) _posicao++;
                return double.Parse(_texto.Substring(inicio, _posicao - inicio), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
            }
            while (_posicao < _texto.Length && (char.IsLetterOrDigit(_texto[_posicao]) || _texto[_posicao] == '_')) _posicao++;
            if (_posicao > inicio && _argumentos.TryGetValue(_texto.Substring(inicio, _posicao - inicio), out var argumento))
                return argumento;
            // A name that is not one of the given arguments throws here and ends as NaN, while
            // mXparser also accepts its built-in constants and functions, such as pi or sin.
            throw new FormatException();
        }

        private char Proximo()
        {
            while (_posicao < _texto.Length && char.IsWhiteSpace(_texto[_posicao])) _posicao++;
            return _posicao < _texto.Length ? _texto[_posicao] : '\0';
        }
    }
}
