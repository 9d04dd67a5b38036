/*
 * Shows a modal FormAtgardaFlera for the given path and values, then packs its outcome into an
 * AtgardaDialogueResult. OK yields changeMade true with the form's newValues; any other dialog
 * result yields false with its currentValues.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Pres
{
    public class AtgardaDialogueResult
    {
        public bool changeMade = false;
        public List<ObjectDefinitionValues> objectDefinitionValues = new List<ObjectDefinitionValues>();
    }

    public class AtgardaDialogue : IAtgardaDialogue
    {
        public AtgardaDialogueResult GetNewValuesFromUserInput(List<ObjectDefinitionValues> objectDefinitionValues, string fullPath)
        {
            // Show Object definition values
            var result = new AtgardaDialogueResult();
            // The using declaration disposes the form when the method returns, after the chosen
            // value list has been read from it.
            using var frm = new FormAtgardaFlera(fullPath, objectDefinitionValues);
            frm.Tag = "Cancel";
            frm.StartPosition = FormStartPosition.CenterParent;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                result.changeMade = true;
                result.objectDefinitionValues = frm.newValues;
            }
            else
            {
                result.changeMade = false;
                result.objectDefinitionValues = frm.currentValues;
            }
            return result;
        }
    }
}
