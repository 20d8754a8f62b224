/*
 * Managed layout of the Win32 COPYDATASTRUCT; lpData marshals as an ANSI string pointer.
 */
using System.Runtime.InteropServices;

namespace DeskInfo.App.Models
{
	public struct COPYDATASTRUCT
	{
		public nint dwData;
		public int cbData;

		[MarshalAs(UnmanagedType.LPStr)] 
		public string lpData;
	}
}
