using System;
using System.IO;
using System.Runtime.CompilerServices;


namespace AlarmButtonMonitor
{
	public struct PathCheck
	{
		public static string PathApp => PathCheck.pathApp;

		public static string PathData;

		public static string PathBackup;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IssetPath(string value, bool creat = false)
		{
			bool flag = Directory.Exists(value);
			if (creat && !flag)
			{
				Directory.CreateDirectory(value);
			}
			return flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PathCheck()
		{
			PathCheck.pathApp = AppDomain.CurrentDomain.BaseDirectory.TrimEnd("$W NU\u001a\\W ".ToCharArray());
			PathCheck.PathData = AppDomain.CurrentDomain.BaseDirectory.TrimEnd("$W NU\u001a\\W ".ToCharArray()) + "$ yxlfb%k!}\u0001}$&f #7*e ";
			PathCheck.PathBackup = AppDomain.CurrentDomain.BaseDirectory.TrimEnd("$W NU\u001a\\W ".ToCharArray()) + "!0 U\u001cgaS!'Ryo9\n\nCl=#7*e #2 Qc9-9";
		}

		private static readonly string pathApp;
	}
}
