// Stand-in for the Unity engine's namespace UnityEngine.Networking, which player_sc imports and
// uses nothing of.
namespace UnityEngine.Networking
{
}
