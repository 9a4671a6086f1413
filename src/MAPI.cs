/*
 * Declares the parts of Extended MAPI needed to open a session, reach its address book and read
 * one property: mapi32.dll entry points, a success code, one property tag, an interface id, the
 * SPropValue layout, and two COM interfaces laid out as vtables. Callers initialize MAPI, log on
 * to get a session pointer, and then call OpenAddressBook on that session. Buffers that MAPI
 * allocates, such as the property that HrGetOneProp returns, go back through MAPIFreeBuffer.
 */
using System;
using System.Runtime.InteropServices;

namespace CalneZa
{
    /// <summary>
    /// Extended MAPI from mapi32.dll, used on Outlook 2003 only. That Outlook is 32-bit, so
    /// ULONG_PTR parameters are uint and HrGetOneProp has its stdcall-decorated name.
    /// </summary>
    static class MAPI
    {
        /// <summary>
        /// Takes a MAPIINIT_0 pointer or IntPtr.Zero for the defaults; like the other int results
        /// here, it is an HRESULT with 0 for success.
        /// </summary>
        [DllImport("mapi32.dll")]
        internal static extern int MAPIInitialize(IntPtr lpMapiInit);

        /// <summary>
        /// Profile and password are marshalled as ANSI strings; session receives a raw IMAPISession
        /// pointer that the runtime does not manage.
        /// </summary>
        [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
        internal static extern int MAPILogonEx(uint ulUIParam, string profile, string password, uint flags,
                                               out IntPtr session);

        [DllImport("mapi32.dll", EntryPoint = "HrGetOneProp@12")]
        internal static extern int HrGetOneProp(IntPtr pmp, uint ulPropTag, out IntPtr ppprop);

        [DllImport("mapi32.dll")]
        internal static extern uint MAPIFreeBuffer(IntPtr pv);
    }

    enum MAPIError
    {
        SUCCESS = 0
    }

    class PropTag
    {
        /// <summary>
        /// The high 16 bits, 0x800F, are the property id; the low 16 bits, 0x101E, are the
        /// multi-valued flag 0x1000 plus PT_STRING8 0x001E.
        /// </summary>
        internal const uint PR_EMS_AB_PROXY_ADDRESSES = 0x800F101E;
    }

    class IID
    {
        internal const string IID_IMAPIProp = "00020303-0000-0000-C000-000000000046";
    }

    /// <summary>
    /// 16 bytes: tag, padding, then the 8-byte value union.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct SPropValue
    {
        public uint ulPropTag;
        /// <summary>
        /// With this pad, Value starts at offset 8.
        /// </summary>
        public uint dwAlignPad;
        /// <summary>
        /// For a multi-valued string, read the union as a 32-bit count followed by a 32-bit pointer
        /// to the strings.
        /// </summary>
        public long Value;
    }

    /// <summary>
    /// Methods in vtable order up to OpenAddressBook.
    /// </summary>
    [ComImport, Guid("00020300-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IMAPISession
    {
        /// <summary>
        /// Calls go by vtable slot, so these methods must stay in this order; PreserveSig returns
        /// the HRESULT instead of throwing.
        /// </summary>
        [PreserveSig]
        int GetLastError(int hResult, uint ulFlags, out IntPtr lppMAPIError);
        [PreserveSig]
        int GetMsgStoresTable(uint ulFlags, out IntPtr lppTable);
        [PreserveSig]
        int OpenMsgStore(uint ulUIParam, uint cbEntryID, IntPtr lpEntryID, IntPtr lpInterface, uint ulFlags,
                         out IntPtr lppMDB);
        /// <summary>
        /// IntPtr.Zero for lpInterface asks for the default IAddrBook.
        /// </summary>
        [PreserveSig]
        int OpenAddressBook(uint ulUIParam, IntPtr lpInterface, uint ulFlags, out IntPtr lppAdrBook);
    }

    /// <summary>
    /// The 11 IMAPIProp methods, then IAddrBook's own in vtable order up to ResolveName.
    /// </summary>
    [ComImport, Guid("00020309-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IAddrBook
    {
        /// <summary>
        /// These eleven IMAPIProp slots come first so that OpenEntry and the later methods land in
        /// their own slots.
        /// </summary>
        [PreserveSig]
        int GetLastError(int hResult, uint ulFlags, out IntPtr lppMAPIError);
        [PreserveSig]
        int SaveChanges(uint ulFlags);
        [PreserveSig]
        int GetProps(IntPtr lpPropTagArray, uint ulFlags, out uint lpcValues, out IntPtr lppPropArray);
        [PreserveSig]
        int GetPropList(uint ulFlags, out IntPtr lppPropTagArray);
        [PreserveSig]
        int OpenProperty(uint ulPropTag, IntPtr lpiid, uint ulInterfaceOptions, uint ulFlags, out IntPtr lppUnk);
        [PreserveSig]
        int SetProps(uint cValues, IntPtr lpPropArray, out IntPtr lppProblems);
        [PreserveSig]
        int DeleteProps(IntPtr lpPropTagArray, out IntPtr lppProblems);
        [PreserveSig]
        int CopyTo(uint ciidExclude, IntPtr rgiidExclude, IntPtr lpExcludeProps, uint ulUIParam, IntPtr lpProgress,
                   IntPtr lpInterface, IntPtr lpDestObj, uint ulFlags, out IntPtr lppProblems);
        [PreserveSig]
        int CopyProps(IntPtr lpIncludeProps, uint ulUIParam, IntPtr lpProgress, IntPtr lpInterface, IntPtr lpDestObj,
                      uint ulFlags, out IntPtr lppProblems);
        [PreserveSig]
        int GetNamesFromIDs(ref IntPtr lppPropTags, IntPtr lpPropSetGuid, uint ulFlags, out uint lpcPropNames,
                            out IntPtr lpppPropNames);
        [PreserveSig]
        int GetIDsFromNames(uint cPropNames, IntPtr lppPropNames, uint ulFlags, out IntPtr lppPropTags);

        /// <summary>
        /// OpenEntry returns uint, so a failing HRESULT reads as a large unsigned value rather than
        /// a negative one.
        /// </summary>
        [PreserveSig]
        uint OpenEntry(uint cbEntryID, IntPtr lpEntryID, IntPtr lpInterface, uint ulFlags, out uint lpulObjType,
                       out IntPtr lppUnk);
        [PreserveSig]
        int CompareEntryIDs(uint cbEntryID1, IntPtr lpEntryID1, uint cbEntryID2, IntPtr lpEntryID2, uint ulFlags,
                            out uint lpulResult);
        [PreserveSig]
        int Advise(uint cbEntryID, IntPtr lpEntryID, uint ulEventMask, IntPtr lpAdviseSink, out uint lpulConnection);
        [PreserveSig]
        int Unadvise(uint ulConnection);
        [PreserveSig]
        int CreateOneOff(IntPtr lpszName, IntPtr lpszAdrType, IntPtr lpszAddress, uint ulFlags, out uint lpcbEntryID,
                         out IntPtr lppEntryID);
        [PreserveSig]
        int NewEntry(uint ulUIParam, uint ulFlags, uint cbEIDContainer, IntPtr lpEIDContainer, uint cbEIDNewEntryTpl,
                     IntPtr lpEIDNewEntryTpl, out uint lpcbEIDNewEntry, out IntPtr lppEIDNewEntry);
        /// <summary>
        /// lpAdrList points to an ADRLIST that MAPI resolves in place.
        /// </summary>
        [PreserveSig]
        int ResolveName(uint ulUIParam, uint ulFlags, [MarshalAs(UnmanagedType.LPStr)] string lpszNewEntryTitle,
                        IntPtr lpAdrList);
    }
}
