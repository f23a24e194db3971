using System;

using Outlook = Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace AutomaticOutlookPrint
{
    /// <summary>
    /// Reads the sender address straight from the message's MAPI property.
    /// </summary>
    class GetSenderAddress
    {
        //for sender email adress
        /// <summary>
        /// Structure containing partial declarations of MAPI constants we need
        /// in this program and converted to C#
        /// </summary>
        private class MAPI
        {
            /// <summary>
            /// Property tag value for: PR_TRANSPORT_MESSAGE_HEADERS
            /// </summary>
            public const uint PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001E;
            /// <summary>
            /// Property tag value for: cdoBodyFormatText
            /// </summary>
            public const uint PR_BODY = 0x1000001E;
            /// <summary>
            /// Property tag value for: cdoBodyFormatHTML
            /// </summary>
            public const uint PR_BODY_HTML = 0x1013001E;
            /// <summary>
            /// Property tag value for: cdoBodyFormatHTML
            /// </summary>
            public const uint PR_HTML = 0x10130102;
             /// <summary>
            /// Property type value for: PT_STRING8
            /// </summary>
            public const uint PT_STRING8 = 0x1E;
            /// <summary>
            /// Property tag value for: PR_SENDER_ADDRTYPE
            /// </summary>
            public const uint PR_SENDER_ADDRTYPE = 0x0C1E001E;
            /// <summary>
            /// Property tag value for: PR_SENDER_EMAIL_ADDRESS
            /// </summary>
            public const uint PR_SENDER_EMAIL_ADDRESS = 0x0C1F001E;

            /// <summary>
            /// This layout mirrors the native property value: a tag, then padding, then an 8-byte
            /// value slot whose low part holds the string pointer.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public struct PropValue
            {
                public uint uPropTag;
                public uint dAlignPad;
                public Int64 lValue;
            }

            /// <summary>
            /// Property tag value for: PR_SENDER_NAME
            /// </summary>
            public const uint PR_SENDER_NAME = 0x0C1A001E;

            [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi, EntryPoint = "HrGetOneProp@12")]
            public static extern void HrGetOneProp(IntPtr pmp, uint ulPropTag, out IntPtr ppProp);

            [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi, EntryPoint = "MAPIFreeBuffer@4")]
            public static extern void MAPIFreeBuffer(IntPtr lpBuffer);



        }

        /// <summary>
        /// Get the email address of the sender of the email.
        /// This is a Hack, and is potentially unsupported. Use with caution.
        /// </summary>
        public string GetSendersEmailAdress(Outlook.MailItem mailItem)
        {
            string retVal = string.Empty;

            //get the MAPI object from the mail itme
            object objMAPI = null;
            objMAPI = mailItem.MAPIOBJECT;

            if (objMAPI != null)
            {
                string sErpEmailAddress = string.Empty;
                IntPtr mainIntPtr = IntPtr.Zero;
                IntPtr pMessageIntPtr = IntPtr.Zero;
                Guid IIDIMessage = new Guid("00020303-0000-0000-C000-000000000046");

                try
                {
                    pMessageIntPtr = Marshal.GetIUnknownForObject(objMAPI);
                    // This asks the MAPI object for IMessage. If that fails, mainIntPtr stays zero
                    // and an empty string is returned.
                    Marshal.QueryInterface(pMessageIntPtr, ref IIDIMessage, out mainIntPtr);

                    if (mainIntPtr != IntPtr.Zero)
                    {
                        IntPtr ppProp = IntPtr.Zero;
                        try
                        {
                            // The tag used here is PR_SENDER_EMAIL_ADDRESS as an 8-bit string.
                            MAPI.HrGetOneProp(mainIntPtr, 0x0C1F001E, out ppProp);
                            MAPI.PropValue propVal = (MAPI.PropValue)Marshal.PtrToStructure(ppProp, typeof(MAPI.PropValue));
                            // Only the low 32 bits are kept as the pointer, so this path assumes a
                            // 32-bit process.
                            propVal.lValue = propVal.lValue & 0xFFFFFFFF;
                            retVal = Marshal.PtrToStringAnsi(
                                        new IntPtr(propVal.lValue)
                                    );
                        }
                        catch { }//never mind. may have been a delivery report

                        // The buffer from HrGetOneProp is freed even when reading the value
                        // failed.
                        if (ppProp != IntPtr.Zero)
                            MAPI.MAPIFreeBuffer(ppProp);
                    }
                }
                finally
                {
                    // The finally block releases both interface pointers and the COM wrapper on
                    // every path.
                    Marshal.Release(pMessageIntPtr);
                    if (mainIntPtr != IntPtr.Zero) Marshal.Release(mainIntPtr);
                    Marshal.ReleaseComObject(objMAPI);
                }
            }

            return retVal;

        }

    }
}
