/*
 * Declares the COM add-in connection interface by its GUID, so the runtime binds to the existing
 * interface rather than defining a new one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Extensibility
{
	[Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
	[ComImport]
	public interface IDTExtensibility2
	{
		/// <summary>
		/// Declaration order sets the vtable slots, so these members must not be reordered.
		/// </summary>
		[DispId(1)]
		void OnConnection([In] [MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In] [MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In] ref Array custom);

		[DispId(2)]
		void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In] ref Array custom);

		[DispId(3)]
		void OnAddInsUpdate([In] ref Array custom);

		[DispId(4)]
		void OnStartupComplete([In] ref Array custom);

		[DispId(5)]
		void OnBeginShutdown([In] ref Array custom);
	}
}
