// Stand-in for Leguar.TotalJSON's CreateStringSettings (not the real TotalJSON library): the
// options the vendored Internal.CreateStringRunner reads.
namespace Leguar.TotalJSON
{
    public class CreateStringSettings
    {
        public enum NewLineTypes
        {
            SYSTEM,
            LF,
            CR_LF
        }

        /// <summary>Spaces, line breaks and indentation when true; compact text when false (default).</summary>
        public bool HumanReadable { get; set; }

        /// <summary>Indent with a tab instead of spaces (HumanReadable only).</summary>
        public bool IndentUsingTab { get; set; }

        /// <summary>Spaces per indent level (HumanReadable only), default 4.</summary>
        public int IndentSpaceCount { get; set; } = 4;

        /// <summary>Write '/' in strings as "\/".</summary>
        public bool EscapeForwardSlashes { get; set; }

        public NewLineTypes NewLine { get; set; } = NewLineTypes.SYSTEM;
    }
}
