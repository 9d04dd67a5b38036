/*
 * Serializable list of Styrsystem. The empty constructor gives an empty list, and the other wraps
 * each name, in order, in a new Styrsystem.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class ValbaraStyrsystem
	{
		public List<Styrsystem> Styrsystemen { get; set; }

		public ValbaraStyrsystem()
        {
			Styrsystemen = new List<Styrsystem>();
        }

		public ValbaraStyrsystem(List<string> styrsystemnamnen)
        {
			Styrsystemen = new List<Styrsystem>();

			for (int i = 0; i <= styrsystemnamnen.Count - 1; i++)
            {
				Styrsystemen.Add(new Styrsystem(styrsystemnamnen[i]));
            }

        }
	}
}
