// Stand-in for Leguar.TotalJSON's JArray (not the real TotalJSON library): parse from text and the
// members the game calls.
using System.Collections.Generic;
using Leguar.TotalJSON.Internal;

namespace Leguar.TotalJSON
{
    public class JArray : JValue
    {
        private readonly List<JValue> items = new List<JValue>();

        public JArray()
        {
        }

        /// <summary>Parses text holding one JSON array; anything else throws ParseException.</summary>
        public static JArray ParseString(string jsonString)
        {
            if (jsonString == null)
                throw new JArgumentNullException("jsonString", "Parameter can not be null");
            JValue v = JsonTextParser.Parse(jsonString);
            JArray a = v as JArray;
            if (a == null)
                throw new ParseException("JArray.ParseString: text is not a JSON array but " + v.GetType().Name);
            return a;
        }

        public int Length { get { return items.Count; } }

        public JSON GetJSON(int index)
        {
            JValue v = GetValue(index);
            if (v is JNull) throw new JValueNullException(index, "JSON");
            JSON j = v as JSON;
            if (j == null) throw new JValueTypeException(index, v, "JSON");
            return j;
        }

        /// <summary>All elements as JSON objects; any other element (null included) throws JValueTypeException.</summary>
        public JSON[] AsJSONArray()
        {
            JSON[] result = new JSON[items.Count];
            for (int i = 0; i < items.Count; i++)
                result[i] = GetJSON(i);
            return result;
        }

        private JValue GetValue(int index)
        {
            if (index < 0 || index >= items.Count)
                throw new JArrayIndexOutOfRangeException("index", index,
                    "Index " + index + " is out of range, array length is " + items.Count);
            return items[index];
        }

        /// <summary>
        /// AddValue is internal and only the parser fills it, so game code can't build arrays.
        /// TotalJSON's JArray has a public Add for appending values in code.
        /// </summary>
        internal void AddValue(JValue value)
        {
            items.Add(value);
        }

        internal override void zCreate(CreateStringRunner runner)
        {
            if (items.Count == 0)
            {
                runner.append("[]");
                return;
            }
            runner.appendNL('[', 1);
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) runner.appendNL(',', 0);
                items[i].zCreate(runner);
            }
            runner.appendNL(-1, ']');
        }
    }
}
