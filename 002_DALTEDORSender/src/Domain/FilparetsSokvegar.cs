/*
 * Stores, for one file-pair name, the chosen standard and its folder paths, in the form the path
 * repositories load and save.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public class FilparetsSokvegar
    {
        public string FilparetsNamn { get; set; }
        public Enums.Standards ValdStandard { get; set; }
        public List<string> Sokvegar { get; set; }
    }
}
