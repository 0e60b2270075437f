// Stand-in for Leguar.TotalJSON's JSON object class (not the real TotalJSON library): parse from
// text and the strict typed getters the game calls.
using System;
using System.Collections.Generic;
using Leguar.TotalJSON.Internal;

namespace Leguar.TotalJSON
{
    /// <summary>A JSON object: keys in their original order mapped to values.</summary>
    public class JSON : JValue
    {
        private readonly List<string> keys = new List<string>();
        private readonly Dictionary<string, JValue> map = new Dictionary<string, JValue>();

        /// <summary>
        /// An object made with this constructor stays empty for game code: TotalJSON's public Add
        /// is absent, and only the parser fills entries through the internal AddValue.
        /// </summary>
        public JSON()
        {
        }

        /// <summary>Parses text holding one JSON object; anything else throws ParseException.</summary>
        public static JSON ParseString(string jsonString)
        {
            if (jsonString == null)
                throw new JArgumentNullException("jsonString", "Parameter can not be null");
            JValue v = JsonTextParser.Parse(jsonString);
            JSON json = v as JSON;
            if (json == null)
                throw new ParseException("JSON.ParseString: text is not a JSON object but " + v.GetType().Name);
            return json;
        }

        public bool ContainsKey(string key)
        {
            if (key == null)
                throw new JArgumentNullException("key", "Parameter can not be null");
            return map.ContainsKey(key);
        }

        public string GetString(string key)
        {
            JValue v = GetValue(key);
            if (v is JNull) throw new JValueNullException(key, "string", "");
            JString s = v as JString;
            if (s == null) throw new JValueTypeException(key, v, "string", "");
            return s.Value;
        }

        /// <summary>An integer number; a floating point number throws JNumberFormatException, out of range JNumberOverflowException.</summary>
        public int GetInt(string key)
        {
            JValue v = GetValue(key);
            if (v is JNull) throw new JValueNullException(key, "int", "");
            JNumber n = v as JNumber;
            if (n == null) throw new JValueTypeException(key, v, "int", "");
            return n.AsInt();
        }

        public bool GetBool(string key)
        {
            JValue v = GetValue(key);
            if (v is JNull) throw new JValueNullException(key, "bool", "");
            JBoolean b = v as JBoolean;
            if (b == null) throw new JValueTypeException(key, v, "bool", "");
            return b.Value;
        }

        public JSON GetJSON(string key)
        {
            JValue v = GetValue(key);
            if (v is JNull) throw new JValueNullException(key, "JSON", "");
            JSON j = v as JSON;
            if (j == null) throw new JValueTypeException(key, v, "JSON", "");
            return j;
        }

        public JArray GetJArray(string key)
        {
            JValue v = GetValue(key);
            if (v is JNull) throw new JValueNullException(key, "JArray", "");
            JArray a = v as JArray;
            if (a == null) throw new JValueTypeException(key, v, "JArray", "");
            return a;
        }

        private JValue GetValue(string key)
        {
            if (key == null)
                throw new JArgumentNullException("key", "Parameter can not be null");
            JValue v;
            if (!map.TryGetValue(key, out v))
                throw new JSONKeyNotFoundException("Key \"" + key + "\" does not exist in this JSON object");
            return v;
        }

        /// <summary>Used by the parser; a repeated key throws JSONKeyAlreadyExistsException.</summary>
        internal void AddValue(string key, JValue value)
        {
            if (map.ContainsKey(key))
                throw new JSONKeyAlreadyExistsException(key);
            keys.Add(key);
            map.Add(key, value);
        }

        internal override void zCreate(CreateStringRunner runner)
        {
            if (keys.Count == 0)
            {
                runner.append("{}");
                return;
            }
            runner.appendNL('{', 1);
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0) runner.appendNL(',', 0);
                JString.WriteString(runner, keys[i]);
                runner.appendCS(':', true);
                map[keys[i]].zCreate(runner);
            }
            runner.appendNL(-1, '}');
        }
    }
}
