// Stand-in for the JsonFx library: only the namespace that CreditsTextBuilder imports (and does not use).
namespace JsonFx.Json
{
	internal static class NamespaceMarker
	{
	}
}
