/*
 * Gives files, groups and channels one way to create, set, read and list named properties, on top
 * of per-object calls such as DDCGetPropertyType. PutProperty copies the name, and a string value,
 * to native ANSI memory, picks the typed call from the value's runtime type, and frees the memory
 * in a finally whatever happens. GetProperty asks for the property's type first, then reads it
 * with the matching call. Strings are read as a length and then the text, timestamps as components
 * made into a DateTime, and numbers into a value the size of the C# type. GetPropertyNames asks
 * for the count, then each name's length and text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NI_DDC_NET_DLL
{
    public abstract partial class NI_DDCProperties
    {
        /// <summary>
        /// Creates a property of the value's type: a string, double, float, short, int, byte or
        /// DateTime. The library refuses a name that the object holds already.
        /// </summary>
        public void CreateProperty(string AIName, object AIValue)
        {
            this.PutProperty(AIName, AIValue, true);
        }

        /// <summary>
        /// Sets an existing property to a value of its own type, as CreateProperty takes them.
        /// </summary>
        public void SetProperty(string AIName, object AIValue)
        {
            this.PutProperty(AIName, AIValue, false);
        }

        private unsafe void PutProperty(string AIName, object AIValue, bool AICreate)
        {
            // A non-string value makes AIValue as string null, so AIText[1] is IntPtr.Zero and
            // only the string case reads it.
            IntPtr[] AIText = Module1.ToAnsi(AIName, AIValue as string);
            try
            {
                sbyte* property = (sbyte*)AIText[0];
                int AIRet;
                // Patterns match the boxed type exactly. 2.5 is a double and goes to the Float64
                // call, a bare 2 is an int, and a long or uint matches no case and reaches
                // default.
                switch (AIValue)
                {
                    case string _:
                        AIRet = AICreate ? this.DDCCreatePropertyString(property, (sbyte*)AIText[1]) : this.DDCSetPropertyString(property, (sbyte*)AIText[1]);
                        break;
                    case double value:
                        AIRet = AICreate ? this.DDCCreatePropertyDouble(property, value) : this.DDCSetPropertyDouble(property, value);
                        break;
                    case float value:
                        AIRet = AICreate ? this.DDCCreatePropertyFloat(property, value) : this.DDCSetPropertyFloat(property, value);
                        break;
                    case short value:
                        AIRet = AICreate ? this.DDCCreatePropertyInt16(property, value) : this.DDCSetPropertyInt16(property, value);
                        break;
                    case int value:
                        AIRet = AICreate ? this.DDCCreatePropertyInt32(property, value) : this.DDCSetPropertyInt32(property, value);
                        break;
                    case byte value:
                        AIRet = AICreate ? this.DDCCreatePropertyUInt8(property, value) : this.DDCSetPropertyUInt8(property, value);
                        break;
                    case DateTime value:
                        AIRet = AICreate ? this.DDCCreatePropertyTimestampComponentsFromDatetime(property, value) : this.DDCSetPropertyTimestamp(property, value);
                        break;
                    default:
                        // Null also lands here, so it throws through the same check as a library
                        // failure.
                        AIRet = (int)DDCError.DDC_InvalidDataTypePassed;
                        break;
                }
                // The check sits inside try, so the native strings are freed even when it throws.
                Module1.CheckDDCErrorCode(AIRet);
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
        }

        /// <summary>
        /// Reads a property in its own type: string, DateTime, double, float, short, int or byte.
        /// </summary>
        public unsafe object GetProperty(string AIName)
        {
            IntPtr[] AIText = Module1.ToAnsi(AIName);
            try
            {
                sbyte* property = (sbyte*)AIText[0];
                DDCDataType type;
                Module1.CheckDDCErrorCode(this.DDCGetPropertyType(property, &type));
                switch (type)
                {
                    case DDCDataType.DDC_DataTypeString:
                        uint length;
                        Module1.CheckDDCErrorCode(this.DDCGetStringPropertyLength(property, &length));
                        // The length excludes the NUL, hence the + 1: "example" has length 7 and
                        // needs 8 bytes.
                        sbyte[] value = new sbyte[length + 1];
                        fixed (sbyte* buffer = value)
                        {
                            Module1.CheckDDCErrorCode(this.DDCGetPropertyString(property, buffer, length + 1));
                            // This runs inside fixed, so the buffer is still pinned, and
                            // PtrToStringAnsi stops at the first NUL.
                            return Marshal.PtrToStringAnsi((IntPtr)buffer);
                        }
                    case DDCDataType.DDC_DataTypeTimestamp:
                        uint year, month, day, hour, minute, second, weekDay;
                        double milliSecond;
                        Module1.CheckDDCErrorCode(this.DDCGetPropertyTimestampComponents(property, &year, &month, &day, &hour, &minute, &second, &milliSecond, &weekDay));
                        // ToDateTime throws for components that form no valid date, such as month
                        // 0.
                        return ToDateTime(year, month, day, hour, minute, second, milliSecond);
                    case DDCDataType.DDC_DataTypeFloat64:
                        return this.GetPropertyValue<double>(property);
                    case DDCDataType.DDC_DataTypeFloat32:
                        return this.GetPropertyValue<float>(property);
                    case DDCDataType.DDC_DataTypeInt16:
                        return this.GetPropertyValue<short>(property);
                    case DDCDataType.DDC_DataTypeInt32:
                        return this.GetPropertyValue<int>(property);
                    case DDCDataType.DDC_DataTypeUInt8:
                        return this.GetPropertyValue<byte>(property);
                }
                // A type outside the seven handled ones gives null, which Print shows as nothing
                // after "=".
                return null;
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
        }

        /// <summary>
        /// The DateTime of a timestamp's components, with its milliseconds.
        /// </summary>
        internal static DateTime ToDateTime(uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            // The whole seconds build the date, and the milliseconds are added last: second 1 with
            // 500 ms gives 12:00:01.500.
            return new DateTime((int)year, (int)month, (int)day, (int)hour, (int)minute, (int)second).AddMilliseconds(milliSecond);
        }

        private unsafe T GetPropertyValue<T>(sbyte* property) where T : unmanaged
        {
            T value;
            // sizeof(T) tells the library the room in value, e.g. 8 for a double and 1 for a byte.
            Module1.CheckDDCErrorCode(this.DDCGetProperty(property, &value, (ulong)sizeof(T)));
            return value;
        }

        /// <summary>
        /// The names of the object's properties, in the order the library holds them.
        /// </summary>
        public unsafe List<string> GetPropertyNames()
        {
            uint count;
            Module1.CheckDDCErrorCode(this.DDCGetNumProperties(&count));
            List<string> names = new List<string>();
            // With count 0 the loop never runs and the list comes back empty.
            for (ulong index = 0; index < count; index++)
            {
                ulong length;
                Module1.CheckDDCErrorCode(this.DDCGetPropertyNameLengthFromIndex(index, &length));
                // One more byte than the reported length leaves room for the NUL terminator.
                sbyte[] name = new sbyte[length + 1];
                fixed (sbyte* buffer = name)
                {
                    Module1.CheckDDCErrorCode(this.DDCGetPropertyNameFromIndex(index, buffer, length + 1));
                    names.Add(Marshal.PtrToStringAnsi((IntPtr)buffer));
                }
            }
            return names;
        }
    }
}
