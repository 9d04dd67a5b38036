/*
 * Serializable list of file entries that hold name, size and date as text plus a status, along
 * with a LastUpdated text.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class SimpleFileInfoList
	{
		public List<SimpleFileInfo> listOfSimpleFileInfo = new List<SimpleFileInfo>();

		public string LastUpdated = "Aldrig";
	}

	public class SimpleFileInfo
	{
		public string Filename = "";

		public string SizeInKB = "";

		public string Date = "";

		public Enums.Filstatus Status;

	}
}
