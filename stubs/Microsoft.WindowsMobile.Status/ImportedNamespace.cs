// Stands in for Microsoft.WindowsMobile.Status (Microsoft.WindowsMobile.Status.dll), which the program
// imports with "using" but takes nothing from. A namespace exists only through a type in it, so it
// holds one internal marker type that no caller can see.

namespace Microsoft.WindowsMobile.Status
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}
