/*
 * Packs tracks into an album, either from the command line through Helper.Run or by calling the
 * main window's handlers by reflection. Expected builds the album that should result, and
 * AssertAlbum compares it with the written file byte for byte. Other tests check how a drop fills
 * the artist, album and output boxes, and how backspace, Clear, the manual name and Abort change
 * the lists and the files.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace AlbumMaker.Tests
{
	public class PackTests
	{
		/// <summary>
		/// A TIT2, TALB or TPE1 frame as tag_writer and tag_writer_text write it.
		/// </summary>
		static byte[] Frame(string id, string text)
		{
			// The size counts the zero byte written before the text plus the text's characters, so
			// "Live" gives 5.
			int size = text.Length + 1;
			// The size is split into seven-bit bytes, so size 131 is written as 1 and 3; the two
			// zero bytes after it are the flags.
			return Encoding.ASCII.GetBytes(id).Concat(new byte[] { 0, 0, (byte)(size / 128), (byte)(size % 128), 0, 0, 0 }).Concat(Encoding.UTF8.GetBytes(text)).ToArray();
		}

		/// <summary>
		/// The album that file_Join writes for these tracks at 128 kbps, less the two bytes of the
		/// tag's size.
		/// </summary>
		static byte[] Expected(string artist, string album, string[] names, byte[][] tracks)
		{
			string url = "http://www.taltalor.example/";
			// The size adds two for the two zero bytes between the flags and the text, and is
			// split as in Frame.
			byte[] wxxx = Encoding.ASCII.GetBytes("WXXX").Concat(new byte[] { 0, 0, (byte)((url.Length + 2) / 128), (byte)((url.Length + 2) % 128), 0, 0, 0, 0 }).Concat(Encoding.ASCII.GetBytes(url)).ToArray();
			// The eight header bytes are the tag id, version 3 and 0, zero flags and the two upper
			// size bytes; the title frame also carries the album name.
			return Encoding.ASCII.GetBytes("ID3").Concat(new byte[] { 3, 0, 0, 0, 0 })
				.Concat(Frame("TIT2", album)).Concat(Frame("TALB", album)).Concat(Frame("TPE1", artist)).Concat(wxxx)
				.Concat(new byte[] { 255, 0, 255, 0, 255 }).Concat(Helper.Blank(2)).Concat(Helper.Index(names, tracks)).ToArray();
		}

		static void AssertAlbum(string path, byte[] expected)
		{
			byte[] album = File.ReadAllBytes(path);
			Assert.Equal(expected.Take(8), album.Take(8));
			// Bytes 8 and 9 of the album hold the low part of the tag size, which Expected leaves
			// out, so the comparison resumes at 8 in expected and at 10 in the album.
			Assert.Equal(expected.Skip(8), album.Skip(10));
		}

		[Fact]
		public void Command_line_packs_several_tracks_and_exits()
		{
			// The folder name, Live, becomes the album, and the text before " - " in the track
			// names becomes the artist.
			string folder = Helper.Folder("Live");
			string[] names = { "Band - 1.mp3", "Band - 2.mp3" };
			byte[][] tracks = names.Select(n => Helper.Track(Path.Combine(folder, n), 3)).ToArray();

			Assert.Equal(0, Helper.Run(names.Select(n => Path.Combine(folder, n)).ToArray()));

			AssertAlbum(Path.Combine(folder, "(audio) Band - Live_TaltaLor.mp3"), Expected("Band", "Live", names, tracks));
		}

		[Fact]
		public void Command_line_packs_a_folder_in_name_order()
		{
			string folder = Helper.Folder("Live");
			string[] names = { "Band - c.mp3", "Band - a.mp3", "Band - b.mp3" };
			byte[][] tracks = names.Select(n => Helper.Track(Path.Combine(folder, n), 2)).ToArray();
			File.WriteAllText(Path.Combine(folder, "cover.txt"), "not a track");

			// Given a folder, the pack takes its .mp3 files in name order a, b, c, and the text
			// file stays out of the index.
			Assert.Equal(0, Helper.Run(folder));

			AssertAlbum(Path.Combine(folder, "(audio) Band - Live_TaltaLor.mp3"), Expected("Band", "Live", new[] { names[1], names[2], names[0] }, new[] { tracks[1], tracks[2], tracks[0] }));
		}

		[Fact]
		public void First_track_of_a_dropped_folder_names_the_album()
		{
			string folder = Helper.Folder("Live");
			Helper.Track(Path.Combine(folder, "Band - b.mp3"), 2);
			Helper.Track(Path.Combine(folder, "Band - a.mp3"), 2);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));

				// The list shows sorted file names, although b was written first; the full paths
				// go to myFileList.
				Assert.Equal(new[] { "Band - a.mp3", "Band - b.mp3" }, Helper.Get<ListBox>(form, "lstSources").Items.Cast<string>());
				Assert.Equal("Band", Helper.Get<TextBox>(form, "txtAutoArtist").Text);
				Assert.Equal("Live", Helper.Get<TextBox>(form, "txtAutoAlbum").Text);
				Assert.Equal(folder, Helper.Get<TextBox>(form, "txtAutoFolder").Text);
				Assert.Equal(folder + "\\(audio) Band - Live_TaltaLor.mp3", Helper.Get<TextBox>(form, "txtAutoOut").Text);

				// Editing the album box rebuilds the output path with no other call.
				Helper.Get<TextBox>(form, "txtAutoAlbum").Text = "Other";
				Assert.Equal(folder + "\\(audio) Band - Other_TaltaLor.mp3", Helper.Get<TextBox>(form, "txtAutoOut").Text);
			}
		}

		[Fact]
		public void Numbered_first_track_gives_various_artists()
		{
			string track = Path.Combine(Helper.Folder("Mix"), "01 - Song.mp3");
			Helper.Track(track, 2);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(track));
				// A first track whose name starts with a number sets the artist to Various
				// Artists.
				Assert.Equal("Various Artists", Helper.Get<TextBox>(form, "txtAutoArtist").Text);
			}
		}

		[Fact]
		public void Backspace_removes_the_selected_track_from_both_lists()
		{
			string folder = Helper.Folder("Live");
			Helper.Track(Path.Combine(folder, "Band - a.mp3"), 2);
			Helper.Track(Path.Combine(folder, "Band - b.mp3"), 2);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));
				ListBox lstSources = Helper.Get<ListBox>(form, "lstSources");
				lstSources.SelectedIndex = 0;

				// Char 8 is backspace, and it drops the selected name from lstSources and its full
				// path from myFileList.
				Helper.Call(form, "lstSources_KeyPress", lstSources, new KeyPressEventArgs((char)8));

				Assert.Equal(new[] { "Band - b.mp3" }, lstSources.Items.Cast<string>());
				Assert.Equal(new[] { Path.Combine(folder, "Band - b.mp3") }, Helper.Get<ListBox>(form, "myFileList").Items.Cast<string>());
			}
		}

		[Fact]
		public void Manual_name_takes_the_output_path()
		{
			string folder = Helper.Folder("Live");
			Helper.Track(Path.Combine(folder, "Band - a.mp3"), 2);
			string output = Path.Combine(Helper.Folder("Out"), "mine.mp3");
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));
				Helper.Get<CheckBox>(form, "chkMan").Checked = true;
				// Setting Checked does not raise Click, so the handler is called directly.
				Helper.Call(form, "chkMan_Click", form, null);
				Assert.True(Helper.Get<Button>(form, "btnDest").Enabled);
				Assert.False(Helper.Get<Button>(form, "btnSetFolder").Enabled);

				Helper.Get<TextBox>(form, "txtDest").Text = output;
				Helper.Call(form, "btnPack_Click", form, null);
			}
			Assert.True(File.Exists(output));
			Assert.False(File.Exists(Path.Combine(folder, "(audio) Band - Live_TaltaLor.mp3")));
		}

		[Fact]
		public void Abort_click_deletes_the_partial_album()
		{
			string folder = Helper.Folder("Live");
			// Each track is 400 frames of 417 bytes, 166,800 bytes, so the copy is still running
			// when the selection changes.
			Helper.Track(Path.Combine(folder, "Band - a.mp3"), 400);
			Helper.Track(Path.Combine(folder, "Band - b.mp3"), 400);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));
				Button btnPack = Helper.Get<Button>(form, "btnPack");
				// A click on "Abort Copy" while the first track is copied.
				Helper.Get<ListBox>(form, "lstSources").SelectedIndexChanged += delegate
				{
					// This fires on every selection change, but only while the button reads Abort
					// Copy does it click again, from inside the running btnPack_Click.
					if (btnPack.Text == "Abort Copy")
						Helper.Call(form, "btnPack_Click", form, null);
				};
				Helper.Call(form, "btnPack_Click", form, null);
				Assert.Equal("Go", btnPack.Text);
			}
			Assert.False(File.Exists(Path.Combine(folder, "(audio) Band - Live_TaltaLor.mp3")));
		}

		[Fact]
		public void Clear_empties_the_list_and_keeps_a_fixed_folder()
		{
			string folder = Helper.Folder("Live");
			Helper.Track(Path.Combine(folder, "Band - a.mp3"), 2);
			using (Form1 form = Helper.Open())
			{
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(folder));
				Helper.Get<CheckBox>(form, "chkFixDestFolder").Checked = true;
				Helper.Call(form, "chkFixDestFolder_Click", form, null);

				// Clear on the Unpack Album tab leaves the tracks to pack.
				Helper.Call(form, "btnunClear_Click", form, null);
				Assert.Single(Helper.Get<ListBox>(form, "myFileList").Items);

				Helper.Call(form, "btnClear_Click", form, null);

				Assert.Empty(Helper.Get<ListBox>(form, "lstSources").Items);
				Assert.Empty(Helper.Get<ListBox>(form, "myFileList").Items);
				Assert.Equal("", Helper.Get<TextBox>(form, "txtAutoArtist").Text);
				Assert.Equal(folder, Helper.Get<TextBox>(form, "txtAutoFolder").Text);

				string next = Path.Combine(Helper.Folder("Other"), "Group - x.mp3");
				Helper.Track(next, 2);
				Helper.Call(form, "lstSources_DragDrop", form, Helper.Drop(next));
				// The new track supplies the artist Group and, from its folder, the album Other,
				// while the path keeps the fixed folder.
				Assert.Equal(folder + "\\(audio) Group - Other_TaltaLor.mp3", Helper.Get<TextBox>(form, "txtAutoOut").Text);
			}
		}
	}
}
