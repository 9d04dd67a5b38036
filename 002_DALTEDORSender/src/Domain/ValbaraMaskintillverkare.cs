/*
 * Serializable list of Maskintillverkare. The empty constructor gives an empty list, and the other
 * wraps each name, in order, in a new Maskintillverkare, so an empty name list yields an empty
 * result.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class ValbaraMaskintillverkare
	{
		public List<Maskintillverkare> Maskintillverkarna { get; set; }

		public ValbaraMaskintillverkare()
        {
			Maskintillverkarna = new List<Maskintillverkare>();
        }

		public ValbaraMaskintillverkare(List<string> maskintillverkarna)
        {
			Maskintillverkarna = new List<Maskintillverkare>();

			for (int i = 0; i <= maskintillverkarna.Count - 1; i++)
            {
				Maskintillverkarna.Add(new Maskintillverkare(maskintillverkarna[i]));
            }

        }
	}
}
