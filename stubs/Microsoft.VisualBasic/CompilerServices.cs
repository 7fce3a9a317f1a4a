// Stand-in for Microsoft.VisualBasic.CompilerServices (not in Debian's Mono): the members Emu64 uses.
using System;

namespace Microsoft.VisualBasic.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DesignerGeneratedAttribute : Attribute
    {
    }

    public static class Conversions
    {
        public static string ToString(object value)
        {
            return value == null ? null : value.ToString();
        }
    }
}
