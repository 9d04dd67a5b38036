using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public class SlutvalideringResult
    {
        /// <summary>
        /// Holds the name from before the move to SendCompressable.
        /// </summary>
        public string FullPath; //Behövs för att kunna visa felmeddelande som innehåller rätt filnamn, om filen "testanyway".
        public List<ResultCodeSlutvalidering> ResultCodes;
    }
}
