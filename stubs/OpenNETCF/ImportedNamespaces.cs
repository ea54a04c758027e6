// Stands in for the OpenNETCF namespaces that the program imports with "using" but takes nothing from
// (OpenNETCF.Win32, OpenNETCF.Net, OpenNETCF.Configuration, OpenNETCF.Runtime.InteropServices,
// OpenNETCF.WindowsCE.Forms). A namespace exists only through a type in it, so each holds one
// internal marker type that no caller can see.

namespace OpenNETCF.Win32
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace OpenNETCF.Net
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace OpenNETCF.Configuration
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace OpenNETCF.Runtime.InteropServices
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}

namespace OpenNETCF.WindowsCE.Forms
{
	/// <summary>Makes the namespace exist for the program's using directives.</summary>
	internal static class NamespaceMarker
	{
	}
}
