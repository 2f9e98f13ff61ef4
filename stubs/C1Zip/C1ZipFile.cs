// Stand-in for ComponentOne C1.C1Zip.C1ZipFile, written from the program's call (HFDataFile.cs: open a zip
// and extract all of it into a folder). Hands on to System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace C1.C1Zip
{
	public class C1ZipFile
	{
		readonly string m_FileName;

		public C1ZipFile(string fileName)
		{
			m_FileName = fileName;
		}

		public C1ZipEntryCollection Entries { get { return new C1ZipEntryCollection(m_FileName); } }
	}

	public class C1ZipEntryCollection
	{
		readonly string m_FileName;

		internal C1ZipEntryCollection(string fileName)
		{
			m_FileName = fileName;
		}

		/// <summary>Extracts every entry under path, keeping the folders stored in the zip and overwriting files already there.</summary>
		public void ExtractFolder(string path)
		{
			using (ZipArchive zip = ZipFile.OpenRead(m_FileName))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					string dest = Path.Combine(path, entry.FullName.Replace('\\', '/'));
					Directory.CreateDirectory(Path.GetDirectoryName(dest));
					if (entry.Name != "")
						entry.ExtractToFile(dest, true);
				}
			}
		}
	}
}
