/*
 * Declares the native library's data type and error codes, and the raw imports that the wrapper
 * classes call for files, channel groups, channels, their values and their properties. Every
 * import returns an int code, which callers hand to CheckDDCErrorCode, so any nonzero code becomes
 * an exception with the library's text. Strings go in as native ANSI copies made by ToAnsi and
 * released by FreeAnsi. Handles come back through int** out parameters into the caller's locals.
 * Text and handle lists are read in two calls: first a length or count, then a buffer of that
 * size. The static timestamp fields are one set shared by every caller of the class.
 */
using System;
using System.Runtime.InteropServices;

namespace NI_DDC_NET_DLL
{
    /// <summary>
    /// The native library's data type codes, used for channels and properties.
    /// </summary>
    public enum DDCDataType
    {
        /// <summary>
        /// These values go to the library unchanged: DDC_AddChannel takes the enum by value, and
        /// the type readers write it through a pointer, so renumbering a member changes what the
        /// library sees.
        /// </summary>
        DDC_DataTypeUInt8 = 5,
        DDC_DataTypeInt16 = 2,
        DDC_DataTypeInt32 = 3,
        DDC_DataTypeFloat32 = 9,
        DDC_DataTypeFloat64 = 10,
        DDC_DataTypeString = 23,
        DDC_DataTypeTimestamp = 30
    }

    /// <summary>
    /// The public data types of a channel; the values equal DDCDataType's, so one casts to the other.
    /// </summary>
    public enum NI_DDCDatatype
    {
        /// <summary>
        /// Each member has the same value as its DDCDataType namesake, because AddChannel only
        /// casts one enum to the other; a value changed here alone would create a channel of a
        /// different type.
        /// </summary>
        DDC_DataTypeUInt8 = 5,
        DDC_DataTypeInt16 = 2,
        DDC_DataTypeInt32 = 3,
        DDC_DataTypeFloat32 = 9,
        DDC_DataTypeFloat64 = 10,
        DDC_DataTypeString = 23,
        DDC_DataTypeTimestamp = 30
    }

    /// <summary>
    /// The native library's error codes; zero is success.
    /// </summary>
    internal enum DDCError
    {
        /// <summary>
        /// CheckDDCErrorCode casts any nonzero code to this enum for NI_DDC.ErrorCodeToString.
        /// PutProperty also produces DDC_InvalidDataTypePassed itself for a value type it cannot
        /// map, so that case throws through the same check.
        /// </summary>
        DDC_OutOfMemory = -6201,
        DDC_ArgumentInvalid = -6202,
        DDC_InvalidDataTypePassed = -6203,
        DDC_ErrorOccurred = -6204,
        DDC_CouldNotLoadUSI = -6205,
        DDC_InvalidFileHandle = -6206,
        DDC_InvalidChannelGroupHandle = -6207,
        DDC_InvalidChannelHandle = -6208,
        DDC_FileNotFound = -6209,
        DDC_FileIsReadOnly = -6210,
        DDC_CouldNotOpenStorage = -6211,
        DDC_FileAlreadyExists = -6212,
        DDC_PropertyNotFound = -6213,
        DDC_PropertyHasNoValue = -6214,
        DDC_PropertyIsArray = -6215,
        DDC_ObjectNotFound = -6216,
        DDC_NotImplemented = -6217,
        DDC_FileSaveError = -6218,
        DDC_MaxSampleLimitReached = -6219,
        DDC_InvalidChannelName = -6220,
        DDC_DuplicateChannel = -6221,
        DDC_InvalidDataType = -6222,
        DDC_FileAlreadyOpen = -6223,
        DDC_FileAccessDenied = -6224,
        DDC_InvalidTime = -6225,
        DDC_ReplaceNotSupported = -6226,
        DDC_PropertyTypeMismatch = -6227,
        DDC_BufferSizeTooSmall = -6228
    }

    /// <summary>
    /// The imports of the native nilibddc library, the timestamp components last stored by the
    /// property helpers, and the check that turns a native code into an exception. Handles are
    /// int*, strings ANSI and NUL-terminated, size_t is ulong.
    /// </summary>
    internal static unsafe class Module1
    {
        /// <summary>
        /// Every import names this one library, so moving the exports to another library needs only
        /// this constant changed.
        /// </summary>
        private const string Library = "nilibddc";

        /// <summary>
        /// These are static, so every file, group and channel shares one set of components, and
        /// each store replaces what any earlier caller left.
        /// </summary>
        internal static uint g_TimestampYear;
        internal static uint g_TimestampMonth;
        internal static uint g_TimestampDay;
        internal static uint g_TimestampHour;
        internal static uint g_TimestampMinute;
        internal static uint g_TimestampSecond;
        /// <summary>
        /// The milliseconds are a double, like the milliSecond parameters of the timestamp imports,
        /// so a fraction of a millisecond fits.
        /// </summary>
        internal static double g_TimestampMilliSecond;

        /// <summary>
        /// Throws an exception with the library's text for any nonzero code.
        /// </summary>
        internal static void CheckDDCErrorCode(int AICode)
        {
            // Zero passes. Any other value throws, including one that matches no DDCError member,
            // because an enum cast keeps any int.
            if (AICode != 0)
            {
                // Only the library's text goes on the exception, not the numeric code, and the
                // type is the plain Exception for every failure.
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AICode));
            }
        }

        /// <summary>
        /// Copies the strings to native memory as ANSI, NUL-terminated text, for the sbyte* parameters;
        /// the caller frees them with FreeAnsi in a finally.
        /// </summary>
        internal static IntPtr[] ToAnsi(params string[] AIStrings)
        {
            // ConvertAll copies the strings in argument order, so index 0 is the first argument. A
            // null string gives IntPtr.Zero, which is how PutProperty passes a non-string value
            // without allocating a second buffer.
            return Array.ConvertAll(AIStrings, Marshal.StringToHGlobalAnsi);
        }
        /// <summary>
        /// FreeHGlobal does nothing for IntPtr.Zero, so entries made from null strings need no
        /// separate check.
        /// </summary>
        internal static void FreeAnsi(IntPtr[] AIStrings)
        {
            Array.ForEach(AIStrings, Marshal.FreeHGlobal);
        }

        // Files, channel groups and channels.
        [DllImport(Library)] internal static extern int DDC_CreateFile(sbyte* filePath, sbyte* fileType, sbyte* name, sbyte* description, sbyte* title, sbyte* author, int** file);
        /// <summary>
        /// readOnly is an int flag: the open constructor passes 1 for true and 0 for false. The
        /// handle comes back through file, the address of a caller's local int*.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_OpenFileEx(sbyte* filePath, sbyte* fileType, int readOnly, int** file);
        /// <summary>
        /// Takes the handle that DDC_CreateFile or DDC_OpenFileEx wrote.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SaveFile(int* file);
        [DllImport(Library)] internal static extern int DDC_CloseFile(int* file);
        /// <summary>
        /// The new group's handle is written through channelGroup. AddChannelGroup then wraps it
        /// and adds it to its list, so the file object and the library hold the same groups.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_AddChannelGroup(int* file, sbyte* name, sbyte* description, int** channelGroup);
        [DllImport(Library)] internal static extern int DDC_AddChannel(int* channelGroup, DDCDataType dataType, sbyte* name, sbyte* description, sbyte* unitString, int** channel);
        /// <summary>
        /// First half of a two-call read: the open constructor sizes an int*[] from this count,
        /// pins it, and passes it to DDC_GetChannelGroups with the same count. For example, 2
        /// groups give a two-element buffer that the library fills.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetNumChannelGroups(int* file, uint* numChannelGroups);
        /// <summary>
        /// numChannelGroups is the buffer's length in handles, not in bytes; the wrapper widens the
        /// uint count to ulong.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelGroups(int* file, int** channelGroupsBuf, ulong numChannelGroups);
        /// <summary>
        /// Used like DDC_GetNumChannelGroups, one level down: the group constructor sizes its
        /// handle buffer from this count before calling DDC_GetChannels.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetNumChannels(int* channelGroup, uint* numChannels);
        [DllImport(Library)] internal static extern int DDC_GetChannels(int* channelGroup, int** channelsBuf, ulong numChannels);
        /// <summary>
        /// The type is written through dataType. NI_DDCChannel keeps it in m_MyType, which decides
        /// whether GetValues reads raw values or timestamp components.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetDataType(int* channel, DDCDataType* dataType);

        // Channel values.
        [DllImport(Library)] internal static extern int DDC_AppendDataValues(int* channel, void* values, ulong numValues);
        /// <summary>
        /// values points at numValues elements in the channel's own native type. The count is in
        /// values, not bytes: the example passes 3 for three doubles.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetDataValues(int* channel, void* values, ulong numValues);
        /// <summary>
        /// indexOfFirstValueToReplace is counted in values, like numValues.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_ReplaceDataValues(int* channel, ulong indexOfFirstValueToReplace, void* values, ulong numValues);
        /// <summary>
        /// GetValues pins the caller's array and passes the address of element AIArrayIndex here,
        /// so the array needs numValuesToGet elements from that point on.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetDataValues(int* channel, ulong indexOfFirstValueToGet, ulong numValuesToGet, void* values);
        /// <summary>
        /// Timestamps travel as parallel component arrays: each pointer addresses numValues
        /// entries, and entry i of every array together forms value i.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_AppendDataValuesTimestampComponents(int* channel, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, ulong numValues);
        /// <summary>
        /// Takes the same component arrays as the append form; only the export called differs.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetDataValuesTimestampComponents(int* channel, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, ulong numValues);
        /// <summary>
        /// The component arrays start at the first value to replace; the index is counted in
        /// values.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_ReplaceDataValuesTimestampComponents(int* channel, ulong indexOfFirstValueToReplace, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, ulong numValues);
        /// <summary>
        /// The read form adds a weekDay array. GetValues allocates AICount entries for each of the
        /// eight arrays and builds each DateTime from all the components except weekDay.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetDataValuesTimestampComponents(int* channel, ulong indexOfFirstValueToGet, ulong numValuesToGet, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay);

        // Properties of a file.
        [DllImport(Library)] internal static extern int DDC_GetFilePropertyTimestampComponents(int* file, sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay);
        /// <summary>
        /// Names come in two calls: this length first, then DDC_GetFilePropertyNameFromIndex into a
        /// buffer of length + 1. For example, "operator" has length 8 and needs 9 bytes.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetFilePropertyNameLengthFromIndex(int* file, ulong index, ulong* propertyNameLength);
        /// <summary>
        /// propertyNameSize is the whole buffer size, including the terminating NUL.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetFilePropertyNameFromIndex(int* file, ulong index, sbyte* propertyName, ulong propertyNameSize);
        /// <summary>
        /// GetProperty switches on this type to choose the read call that follows.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetFilePropertyType(int* file, sbyte* property, DDCDataType* dataType);
        /// <summary>
        /// The length leaves out the terminator; GetProperty allocates length + 1 and passes that
        /// as valueSize.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetFileStringPropertyLength(int* file, sbyte* property, uint* length);
        [DllImport(Library)] internal static extern int DDC_GetFilePropertyString(int* file, sbyte* property, sbyte* value, ulong valueSize);
        /// <summary>
        /// valueSizeInBytes is sizeof(T) from GetPropertyValue, e.g. 8 for a double and 2 for a
        /// short. T is chosen from the property's reported type, so the buffer matches it.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetFileProperty(int* file, sbyte* property, void* value, ulong valueSizeInBytes);
        /// <summary>
        /// The count bounds the indices that GetPropertyNames passes to the name calls, 0 through
        /// count - 1; zero gives an empty list.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetNumFileProperties(int* file, uint* numProperties);
        /// <summary>
        /// The set exports come one per value type, since each passes its value in its own native
        /// form; the string form takes a NUL-terminated pointer.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyString(int* file, sbyte* property, sbyte* value);
        /// <summary>
        /// Numbers pass by value, so no buffer needs pinning.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyDouble(int* file, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyFloat(int* file, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyInt16(int* file, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyInt32(int* file, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyUInt8(int* file, sbyte* property, byte value);
        /// <summary>
        /// The timestamp is passed as seven components, with the milliseconds as a double.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetFilePropertyTimestampComponents(int* file, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        /// <summary>
        /// Same typed layout as the set exports above.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyString(int* file, sbyte* property, sbyte* value);
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyDouble(int* file, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyFloat(int* file, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyInt16(int* file, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyInt32(int* file, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyUInt8(int* file, sbyte* property, byte value);
        /// <summary>
        /// Like the set form, the create form takes the timestamp as separate components instead of
        /// one value.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_CreateFilePropertyTimestampComponents(int* file, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        // The library's DDC_CreateFileProperty takes its value as C varargs; these overloads call its typed exports.
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, sbyte* value) { return DDC_CreateFilePropertyString(file, property, value); }
        /// <summary>
        /// Overload resolution picks the export from the value's C# type: a double reaches
        /// DDC_CreateFilePropertyDouble and a byte reaches DDC_CreateFilePropertyUInt8, whichever
        /// dataType is passed.
        /// </summary>
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, double value) { return DDC_CreateFilePropertyDouble(file, property, value); }
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, float value) { return DDC_CreateFilePropertyFloat(file, property, value); }
        /// <summary>
        /// A short literal must be cast, as in (short)5; a bare 5 is an int and picks the Int32
        /// overload.
        /// </summary>
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, short value) { return DDC_CreateFilePropertyInt16(file, property, value); }
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, int value) { return DDC_CreateFilePropertyInt32(file, property, value); }
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, byte value) { return DDC_CreateFilePropertyUInt8(file, property, value); }
        /// <summary>
        /// The caller splits a DateTime into components before calling; this overload passes them
        /// through in the same order.
        /// </summary>
        internal static int DDC_CreateFileProperty(int* file, sbyte* property, DDCDataType dataType, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond) { return DDC_CreateFilePropertyTimestampComponents(file, property, year, month, day, hour, minute, second, milliSecond); }

        // Properties of a channel group.
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupPropertyTimestampComponents(int* channelGroup, sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay);
        /// <summary>
        /// Same two-call name reading as for files, keyed by a group handle.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupPropertyNameLengthFromIndex(int* channelGroup, ulong index, ulong* propertyNameLength);
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupPropertyNameFromIndex(int* channelGroup, ulong index, sbyte* propertyName, ulong propertyNameSize);
        /// <summary>
        /// GetProperty's type dispatch uses this for groups, as it uses DDC_GetFilePropertyType for
        /// files.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupPropertyType(int* channelGroup, sbyte* property, DDCDataType* dataType);
        /// <summary>
        /// The length leaves out the NUL terminator, as for files.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupStringPropertyLength(int* channelGroup, sbyte* property, uint* length);
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupPropertyString(int* channelGroup, sbyte* property, sbyte* value, ulong valueSize);
        /// <summary>
        /// valueSizeInBytes must match the property's type, as for files.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelGroupProperty(int* channelGroup, sbyte* property, void* value, ulong valueSizeInBytes);
        /// <summary>
        /// Bounds the index loop over group property names.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetNumChannelGroupProperties(int* channelGroup, uint* numProperties);
        /// <summary>
        /// One export per value type, as for files.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyString(int* channelGroup, sbyte* property, sbyte* value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyDouble(int* channelGroup, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyFloat(int* channelGroup, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyInt16(int* channelGroup, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyInt32(int* channelGroup, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyUInt8(int* channelGroup, sbyte* property, byte value);
        [DllImport(Library)] internal static extern int DDC_SetChannelGroupPropertyTimestampComponents(int* channelGroup, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        /// <summary>
        /// The create exports for groups take the same arguments as the set ones.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyString(int* channelGroup, sbyte* property, sbyte* value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyDouble(int* channelGroup, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyFloat(int* channelGroup, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyInt16(int* channelGroup, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyInt32(int* channelGroup, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyUInt8(int* channelGroup, sbyte* property, byte value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelGroupPropertyTimestampComponents(int* channelGroup, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        // The library's DDC_CreateChannelGroupProperty takes its value as C varargs; these overloads call its typed exports.
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, sbyte* value) { return DDC_CreateChannelGroupPropertyString(channelGroup, property, value); }
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, double value) { return DDC_CreateChannelGroupPropertyDouble(channelGroup, property, value); }
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, float value) { return DDC_CreateChannelGroupPropertyFloat(channelGroup, property, value); }
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, short value) { return DDC_CreateChannelGroupPropertyInt16(channelGroup, property, value); }
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, int value) { return DDC_CreateChannelGroupPropertyInt32(channelGroup, property, value); }
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, byte value) { return DDC_CreateChannelGroupPropertyUInt8(channelGroup, property, value); }
        /// <summary>
        /// Timestamp components pass through unchanged, in the same order as the import.
        /// </summary>
        internal static int DDC_CreateChannelGroupProperty(int* channelGroup, sbyte* property, DDCDataType dataType, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond) { return DDC_CreateChannelGroupPropertyTimestampComponents(channelGroup, property, year, month, day, hour, minute, second, milliSecond); }

        // Properties of a channel.
        [DllImport(Library)] internal static extern int DDC_GetChannelPropertyTimestampComponents(int* channel, sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay);
        /// <summary>
        /// Same two-call name reading, keyed by a channel handle.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelPropertyNameLengthFromIndex(int* channel, ulong index, ulong* propertyNameLength);
        [DllImport(Library)] internal static extern int DDC_GetChannelPropertyNameFromIndex(int* channel, ulong index, sbyte* propertyName, ulong propertyNameSize);
        /// <summary>
        /// Channel properties have their own type call, separate from DDC_GetDataType, which
        /// reports the type of the channel's values.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelPropertyType(int* channel, sbyte* property, DDCDataType* dataType);
        /// <summary>
        /// The length excludes the NUL terminator, as for files and groups.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelStringPropertyLength(int* channel, sbyte* property, uint* length);
        [DllImport(Library)] internal static extern int DDC_GetChannelPropertyString(int* channel, sbyte* property, sbyte* value, ulong valueSize);
        /// <summary>
        /// valueSizeInBytes must match the property's type, as for files.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetChannelProperty(int* channel, sbyte* property, void* value, ulong valueSizeInBytes);
        /// <summary>
        /// Bounds the index loop over channel property names.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_GetNumChannelProperties(int* channel, uint* numProperties);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyString(int* channel, sbyte* property, sbyte* value);
        /// <summary>
        /// The example's CreateProperty("gain", 2.5) boxes a double, so its create counterpart
        /// below is the double export.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyDouble(int* channel, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyFloat(int* channel, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyInt16(int* channel, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyInt32(int* channel, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyUInt8(int* channel, sbyte* property, byte value);
        [DllImport(Library)] internal static extern int DDC_SetChannelPropertyTimestampComponents(int* channel, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        /// <summary>
        /// Creation counterparts of the set exports above.
        /// </summary>
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyString(int* channel, sbyte* property, sbyte* value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyDouble(int* channel, sbyte* property, double value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyFloat(int* channel, sbyte* property, float value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyInt16(int* channel, sbyte* property, short value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyInt32(int* channel, sbyte* property, int value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyUInt8(int* channel, sbyte* property, byte value);
        [DllImport(Library)] internal static extern int DDC_CreateChannelPropertyTimestampComponents(int* channel, sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        // The library's DDC_CreateChannelProperty takes its value as C varargs; these overloads call its typed exports.
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, sbyte* value) { return DDC_CreateChannelPropertyString(channel, property, value); }
        /// <summary>
        /// dataType is not forwarded; the value's C# type picks the export, as for files and
        /// groups.
        /// </summary>
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, double value) { return DDC_CreateChannelPropertyDouble(channel, property, value); }
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, float value) { return DDC_CreateChannelPropertyFloat(channel, property, value); }
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, short value) { return DDC_CreateChannelPropertyInt16(channel, property, value); }
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, int value) { return DDC_CreateChannelPropertyInt32(channel, property, value); }
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, byte value) { return DDC_CreateChannelPropertyUInt8(channel, property, value); }
        /// <summary>
        /// Timestamp components pass through unchanged.
        /// </summary>
        internal static int DDC_CreateChannelProperty(int* channel, sbyte* property, DDCDataType dataType, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond) { return DDC_CreateChannelPropertyTimestampComponents(channel, property, year, month, day, hour, minute, second, milliSecond); }
    }
}
