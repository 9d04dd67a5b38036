/*
 * Serializable record of three strings, GPXnr, MaskinensId and Epost, filled by the three-argument
 * constructor or set one by one after the empty one.
 */
namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class MaskinensIdHosUppdragsgivaren
	{
		public MaskinensIdHosUppdragsgivaren() { }

		public MaskinensIdHosUppdragsgivaren(string gpxNr, string maskinensId, string epost)
        {
			GPXnr = gpxNr;
			MaskinensId = maskinensId;
			Epost = epost;
        }

		public string GPXnr { get; set; }

		public string MaskinensId { get; set; }

		public string Epost { get; set; }

	}
}
