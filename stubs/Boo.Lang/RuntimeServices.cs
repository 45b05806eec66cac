// Stand-in for the Boo runtime (Boo.Lang); not Boo. Only string concatenation by op_Addition.
namespace Boo.Lang
{
    public abstract class AbstractGenerator
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(object lhs, object rhs)
        {
            return string.Concat(lhs, rhs);
        }
    }
}
