// Stand-in for Unity's UI namespace: InAppHandler imports UnityEngine.UI but uses none of its types,
// so the namespace only has to exist.
namespace UnityEngine.UI
{
    internal static class Namespace
    {
    }
}
