/*
 * Serializable type that holds one name, Namn. Two instances are Equals when their names match,
 * and a null or DBNull argument is never equal.
 */
using System;

namespace DALTEDOR.Sender.Domain
{
    [Serializable]
    public class Aggregat
    {
        public override bool Equals(object obj)
        {
            if (obj == null || obj is DBNull)
                return false;
            Aggregat A = (Aggregat)obj;
            return Namn == A.Namn;
        }

        public Aggregat()
        {
        }

        public Aggregat(string namn)
        {
            Namn = namn;
        }

        public string Namn { get; set; }
    }
}
