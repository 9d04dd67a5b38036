/*
 * Declares a dialogue that collects new values from user input for a file's object definition
 * values, identified by its full path.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Pres
{
    public interface IAtgardaDialogue
    {
        AtgardaDialogueResult GetNewValuesFromUserInput(List<ObjectDefinitionValues> objectDefinitionValues, string fullpath);
    }
}
