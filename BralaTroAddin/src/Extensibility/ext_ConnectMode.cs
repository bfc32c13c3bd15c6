/*
 * Connection modes for OnConnection, implicitly numbered 0 (ext_cm_AfterStartup) through 5
 * (ext_cm_UISetup) by declaration order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Extensibility
{
	[Guid("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup,
		ext_cm_Startup,
		ext_cm_External,
		ext_cm_CommandLine,
		ext_cm_Solution,
		ext_cm_UISetup
	}
}
