/*
 * Opens the main window and checks its two tabs and the album bitrate set by a dropped track,
 * whether read from the header, measured, or chosen in InputBitrate.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace AlbumMaker.Tests
{
	public class StartTests
	{
		[Fact]
		public void Form_opens_with_both_tabs()
		{
			using (Form1 form = Helper.Open())
			{
				TabControl tabs = Helper.Get<TabControl>(form, "tabControl2");
				Assert.Equal("Make Album", tabs.TabPages[0].Text);
				Assert.Equal("Unpack Album", tabs.TabPages[1].Text);
			}
		}

		[Fact]
		public void Bitrate_is_measured_when_the_header_is_not_matched()
		{
			string track = Path.Combine(Helper.Folder("Measured"), "Band - Song.mp3");
			// 0xFA in place of the default 0xFB keeps the header from matching, so the 20 frames
			// are measured, giving 128.
			Helper.Track(track, 20, 0xFA);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(track));
				Assert.Equal("Album Bitrate set to: 128", Helper.Get<Label>(form, "lblBitrate").Text);
			}
		}

		[Fact]
		public void Bitrate_is_asked_when_it_can_be_neither_read_nor_measured()
		{
			string track = Path.Combine(Helper.Folder("Silent"), "Band - Song.mp3");
			// 5000 zero bytes leave nothing to read or measure, so the drop opens InputBitrate.
			File.WriteAllBytes(track, new byte[5000]);
			using (Form1 form = Helper.Open())
			using (Timer answer = new Timer())
			{
				// The user picks 160 in the InputBitrate dialog and clicks OK.
				answer.Interval = 500;
				answer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
						if (open is InputBitrate)
						{
							// Index 3 must be 160 for the label check; the 500 ms timer answers
							// before Helper.Open's two-second closer would shut the dialog.
							Helper.Get<ComboBox>(open, "cboBitrates").SelectedIndex = 3;
							Helper.Call(open, "btnOK_Click", open, null);
							break;
						}
				};
				answer.Start();
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(track));
				Assert.Equal("Album Bitrate set to: 160", Helper.Get<Label>(form, "lblBitrate").Text);
			}
		}
	}
}
