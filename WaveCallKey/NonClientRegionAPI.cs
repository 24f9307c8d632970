/*
 * Declares the Desktop Window Manager call that extends a window's frame into its client area,
 * plus the margins struct it takes.
 */
using System;
using System.Runtime.InteropServices;

namespace WaveCallKey
{
    public class NonClientRegionAPI
    {
        [DllImport("DwmApi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(
          IntPtr hwnd,
          ref MARGINS pMarInset);

        private NonClientRegionAPI()
        {
        }

        /// <summary>
        /// Passed by reference; field order left, right, top, bottom matches the native layout.
        /// </summary>
        public struct MARGINS
        {
            public int cxLeftWidth;
            public int cxRightWidth;
            public int cyTopHeight;
            public int cyBottomHeight;
        }
    }
}
