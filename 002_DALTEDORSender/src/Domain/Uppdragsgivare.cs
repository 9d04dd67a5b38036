/*
 * Serializable pair of a name and a GPXnr, compared by GPXnr.
 */
using System;

namespace DALTEDOR.Sender.Domain
{
    [Serializable]
    public class Uppdragsgivare
    {
        public Uppdragsgivare() { }

        public Uppdragsgivare(string namn, string gpxnr)
        {
            Namn = namn;
            GPXnr = gpxnr;
        }

        /// <summary>
        /// Equality rests on GPXnr alone. Null and DBNull give false, and any object that is not an
        /// Uppdragsgivare throws InvalidCastException at the cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj != null && !(obj is System.DBNull))
            {
                Uppdragsgivare compareUppdragsgivare = (Uppdragsgivare)obj;
                return GPXnr == compareUppdragsgivare.GPXnr;
            }
            return false;
        }

        public string Namn { get; set; }
        public string GPXnr { get; set; }
    }
}
