/*
 * Declares late-bound COM interfaces to Acrobat's PDF document, page, rectangle and point objects,
 * letting .NET code open a PDF, count and acquire pages, read a page size and copy a page area to
 * the clipboard. Each call goes through IDispatch by its DispId, so every DispId must match the
 * server's, while member names and order do not.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
//be carefull used DispId
namespace Acrobat
{
    [ComImport, Guid("9B4CD3E7-4981-101B-9CA8-9240CE2738AE"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface CAcroPDDoc
    {
        /// <summary>
        /// PreserveSig keeps the COM result as a plain int rather than turning a failure into an
        /// exception, so callers must check the returned value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
        int Open([MarshalAs(UnmanagedType.BStr)] string szFullPath);
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(2)]
        int Close();
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(6)]
        int GetNumPages();
        /// <summary>
        /// Returns the page as a bare IDispatch object, which the caller casts to CAcroPDPage.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(17)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AcquirePage(int nPage);
    }
    [ComImport, Guid("9B4CD3EA-4981-101B-9CA8-9240CE2738AE"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CAcroPDPage
    {
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetSize();
        [MethodImpl(MethodImplOptions.PreserveSig), DispId(16)]
        int CopyToClipboard([MarshalAs(UnmanagedType.IDispatch)] object boundRect, short nXOrigin, short nYOrigin, short nZoom);
    }
    [ComImport, Guid("9B4CD3ED-4981-101B-9CA8-9240CE2738AE"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface CAcroRect
    {
        short Left
        {
            // Getter and setter share DispId 1, since a COM property's get and put use one
            // dispatch id.
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }

        short Top
        {
            [DispId(2)]
            get;
            [DispId(2)]
            set;
        }

        short right
        {
            [DispId(3)]
            get;
            [DispId(3)]
            set;
        }

        short bottom
        {
            [DispId(4)]
            get;
            [DispId(4)]
            set;
        }
    }
    [ComImport, Guid("9B4CD3EC-4981-101B-9CA8-9240CE2738AE"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface CAcroPoint
    {
        short x
        {
            [DispId(1)]
            get;
            [DispId(1)]
            set;
        }

        short y
        {
            [DispId(2)]
            get;
            [DispId(2)]
            set;
        }
    }
}
