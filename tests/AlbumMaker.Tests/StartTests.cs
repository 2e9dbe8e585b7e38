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
			Helper.Track(track, 20, 0xFA);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(track));
				Assert.Equal("Album Bitrate set to: 128", Helper.Get<Label>(form, "lblBitrate").Text);
			}
		}
	}
}
