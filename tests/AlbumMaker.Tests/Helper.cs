using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
		/// Opens the main window as Main does, with no arguments, so that its Load has run. While
		/// it is open, a dialog that waits for a click is closed.
		/// </summary>
		public static Form1 Open()
		{
			Form1 form = new Form1(new string[0]);
			Timer closer = CloseDialogs();
			form.Disposed += delegate { closer.Dispose(); };
			form.Show();
			return form;
		}

		/// <summary>
		/// A drop of files or folders, as Explorer hands it to a drop handler.
		/// </summary>
		public static DragEventArgs Drop(params string[] paths)
		{
			return new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
		}

		/// <summary>
		/// Starts AlbumMaker.exe from the test output folder under Mono, as the README does.
		/// </summary>
		public static int Run(params string[] args)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AlbumMaker.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")));
			info.UseShellExecute = false;
			info.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process process = Process.Start(info))
			{
				if (!process.WaitForExit(60000))
				{
					process.Kill();
					return -1;
				}
				return process.ExitCode;
			}
		}

		/// <summary>
		/// The blank data file numbered index, as the build puts it beside the exe.
		/// </summary>
		public static byte[] Blank(int index)
		{
			return File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MP3AlbumMaker" + index + ".pdt"));
		}

		/// <summary>
		/// What file_Join writes after the blank data: the 12-character track count, one
		/// 501-character entry "size/10000[][]offset/10000[][]name" per track, then the tracks.
		/// </summary>
		public static byte[] Index(string[] names, params byte[][] tracks)
		{
			StringBuilder index = new StringBuilder(tracks.Length.ToString().PadRight(12));
			double dOffset = (double)(12 + tracks.Length * 501) / 10000;
			for (int i = 0; i < tracks.Length; i++)
			{
				if (i != 0)
					dOffset += (double)tracks[i - 1].Length / 10000;
				index.Append((((double)tracks[i].Length / 10000).ToString() + "[][]" + dOffset.ToString() + "[][]" + names[i]).PadRight(501));
			}
			return Encoding.UTF8.GetBytes(index.ToString()).Concat(tracks.SelectMany(t => t)).ToArray();
		}

		/// <summary>
		/// An album as the default filter reads it: an ID3 header without frames, the marker
		/// 255 0 255 0 255 and the blank data of 128 kbps, then the index and the tracks.
		/// </summary>
		public static void Album(string path, string[] names, params byte[][] tracks)
		{
			byte[] head = { 0x49, 0x44, 0x33, 3, 0, 0, 0, 0, 0, 0, 255, 0, 255, 0, 255 };
			File.WriteAllBytes(path, head.Concat(Blank(2)).Concat(Index(names, tracks)).ToArray());
		}

		/// <summary>
		/// Closes any modal dialog that stays open for two seconds, so that a job which falls
		/// onto a dialog fails instead of waiting for a click.
		/// </summary>
		static Timer CloseDialogs()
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
