// Stand-in for the mobile backend SDK: a file kept on the backend, read from <DataPath>/<fileName>.
using System.IO;

namespace NCMB
{
	public class NCMBFile
	{
		public string FileName { get; set; }
		public byte[] FileData { get; set; }

		public NCMBFile(string fileName)
		{
			FileName = fileName;
		}

		public void FetchAsync(NCMBGetFileCallback callback)
		{
			NCMBException error = NCMBSettings.Unreachable();
			if (error == null)
			{
				string path = Path.Combine(NCMBSettings.DataPath, Path.GetFileName(FileName));
				if (File.Exists(path))
				{
					FileData = File.ReadAllBytes(path);
				}
				else
				{
					error = new NCMBException("File not found: " + FileName);
				}
			}
			if (callback != null)
			{
				callback(error == null ? FileData : null, error);
			}
		}
	}
}
