// Stand-in for Leguar.TotalJSON's value kinds (not the real TotalJSON library): string, number,
// boolean and null values, internal here because the game only reaches them through JSON/JArray getters.
using System;
using System.Globalization;
using System.Numerics;
using Leguar.TotalJSON.Internal;

namespace Leguar.TotalJSON
{
    /// <summary>
    /// These value kinds are internal here, so game code can neither create nor name them and only
    /// reaches them through JSON and JArray getters. In TotalJSON, JString, JNumber, JBoolean and
    /// JNull are public classes.
    /// </summary>
    internal sealed class JString : JValue
    {
        internal JString(string value)
        {
            Value = value;
        }

        internal string Value { get; private set; }

        internal override void zCreate(CreateStringRunner runner)
        {
            WriteString(runner, Value);
        }

        internal static void WriteString(CreateStringRunner runner, string s)
        {
            runner.append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': runner.append("\\\""); break;
                    case '\\': runner.append("\\\\"); break;
                    case '\b': runner.append("\\b"); break;
                    case '\f': runner.append("\\f"); break;
                    case '\n': runner.append("\\n"); break;
                    case '\r': runner.append("\\r"); break;
                    case '\t': runner.append("\\t"); break;
                    case '/':
                        if (runner.doEscapeForwardSlashes()) runner.append("\\/");
                        else runner.append('/');
                        break;
                    default:
                        if (c < 0x20) runner.append("\\u" + ((int)c).ToString("x4"));
                        else runner.append(c);
                        break;
                }
            }
            runner.append('"');
        }
    }

    /// <summary>A number kept as its JSON text, so integer reads are exact and floats are detected.</summary>
    internal sealed class JNumber : JValue
    {
        internal JNumber(string text)
        {
            Text = text;
        }

        internal string Text { get; private set; }

        internal bool IsFloatingPoint
        {
            get { return Text.IndexOf('.') >= 0 || Text.IndexOf('e') >= 0 || Text.IndexOf('E') >= 0; }
        }

        internal int AsInt()
        {
            if (IsFloatingPoint)
                throw new JNumberFormatException(Text, "int");
            BigInteger v;
            if (!BigInteger.TryParse(Text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v))
                throw new JNumberFormatException(Text);
            if (v < int.MinValue || v > int.MaxValue)
                throw new JNumberOverflowException(Text, "int",
                    int.MinValue.ToString(CultureInfo.InvariantCulture), int.MaxValue.ToString(CultureInfo.InvariantCulture));
            return (int)v;
        }

        internal override void zCreate(CreateStringRunner runner)
        {
            runner.append(Text);
        }
    }

    internal sealed class JBoolean : JValue
    {
        internal JBoolean(bool value)
        {
            Value = value;
        }

        internal bool Value { get; private set; }

        internal override void zCreate(CreateStringRunner runner)
        {
            runner.append(Value ? "true" : "false");
        }
    }

    internal sealed class JNull : JValue
    {
        internal override void zCreate(CreateStringRunner runner)
        {
            runner.append("null");
        }
    }
}
