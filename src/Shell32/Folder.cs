/*
 * Declares the COM interfaces for a shell folder, its item collection and a single item, each
 * identified by its GUID and marked TypeIdentifier so it matches the Shell32 types with the same
 * GUID. Each interface exposes one member, called through its DispId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Shell32
{
    [ComImport, Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
    [DefaultMember("Title")]
    
    [TypeIdentifier]
    public interface Folder
    {
        [DispId(1610743812)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItems Items();
    }
    [DefaultMember("Name"), Guid("FAC32C80-CBE4-11CE-8350-444553540000"), ComImport, TypeIdentifier]
    public interface FolderItem
    {
        /// <summary>
        /// Read-only property whose getter returns an IDispatch object.
        /// </summary>
        object GetLink
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1610743813)]
            get;
        }
    }
    [TypeIdentifier, Guid("744129E0-CBE5-11CE-8350-444553540000"), ComImport]
    public interface FolderItems : IEnumerable
    {
        [DispId(1610743811)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItem Item([In, Optional, MarshalAs(UnmanagedType.Struct)] object index);
    }
   
}
