/*
 * Declares the Shell and User32 calls used to get a file type's icon. SHGetFileInfo fills
 * SHFILEINFO, and its flags ask for an icon, its small size, and a lookup by the given attributes
 * instead of by an existing file. The icon handle it returns in hIcon must later be released with
 * DestroyIcon.
 */
using System;
using System.Runtime.InteropServices;

namespace CPBrowser
{
    /// <summary>
    /// Shell calls used to find the icon of a file type
    /// </summary>
    public class Win32
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// The fixed sizes make the marshalled strings inline buffers that match the native
            /// structure; 260 is MAX_PATH.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;

            /// <summary>
            /// The argument isn't read; this constructor sets every field to zero or an empty
            /// string.
            /// </summary>
            public SHFILEINFO(bool empty)
            {
                hIcon = IntPtr.Zero;
                iIcon = 0;
                dwAttributes = 0;
                szDisplayName = "";
                szTypeName = "";
            }
        }

        [Flags]
        public enum SHGFI : uint
        {
            Icon = 0x100,
            SmallIcon = 0x1,
            UseFileAttributes = 0x10,
        }

        /// <summary>
        /// cbFileInfo takes the marshalled size of SHFILEINFO.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        [DllImport("user32.dll")]
        public static extern bool DestroyIcon(IntPtr hIcon);
    }
}
