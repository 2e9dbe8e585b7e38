using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AlbumMaker.Tests
{
	static class Helper
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Get<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Flags).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, Flags).Invoke(target, args);
		}

		/// <summary>
		/// Closes any modal dialog that stays open for two seconds, so that a job which falls
		/// onto a dialog fails instead of waiting for a click.
		/// </summary>
		public static Timer CloseDialogs()
		{
			Timer timer = new Timer();
			timer.Interval = 2000;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					if (open.Modal)
					{
						open.Close();
						break;
					}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// A new empty folder for one test.
		/// </summary>
		public static string Folder(string name)
		{
			string path = Path.Combine(Path.GetTempPath(), "AlbumMakerTests", Guid.NewGuid().ToString("N"), name);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// Writes MPEG-1 Layer III frames at 44.1 kHz: the header FF, b1, b2, 44, then zero bytes up
		/// to the frame's length. Each frame carries its number, so tracks differ byte for byte.
		/// </summary>
		public static byte[] Track(string path, int frames, byte b1 = 0xFB, byte b2 = 0x90, int length = 417)
		{
			byte[] data = new byte[frames * length];
			for (int i = 0; i < frames; i++)
			{
				data[i * length] = 0xFF;
				data[i * length + 1] = b1;
				data[i * length + 2] = b2;
				data[i * length + 3] = 0x44;
				data[i * length + 10] = (byte)(i + path.Length);
			}
			File.WriteAllBytes(path, data);
			return data;
		}
	}
}
