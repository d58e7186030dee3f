/*
 * Describes a debugger value or member as 64 bits split into groups: object and value states in
 * the low bits, then access, storage, type and child kind. Each group has an _ALL mask that ORs
 * its members. The ulong base is needed because the TYPE, CHILD and later bits lie above bit 31.
 * To read one group, AND with its mask: a value with ACCESS_PRIVATE and STORAGE_STATIC is
 * 0x04040000, and masking with ACCESS_ALL leaves 0x00040000.
 */
using System;

namespace Microsoft.VisualStudio.Debugger.Interop
{
    [Flags]
    public enum enum_DBG_ATTRIB_FLAGS : ulong
    {
        DBG_ATTRIB_NONE = 0x00000000,
        DBG_ATTRIB_OBJ_IS_EXPANDABLE = 0x00000001,
        DBG_ATTRIB_OBJ_HAS_ID = 0x00000002,
        DBG_ATTRIB_OBJ_CAN_HAVE_ID = 0x00000004,
        DBG_ATTRIB_VALUE_READONLY = 0x00000010,
        DBG_ATTRIB_VALUE_ERROR = 0x00000020,
        DBG_ATTRIB_VALUE_SIDE_EFFECT = 0x00000040,
        DBG_ATTRIB_OVERLOADED_CONTAINER = 0x00000080,
        DBG_ATTRIB_VALUE_BOOLEAN = 0x00000100,
        DBG_ATTRIB_VALUE_BOOLEAN_TRUE = 0x00000200,
        DBG_ATTRIB_VALUE_INVALID = 0x00000400,
        DBG_ATTRIB_VALUE_NAT = 0x00000800,
        DBG_ATTRIB_VALUE_AUTOEXPANDED = 0x00001000,
        DBG_ATTRIB_VALUE_TIMEOUT = 0x00002000,
        DBG_ATTRIB_VALUE_RAW_STRING = 0x00004000,
        DBG_ATTRIB_VALUE_CUSTOM_VIEWER = 0x00008000,
        /// <summary>
        /// ACCESS_NONE, STORAGE_NONE and TYPE_NONE are real nonzero bits, unlike DBG_ATTRIB_NONE,
        /// so "none" in a group is tested by its own bit, not by a zero masked result.
        /// </summary>
        DBG_ATTRIB_ACCESS_NONE = 0x00010000,
        DBG_ATTRIB_ACCESS_PUBLIC = 0x00020000,
        DBG_ATTRIB_ACCESS_PRIVATE = 0x00040000,
        DBG_ATTRIB_ACCESS_PROTECTED = 0x00080000,
        DBG_ATTRIB_ACCESS_FINAL = 0x00100000,
        DBG_ATTRIB_ACCESS_ALL = 0x001F0000,
        DBG_ATTRIB_STORAGE_NONE = 0x01000000,
        DBG_ATTRIB_STORAGE_GLOBAL = 0x02000000,
        DBG_ATTRIB_STORAGE_STATIC = 0x04000000,
        DBG_ATTRIB_STORAGE_REGISTER = 0x08000000,
        DBG_ATTRIB_STORAGE_ALL = 0x0F000000,
        DBG_ATTRIB_TYPE_NONE = 0x100000000,
        DBG_ATTRIB_TYPE_VIRTUAL = 0x200000000,
        DBG_ATTRIB_TYPE_CONSTANT = 0x400000000,
        DBG_ATTRIB_TYPE_SYNCHRONIZED = 0x800000000,
        DBG_ATTRIB_TYPE_VOLATILE = 0x1000000000,
        DBG_ATTRIB_TYPE_ALL = 0x01F00000000,
        DBG_ATTRIB_DATA = 0x10000000000,
        DBG_ATTRIB_METHOD = 0x20000000000,
        DBG_ATTRIB_PROPERTY = 0x40000000000,
        DBG_ATTRIB_CLASS = 0x80000000000,
        DBG_ATTRIB_BASECLASS = 0x100000000000,
        DBG_ATTRIB_INTERFACE = 0x200000000000,
        DBG_ATTRIB_INNERCLASS = 0x400000000000,
        DBG_ATTRIB_MOSTDERIVEDCLASS = 0x800000000000,
        DBG_ATTRIB_CHILD_ALL = 0xFF0000000000,
        DBG_ATTRIB_MULTI_CUSTOM_VIEWERS = 0x1000000000000,
        DBG_ATTRIB_EVENT = 0x2000000000000,
        DBG_ATTRIB_ALL = 0xFFFFFFFFFFFFFFFF,
    }
}
