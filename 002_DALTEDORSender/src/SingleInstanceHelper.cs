/*
 * Wraps the user32 calls that let a second launch signal the running instance through a registered
 * window message.
 */
using System;
using System.Runtime.InteropServices;

namespace DALTEDOR.Sender
{
    internal static class SingleInstanceHelper
    {
        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
     
        [DllImport("user32", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string message);

        /// <summary>
        /// Every process that registers the same string gets the same id.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
    }
}
