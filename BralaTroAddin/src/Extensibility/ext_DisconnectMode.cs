/*
 * Disconnection modes for OnDisconnection, implicitly numbered 0 (ext_dm_HostShutdown) through 3
 * (ext_dm_SolutionClosed) by declaration order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Extensibility
{
	[Guid("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown,
		ext_dm_UserClosed,
		ext_dm_UISetupComplete,
		ext_dm_SolutionClosed
	}
}
