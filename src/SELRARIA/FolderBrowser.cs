using System;
using System.Windows.Forms;

namespace SELRARIA
{
	/// <summary>
	/// This is a sneaky solution from C# help files. Select a file in a
	/// folder, then click on it again so that it is selected is an 
	/// editable text box. Now, edit it to see just the folder name i.e.
	/// select and delete the bit with the filename.
	/// </summary>
	public class FolderBrowser
	{
		private OpenFileDialog fd;
		private string strLastFolder;
		private string _strInitial;

		private bool bGotFolder;

		public FolderBrowser(string strInitial)
		{
			_strInitial = strInitial;
		}

		public string GetFolder()
		{
			string strPrompt = "Click 'Open' to select this folder";
			// Each call starts unchosen, so a cancel after an earlier choice reports no folder.
			bGotFolder = false;
			fd = new OpenFileDialog();
			fd.InitialDirectory = _strInitial;
			fd.Title = "Choose Folder";
			fd.FileName = strPrompt;
			fd.Filter = "Folders (folders)|folders";
			// The prompt text names no real file, so existence checking must be off.
			fd.CheckFileExists = false;
			fd.FileOk += new System.ComponentModel.CancelEventHandler(fd_gotfile);
			fd.ShowDialog();

            // An unchanged prompt means no choice was confirmed, so the starting folder is
            // returned.
            if (fd.FileName == strPrompt)
				fd.FileName = _strInitial; // no new string found
	
			strLastFolder = fd.FileName;
			fd.Dispose();
			return strLastFolder;
		}

		public bool GotFolder()
		{
			return bGotFolder;
		}
		#region ## Methods ##
		private string get_folder(string strpath)
		{
			string strFile = fd.FileName;
			// Splits on the directory separator; the last piece is the prompt or file name to drop.
			string[] split = strFile.Split(System.IO.Path.DirectorySeparatorChar);
			string filename = split[split.Length - 1];
			if (filename.Length != fd.FileName.Length)
			{
				// Removes that name plus its separator, e.g. "C:\a\x" (6 chars) minus 2 leaves
				// "C:\a".
				string folder = fd.FileName.Substring(0, fd.FileName.Length - (filename.Length+1));
				return folder;
			}
			else
				return "";
		}

		#endregion

		#region ## EventHandlers ##
		/// <summary>
		/// Runs when the user confirms; the dialog then holds the chosen path, which is cut back to
		/// its folder and flagged as chosen.
		/// </summary>
		private void fd_gotfile(object sender, System.ComponentModel.CancelEventArgs e)
		{
			fd.FileName = get_folder(fd.FileName);
			bGotFolder = true;
		}

		#endregion
	}
}
