using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Interop.SECSERVEROBJECTLib
{
    /// <summary>
    /// Declares only the methods used here. TypeIdentifier makes this a local type equivalent to
    /// the interop type with the same GUID, so member order must match the COM vtable.
    /// </summary>
    [ComImport,
    Guid("A61D34E7-943C-4B91-A7CB-EFEC599ED919"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    TypeIdentifier()]
    public interface ISecServer : ISecServer4
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        string CheckoutLicense([In, MarshalAs(UnmanagedType.BStr)] string license, [In, MarshalAs(UnmanagedType.BStr)] string licversion, [Out] out int cookie, [Optional, In, MarshalAs(UnmanagedType.Interface)] ISecCallback lostLicenseCallback, [Optional, In] LicenseImportance_enum importance);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        LicenseStatus_enum ValidateLicense([In] int cookie, [In] int waitforit);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReleaseLicense([In] int cookie);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        string GetErrorString([In] int errcode);
    }
    /// <summary>
    /// The coclass interface: a type-library import gives it the IID of its default interface,
    /// so new SecServer() creates SecServerClass.
    /// </summary>
    [ComImport,
    Guid("A61D34E7-943C-4B91-A7CB-EFEC599ED919"),
    CoClass(typeof(SecServerClass))]
    public interface SecServer : ISecServer
    {
    }
    /// <summary>
    /// ISecServer's base, the lost-licence callback and the commute interface: no member of them
    /// is called here and their IIDs are not known, so they are plain interfaces.
    /// </summary>
    public interface ISecServer4
    {
    }
    public interface ISecCallback
    {
    }
    public interface ICSSCommute
    {
    }
    [TypeIdentifier("1460FDB3-752B-11D4-B067-0090271CF383", "Interop.SECSERVEROBJECTLib.LicenseImportance_enum")]
    public enum LicenseImportance_enum
    {
        liNotCritical,
        liCritical
    }

    [TypeIdentifier("1460FDB3-752B-11D4-B067-0090271CF383", "Interop.SECSERVEROBJECTLib.LicenseStatus_enum")]
    public enum LicenseStatus_enum
    {
        /// <summary>
        /// Order gives ls_NOLIC = 0 and ls_Pending = 1; these values must match the COM enum.
        /// </summary>
        ls_NOLIC,
        ls_Pending,
        ls_OK = 2
    }
}
