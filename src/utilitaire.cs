/*
 * Opens the application's help file on Windows CE by starting peghelp.exe through the native
 * CreateProcess in CoreDll.DLL, with the file path as its command line. The managed wrapper fills
 * in the unused native arguments and turns the native result into a bool. If the launch fails, an
 * error message naming the file is shown.
 */
using System;
using System.Runtime.InteropServices;

namespace MyPocketCalc {
	public class Utilitaire {
	    #region Erreurs
		public static void AfficherAide(string _fichier) {
			string helpviewerPath = "\\Windows\\peghelp.exe";
			if (!CreateProcess(helpviewerPath, _fichier, null))
				Erreur.afficherErreur("Failed to open help file '" + _fichier + "'.");
		}
		/// <summary>
		/// The sender/EventArgs signature lets this be attached directly as an event handler.
		/// </summary>
		public static void AfficherAide(object sender, EventArgs e) {
		    AfficherAide(Parametres.applicationPath + "\\MyPocketCalc.htm");
		}
		#endregion

		//
		// The CreateProcess function creates a new process and its primary thread.
		// The new process runs the specified executable file.
		//
		[DllImport("CoreDll.DLL", SetLastError=true)]
		private extern static int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes,IntPtr lpThreadAttributes,int boolInheritHandles,int dwCreationFlags,IntPtr lpEnvironment,IntPtr lpszCurrentDir,byte[] si,ProcessInfo pi);

		/// <summary>
		/// Sequential layout keeps the four fields in declaration order so the native call can fill
		/// them.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class ProcessInfo {
			public int hProcess;
			public int hThread;
			public int ProcessID;
			public int ThreadID;
		}

		public static bool CreateProcess(string ExeName, string CmdLine, ProcessInfo pi) {
			// Callers may pass null; a fresh instance is then created to receive the process and
			// thread handles and IDs.
			if (pi == null) pi = new ProcessInfo();
			byte[] si = new byte[128];
			// The native function returns nonzero on success, which maps to true.
			return CreateProcess(ExeName, CmdLine, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, si, pi) != 0;
		}
	}
}
