/*
 * Unpacks albums through the main window's handlers and checks the listed names, the derived
 * artist, album and output folder, and the written tracks. The albums come from a real pack or
 * from Helper.Album and Helper.Index, and Unpack_with_filter covers heads that only another Offset
 * Filter reads. Other tests cover a plain track, a name leading out of the destination, a
 * cancelled open and an aborted write.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlbumMaker.Tests
{
	public class UnpackTests
	{
		static string[] Listed(Form1 form)
		{
			return Helper.Get<ListBox>(form, "lstunSource").Items.Cast<string>().ToArray();
		}

		[Fact]
		public void Packed_album_of_256_kbps_unpacks_byte_for_byte()
		{
			string folder = Helper.Folder("Live");
			// 835-byte frames with b2 0xD0 make the label read 256 instead of 128.
			byte[] first = Helper.Track(Path.Combine(folder, "Band - a.mp3"), 100, 0xFB, 0xD0, 835);
			byte[] second = Helper.Track(Path.Combine(folder, "Band - b.mp3"), 3, 0xFB, 0xD0, 835);
			string album = Path.Combine(folder, "(audio) Band - Live_TaltaLor.mp3");
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));
				Assert.Equal("Album Bitrate set to: 256", Helper.Get<Label>(form, "lblBitrate").Text);
				Helper.Call(form, "btnPack_Click", form, null);

				Helper.Call(form, "txtunSource_DragDrop", form, Helper.Drop(album));
				Assert.Equal(new[] { "Band - a.mp3", "Band - b.mp3" }, Listed(form));
				// The artist keeps the "(audio)" prefix, and the output folder, named after the
				// album, sits beside the album file.
				Assert.Equal("(audio) Band", Helper.Get<TextBox>(form, "txtunAutoArtist").Text);
				Assert.Equal("Live", Helper.Get<TextBox>(form, "txtunAutoAlbum").Text);
				Assert.Equal(folder + "\\Live", Helper.Get<TextBox>(form, "txtunAutoOut").Text);

				// Packing again after the preview still finds the album's blank data.
				Helper.Call(form, "btnPack_Click", form, null);
				Helper.Call(form, "btnunPack_Click", form, null);
			}
			// Both tracks, 83,500 and 2,505 bytes, must come back unchanged.
			Assert.Equal(first, File.ReadAllBytes(Path.Combine(folder, "Live", "Band - a.mp3")));
			Assert.Equal(second, File.ReadAllBytes(Path.Combine(folder, "Live", "Band - b.mp3")));
		}

		[Fact]
		public void A_track_is_no_album()
		{
			string track = Path.Combine(Helper.Folder("Live"), "Band - a.mp3");
			Helper.Track(track, 20);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "txtunSource_DragDrop", form, Helper.Drop(track));
				// A plain track has no index, so the list shows two message lines instead of
				// names.
				Assert.Equal(new[] { "this does not appear to be a valid MP3 album", "try a different Offset Filter" }, Listed(form));
			}
		}

		[Fact]
		public void Name_outside_the_destination_is_skipped()
		{
			string folder = Helper.Folder("Albums");
			byte[] outside = Helper.Track(Path.Combine(folder, "source1"), 3);
			byte[] inside = Helper.Track(Path.Combine(folder, "source2"), 4);
			string album = Path.Combine(folder, "Band - Live.mp3");
			// The first name leads out of the destination with "../" and must not be written
			// there, while b.mp3 still unpacks.
			Helper.Album(album, new[] { "../x.mp3", "b.mp3" }, outside, inside);
			// A longer file of the same name is replaced, not overwritten in part.
			Directory.CreateDirectory(Path.Combine(folder, "Live"));
			// This file is 5000 bytes against b's 4 frames of 417 bytes, 1,668, so any leftover
			// tail would fail the comparison.
			File.WriteAllBytes(Path.Combine(folder, "Live", "b.mp3"), new byte[5000]);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstunSource_DragDrop", form, Helper.Drop(album));
				Helper.Call(form, "btnunPack_Click", form, null);
			}
			Assert.False(File.Exists(Path.Combine(folder, "x.mp3")));
			Assert.Equal(inside, File.ReadAllBytes(Path.Combine(folder, "Live", "b.mp3")));
		}

		/// <summary>
		/// Writes head, then the index and one track, opens it with the default filter, then
		/// chooses the filter and unpacks.
		/// </summary>
		static void Unpack_with_filter(int filter, byte[] head)
		{
			string folder = Helper.Folder("Albums");
			byte[] track = Helper.Track(Path.Combine(folder, "source"), 3);
			string album = Path.Combine(folder, "Band - Older.mp3");
			File.WriteAllBytes(album, head.Concat(Helper.Index(new[] { "a.mp3" }, track)).ToArray());
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstunSource_DragDrop", form, Helper.Drop(album));
				Assert.Equal("try a different Offset Filter", Listed(form)[1]);

				// Setting the index alone relists the album with that filter.
				Helper.Get<ComboBox>(form, "cboFilters").SelectedIndex = filter;
				Assert.Equal(new[] { "a.mp3" }, Listed(form));
				Helper.Call(form, "btnunPack_Click", form, null);
			}
			Assert.Equal(track, File.ReadAllBytes(Path.Combine(folder, "Older", "a.mp3")));
		}

		[Fact]
		public void Fixed_skip_filter_reads_its_album()
		{
			Unpack_with_filter(3, new byte[1070]);
		}

		[Fact]
		public void Older_marker_filter_reads_its_album()
		{
			// Filter 1 reads this 8,368-byte head, whose bytes 10 to 12 are set and whose other
			// bytes are zero.
			byte[] head = new byte[10 + 5 + 8353];
			head[10] = 255;
			head[11] = 251;
			head[12] = 144;
			Unpack_with_filter(1, head);
		}

		[Fact]
		public void Command_line_album_opens_the_unpack_tab()
		{
			string folder = Helper.Folder("Albums");
			string album = Path.Combine(folder, "Band - Live.mp3");
			Helper.Album(album, new[] { "a.mp3" }, Helper.Track(Path.Combine(folder, "source"), 2));
			// The form is never shown, so the constructor itself selects the Unpack Album tab and
			// lists the album passed as an argument.
			using (Form1 form = new Form1(new[] { album }))
			{
				Assert.Equal("Unpack Album", Helper.Get<TabControl>(form, "tabControl2").SelectedTab.Text);
				Assert.Equal(new[] { "a.mp3" }, Listed(form));
			}
		}

		[Fact]
		public void Cancelled_open_leaves_nothing_to_unpack()
		{
			using (Form1 form = Helper.Open())
			{
				// Helper.Open's timer closes the Open Album dialog unanswered, as Cancel does.
				Helper.Call(form, "btnunSource_Click", form, null);
				// With no album open, the click starts no copy and the button keeps its Go text.
				Helper.Call(form, "btnunPack_Click", form, null);
				Assert.Equal("Go", Helper.Get<Button>(form, "btnunPack").Text);
			}
		}

		[Fact]
		public void Abort_click_removes_the_partial_track()
		{
			string folder = Helper.Folder("Albums");
			string album = Path.Combine(folder, "Band - Live.mp3");
			Helper.Album(album, new[] { "a.mp3", "b.mp3" }, Helper.Track(Path.Combine(folder, "source1"), 400), Helper.Track(Path.Combine(folder, "source2"), 400));
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstunSource_DragDrop", form, Helper.Drop(album));
				Button btnunPack = Helper.Get<Button>(form, "btnunPack");
				// A click on "Abort Copy" while the first track is written.
				Helper.Get<ListBox>(form, "lstunSource").SelectedIndexChanged += delegate
				{
					// This fires on each selection change, but only while the button reads Abort
					// Copy does it click again, inside the running unpack.
					if (btnunPack.Text == "Abort Copy")
						Helper.Call(form, "btnunPack_Click", form, null);
				};
				Helper.Call(form, "btnunPack_Click", form, null);
				Assert.Equal("Go", btnunPack.Text);
			}
			// The Live folder exists but holds no file, so the partial first track was deleted.
			Assert.Empty(Directory.GetFiles(Path.Combine(folder, "Live")));
		}
	}
}
