// Stand-in for the ootii Message Dispatcher plug-in: EnemySpawnManager only names its namespace (`using com.ootii.Messages;`) and calls nothing in it.
namespace com.ootii.Messages
{
    internal static class NamespaceMarker
    {
    }
}
