/*
 * Pairs one file pair with its chosen standard and the folder paths watched for it.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public class BevakadFiltyp
    {
        public StanfordFilpar StanfordFilpar { get; set; }
        public Enums.Standards ValdStandard { get; set; }
        public List<string> Sokvegar { get; set; }
    }
}
