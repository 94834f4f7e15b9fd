/*
 * Wraps a Win32 handle to a port or file path. Open gets the handle through CreateFile, Write
 * wraps it in a FileStream and sends a string as Latin-1, and Close releases it. Write and Close
 * both use the shared iHandle field, so Open must succeed first.
 */
using System;

using System.Runtime.InteropServices;

using System.IO;

using Microsoft.Win32.SafeHandles;

using System.Text;



namespace BarCodeLibrary

{

    public class ZebraDesigner
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct OVERLAPPED
        {
            int Internal;
            int InternalHigh;
            int Offset;
            int OffsetHigh;
            int hEvent;
        }

        [DllImportAttribute("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern SafeFileHandle CreateFile(
            string lpFileName,
            [MarshalAs(UnmanagedType.U4)] System.IO.FileAccess dwDesiredAccess,
            [MarshalAs(UnmanagedType.U4)] FileShare dwShareMode,
            IntPtr lpSecurityAttributes,
            [MarshalAs(UnmanagedType.U4)] FileMode dwCreationDisposition,
            [MarshalAs(UnmanagedType.U4)] FileAttributes dwFlagsAndAttributes,
            IntPtr hTemplateFile);
        private SafeFileHandle iHandle;
        [DllImport("kernel32.dll")]
        private static extern bool WriteFile(int hFile, byte[] lpBuffer, int nNumberOfBytesToWrite, out int lpNumberOfBytesWritten, out OVERLAPPED lpOverlapped);
        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(int hObject);

        [DllImport("fnthex32.dll")]
        public static extern int GETFONTHEX(string barcodeText, string fontName, int orient, int height, int width, int isBold, int isItalic, StringBuilder returnBarcodeCMD);

        public bool Open(string pt)
        {
            // Requests read/write access with no sharing; OpenOrCreate means a plain path that
            // does not exist is created as a file.
            iHandle = CreateFile(pt, FileAccess.ReadWrite, FileShare.None, IntPtr.Zero, FileMode.OpenOrCreate, FileAttributes.None, IntPtr.Zero);
            Console.WriteLine("opening: " + pt);
            // A failed CreateFile returns an invalid handle instead of throwing, so success is
            // checked here.
            if (!iHandle.IsInvalid)
            {
                Console.WriteLine("opened " + pt);
                return true;
            }
            else
            {
                // The error code is available because the CreateFile import sets SetLastError.
                Console.WriteLine(Marshal.GetLastWin32Error().ToString());
                Console.WriteLine(pt + " not opened ..");
                return false;
            }
        }

        public bool Write(string MyString)
        {
            // A buffer size of 1 turns off FileStream's own buffering.
            FileStream fileStream = new FileStream(iHandle, FileAccess.Write, 1);
            StreamWriter sw = new StreamWriter(fileStream, Encoding.Latin1);
            sw.AutoFlush = false;
            // Latin-1 maps each char up to 255 to a single byte, so a code such as 255 goes out
            // unchanged; WriteLine also appends a newline after the data.
            sw.WriteLine(MyString);
            sw.Flush();
            sw.Close();
            fileStream.Close();
            return true;
        }

        public bool Close()
        {
            iHandle.Close();
            return true;
        }
    }

}
