/*
 * Declares the predefined registry root key handle values, and the kinds of value a registry entry
 * can hold.
 */
using System;
using Microsoft.Win32;


namespace OpenNETCF.Win32
{
    internal enum RootKeys : uint
    {
        ClassesRoot = 0x80000000,
        CurrentUser = 0x80000001,
        LocalMachine = 0x80000002,
        Users = 0x80000003
    }

    public enum RegistryValueKind
    {
        Unknown = 0,
        String = 1,
        ExpandString = 2,
        Binary = 3,
        DWord = 4,
        MultiString = 7
    }
}
