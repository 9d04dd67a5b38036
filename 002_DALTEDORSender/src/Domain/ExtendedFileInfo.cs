/*
 * Wraps a FileInfo for one path and exposes its size, timestamps and names as display strings,
 * along with a status field and the standard read from the file's extension. When reading the file
 * fails, the kilobyte size falls back to an empty string and the standard falls back to Ingen.
 */
using System;
using System.IO;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
	public class ExtendedFileInfo
	{
		public Enums.Filstatus Status;

		public FileInfo fileInfo;

		public ExtendedFileInfo(string fullPath)
		{
			fileInfo = new FileInfo(fullPath);
		}
		
		public string SizeInKB
		{
			get
			{
				try
				{
					return Utilities.SizeInKB(fileInfo.Length);
				}
				catch (Exception)
				{
					return "";
				}
			}
		}

		public Enums.Standards Standard
		{
			get
			{
				try
				{
					// Compression suffixes are looked through. For "load.hpr.gz" the extension is
					// ".gz", so it is cut off to leave "load.hpr", whose extension ".hpr" selects
					// StanForD2010. Matching ignores case.
					string ending = Path.GetExtension(fileInfo.FullName);
					if (ending.ToLower() == ".gz" || ending.ToLower() == ".gzip")
					{
						ending = Path.GetExtension(fileInfo.FullName.Substring(0, fileInfo.FullName.Length - ending.Length));
					}

					switch (ending.ToLower())
					{
						case ".pri":
						case ".prl":
						case ".ktr":
						case ".drf":

							return Enums.Standards.StanForDClassic;

						case ".hpr":
						case ".fpr":
						case ".hqc":
						case ".mom":

							return Enums.Standards.StanForD2010;

						default:
							{
								return Enums.Standards.Ingen;
							}
					}
				}
				catch (Exception)
				{
					return Enums.Standards.Ingen;
				}
			}
		}



		public string SizeInB => fileInfo.Length + " Bytes";

		public string CreationTime => fileInfo.CreationTime.ToString();

		public string LastAccessTime => fileInfo.LastAccessTime.ToString();

		public string LastWriteTime => fileInfo.LastWriteTime.ToString();

		public string FullName => fileInfo.FullName;

		public string Name => fileInfo.Name;
	}

	
}
