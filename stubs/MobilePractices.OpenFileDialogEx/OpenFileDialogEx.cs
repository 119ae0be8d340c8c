// Stand-in for MobilePractices.OpenFileDialogEx, the Windows Mobile file dialog. On the desktop it
// hands on to the standard OpenFileDialog.
using System.Windows.Forms;

namespace MobilePractices.OpenFileDialogEx
{
	public class OpenFileDialogEx
	{
		public string Filter = "";
		public string FileName = "";

		public DialogResult ShowDialog()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = Filter;
				dialog.FileName = FileName;
				DialogResult result = dialog.ShowDialog();
				FileName = dialog.FileName;
				return result;
			}
		}
	}
}
