/*
 * Holds shared field-name strings for forms and a helper that sets a named property on any control
 * through reflection. The helper moves the call onto the control's own thread when needed.
 */
using System.Windows.Forms;

namespace DALTEDOR.Sender.Pres
{
    public static class FormHelper
    {
        public static string PasswordField { get { return "Lösenord/Pinkod"; } }
        public static string VirkesorderAvtalsobjekt { get { return "avtalsobjekt"; } }
        public static string PasswordValue { get { return ""; } }
        /// <summary>
        /// Used to make changes in controls on other threads
        /// </summary>
        private delegate void SetControlPropertyThreadSafeDelegate(Control control, string propertyName, object propertyValue);
        /// <summary>
        /// Make changes in controls on other threads
        /// </summary>
        public static void SetControlPropertyThreadSafe(Control control, string propertyName, object propertyValue)
        {
            // Off the owning thread, Invoke runs this same method synchronously on the control's
            // thread, where InvokeRequired is false and the else branch runs.
            if (control.InvokeRequired)
            {
                control.Invoke(new SetControlPropertyThreadSafeDelegate(SetControlPropertyThreadSafe), new object[] { control, propertyName, propertyValue });
            }
            else
            {
                // The property is found by name at run time, so a misspelt propertyName fails only
                // when this line executes.
                control.GetType().InvokeMember(propertyName, System.Reflection.BindingFlags.SetProperty, null, control, new object[] { propertyValue });
            }
        }
    }
}
