/*
 * Lets the user correct a rejected file's object definition values through atgardaDialogue and
 * writes the corrections back. On success it returns the file to the unvalidated object-definition
 * folder and deletes its stored aonum validation results.
 */
using System.IO;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Pres;

namespace DALTEDOR.Sender.Domain
{
    public class InvalidFileProcessor
    {
        public IAtgardaDialogue atgardaDialogue = new AtgardaDialogue();
        public void ProcessInvalidFile(ExtendedFileInfo ext)
        {
            string name = ext.FullName;

            using (var stanfordFile = AbstractStanfordFile.CreateStanfordFile(name))
            {
                var odvs = stanfordFile.GetObjectDefinitionValues();
                var res = atgardaDialogue.GetNewValuesFromUserInput(odvs,name);
                if (res.changeMade)
                {
                    var fileOk = stanfordFile.RettaObjectDefinitionValues(res.objectDefinitionValues);
                    // If no change was made or the write fails, the file stays where it is.
                    if (fileOk)
                    {
                        FileMover.MoveFileToSpecificWorkingFolder(new FileInfo(name), Enums.Filstatus.SendUnvalidatedObjectDefinition, "");
                        Globals.aonumValidationResultRepository.DeleteByFilename(ext.Name);
                    }
                }
            }
        }
    }
}
