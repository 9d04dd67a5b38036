/*
 * Serializable holder of a single name, Namn, with equality based on that name alone.
 */
using System;

namespace DALTEDOR.Sender.Domain
{
	[System.Serializable]
	public class Maskintillverkare
	{
		public Maskintillverkare() { }

		public Maskintillverkare(string namn)
        {
			Namn = namn;
		}

        /// <summary>
        /// Two instances are equal when their Namn strings match exactly, case included. Null and
        /// DBNull compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
			if(obj != null && !(obj is DBNull))
            {
				var ny = (Maskintillverkare)obj;
				if(this.Namn == ny.Namn)
                {
					return true;

                } else
                {
					return false;
                }
            } else
            {
				return false;
            }
        }
        public string Namn { get; set; }
	}
}
