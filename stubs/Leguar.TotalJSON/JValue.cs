// Stand-in for Leguar.TotalJSON's JValue (not the real TotalJSON library): the abstract base of all
// JSON values, with CreateString/ToString written through the vendored Internal.CreateStringRunner.
using Leguar.TotalJSON.Internal;

namespace Leguar.TotalJSON
{
    public abstract class JValue
    {
        internal JValue()
        {
        }

        /// <summary>Compact JSON text of this value.</summary>
        public string CreateString()
        {
            return CreateString(new CreateStringSettings());
        }

        /// <summary>JSON text of this value, formatted as the settings say.</summary>
        public string CreateString(CreateStringSettings settings)
        {
            CreateStringRunner runner = new CreateStringRunner(settings ?? new CreateStringSettings());
            zCreate(runner);
            return runner.build();
        }

        public override string ToString()
        {
            return CreateString();
        }

        internal abstract void zCreate(CreateStringRunner runner);
    }
}
