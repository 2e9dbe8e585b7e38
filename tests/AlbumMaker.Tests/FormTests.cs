/*
 * Opens the main window, sets an 800 by 700 client area and checks that the tab control and the
 * source list stretch with it.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace AlbumMaker.Tests
{
	public class FormTests
	{
		[Fact]
		public void Controls_follow_the_window_size()
		{
			using (Form1 form = Helper.Open())
			{
				form.ClientSize = new Size(800, 700);
				TabControl tabs = Helper.Get<TabControl>(form, "tabControl2");
				Assert.Equal(795, tabs.Width);
				Assert.Equal(700 - Helper.Get<StatusBar>(form, "stbCopy").Height, tabs.Height);
				ListBox lstSources = Helper.Get<ListBox>(form, "lstSources");
				// The list ends 15 pixels short of the tab's 795-pixel width.
				Assert.Equal(795 - lstSources.Left - 15, lstSources.Width);
			}
		}
	}
}
