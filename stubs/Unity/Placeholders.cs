// Stands in for UnityEngine.Serialization and UnityEngine.TextCore: src only names them in using lines, so they just need to exist.
namespace UnityEngine.Serialization
{
    internal static class NamespacePlaceholder { }
}

namespace UnityEngine.TextCore
{
    internal static class NamespacePlaceholder { }
}
