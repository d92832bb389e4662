using System;
using System.Runtime.InteropServices;

namespace TallaTec
{
    /// <summary>
    /// Moves another program's window through the Windows API; where that API is absent the call
    /// throws.
    /// </summary>
    class KeysMouseEmulator
    {
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOZORDER = 0x0004;

        public static void setWindowPosition(IntPtr handle, int x, int y)
        {
            SetWindowPos(handle, IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER);
        }
    }
}
