/*
 * Declares COM-visible enums for the modes in which an add-in is connected and disconnected. Each
 * enum carries a GUID and a TypeIdentifier so it can act as an embedded interop type.
 */
using System.Runtime.InteropServices;

namespace Extensibility 
{
	[GuidAttribute("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
	[TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode")]
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup = 0,
		ext_cm_Startup = 1,
		ext_cm_External = 2,
		ext_cm_CommandLine = 3,
		ext_cm_Solution = 4,
		ext_cm_UISetup = 5,
	}
	
	[GuidAttribute("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
	[TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode")]
	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown = 0,
		ext_dm_UserClosed = 1,
		ext_dm_UISetupComplete = 2,
		ext_dm_SolutionClosed = 3,
	}
}
