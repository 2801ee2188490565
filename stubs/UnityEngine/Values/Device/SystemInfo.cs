// Engine stand-in: UnityEngine.SystemInfo; describes this machine (written from the project's callers).
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private static string s_DeviceId;

		// Stable per machine: a hash of the OS machine id (or the machine and user name).
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_DeviceId == null)
				{
					string source = ReadFirstLine("/etc/machine-id") ?? Environment.MachineName + "/" + Environment.UserName;
					byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(source));
					s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return s_DeviceId;
			}
		}

		public static string deviceModel => ReadFirstLine("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString();

		public static string operatingSystem => RuntimeInformation.OSDescription;

		public static string processorType
		{
			get
			{
				string line = ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"));
				return line != null ? line.Substring(line.IndexOf(':') + 1).Trim() : RuntimeInformation.ProcessArchitecture.ToString();
			}
		}

		public static int processorCount => Environment.ProcessorCount;

		// In megabytes.
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));

		// No graphics device: the engine's null device.
		public static string graphicsDeviceName => "Null Device";
		public static int graphicsMemorySize => 0;
		public static bool graphicsMultiThreaded => false;
		/// <summary>
		/// A fixed value in this stub; Unity reports the largest texture size the graphics device
		/// supports.
		/// </summary>
		public static int maxTextureSize => 16384;

		private static string ReadFirstLine(string path) => ReadLines(path).Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);

		private static string[] ReadLines(string path)
		{
			try
			{
				return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
			}
			catch (IOException) { return new string[0]; }
			catch (UnauthorizedAccessException) { return new string[0]; }
		}
	}
}
