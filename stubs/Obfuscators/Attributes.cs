// Stand-in for the OPS (Obfuscator Pro) and Beebyte obfuscator attributes (not the real obfuscators):
// markers with no effect, as no obfuscation runs here.
using System;

namespace OPS.Obfuscator.Attribute
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class DoNotObfuscateClassAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class DoNotObfuscateAttribute : System.Attribute { }

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class DoNotRenameAttribute : System.Attribute { }
}

namespace Beebyte.Obfuscator
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class SkipRenameAttribute : Attribute { }
}
