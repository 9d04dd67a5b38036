/*
 * Serializable list of Uppdragsgivare that can look up a name by GPX number.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class ValbaraUppdragsgivare
	{
		public List<Uppdragsgivare> Uppdragsgivarna { get; set; }

		public ValbaraUppdragsgivare()
        {
			Uppdragsgivarna = new List<Uppdragsgivare>();
        }

		public ValbaraUppdragsgivare(List<Uppdragsgivare> uppdragsgivarna)
        {
			// The passed list is kept as is, not copied.
			this.Uppdragsgivarna = uppdragsgivarna;
        }

		public string GetNamnFromGpxnr(string gpxnr)
        {
			foreach(var uppdragsgivare in Uppdragsgivarna)
            {
				// The comparison ignores case. The first match wins, and null is returned when
				// none matches.
				if(uppdragsgivare.GPXnr.ToLower() == gpxnr.ToLower())
                {
					return uppdragsgivare.Namn;
                }
            }

			return null;

        }
		

	}
}
