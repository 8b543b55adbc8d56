// Stand-in for the namespace DarkTonic.MasterAudio, which the game only imports (a using line) and never uses.
namespace DarkTonic.MasterAudio
{
	internal static class NamespaceStandIn { }
}
