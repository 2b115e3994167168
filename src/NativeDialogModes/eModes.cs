using 	UnityEngine;

namespace NativeDialogModes
{
	// different modes how the native share dialog can be opened
	public enum eModes
	{
		/// <summary>
		/// Implicit values 0 and 1; reordering the members swaps their numbers.
		/// </summary>
		WEBVIEW_DIALOG_MODE,		
		FAST_APP_SWITCH_SHARE_DIALOG,
	};
}
