// Stand-in for DirectShow's COM interop (Interop.QuartzTypeLib.dll), which only Windows has.
// It holds only the members that Form1.get_bitrate calls. RenderFile measures the file's
// duration with TagLibSharp; a file it cannot read throws, as a failed render does.
namespace QuartzTypeLib
{
	public interface IMediaPosition
	{
		double Duration { get; }
	}

	public class FilgraphManagerClass : IMediaPosition
	{
		private double dDuration;

		public void RenderFile(string strFileName)
		{
			using (TagLib.File file = TagLib.File.Create(strFileName))
				dDuration = file.Properties.Duration.TotalSeconds;
		}

		/// <summary>
		/// Length of the rendered file in seconds.
		/// </summary>
		public double Duration
		{
			get { return dDuration; }
		}
	}
}
