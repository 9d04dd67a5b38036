/*
 * Serializable list of Aggregat. The empty constructor gives an empty list, and the other wraps
 * each name, in order, in a new Aggregat.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class ValbaraAggregat
	{
		public List<Aggregat> Aggregaten { get; set; }

		public ValbaraAggregat()
        {
			Aggregaten = new List<Aggregat>();
        }

		public ValbaraAggregat(List<string> aggregatnamnen)
        {
			Aggregaten = new List<Aggregat>();

			for (int i = 0; i <= aggregatnamnen.Count - 1; i++)
            {
				Aggregaten.Add(new Aggregat(aggregatnamnen[i]));
            }

        }
	}
}
