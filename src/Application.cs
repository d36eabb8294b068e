/*
 * Wraps a native data-file library behind three object levels (file, channel group and channel)
 * that share one property interface. NI_DDCProperties declares abstract hooks for reading,
 * creating and setting typed properties. Each subclass implements these hooks by passing its own
 * native handle to the matching Module1 call for its level. Channels add data access: appending,
 * setting, replacing and reading values, plus a managed byte buffer; failed native calls there
 * become exceptions whose text comes from NI_DDC.ErrorCodeToString. The two DateTime helpers copy
 * timestamp components into static fields in Module1, which the NI_DDC.GetLast* methods read back,
 * so those values follow whichever object wrote a timestamp most recently.
 */
using System;
using System.Collections.Generic;

namespace NI_DDC_NET_DLL
{
    public abstract partial class NI_DDCProperties
    {
        /// <summary>
        /// Abstract hook for reading a timestamp property as separate components through out
        /// pointers; unlike the set and create hooks it also reports a weekday. Each subclass
        /// routes it to the native call for its own level.
        /// </summary>
        protected abstract unsafe int DDCGetPropertyTimestampComponents(sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay);
        /// <summary>
        /// Sets an existing timestamp property from a DateTime. Milliseconds come only from
        /// DateTime.Millisecond, so sub-millisecond ticks are dropped: 12:00:00.1234567 is passed
        /// as 123 milliseconds.
        /// </summary>
        protected unsafe int DDCSetPropertyTimestamp(sbyte* property, DateTime AITimestamp)
        {
            // Each component is cast from int to uint, and DateTime keeps them in range (month 1
            // to 12, hour 0 to 23 and so on), so no cast wraps. A time of 14:07:09.250 yields hour
            // 14, minute 7, second 9 and milliSecond 250.0.
            uint year = (uint)AITimestamp.Year, month = (uint)AITimestamp.Month, day = (uint)AITimestamp.Day, hour = (uint)AITimestamp.Hour, minute = (uint)AITimestamp.Minute, second = (uint)AITimestamp.Second;
            double milliSecond = AITimestamp.Millisecond;
            // The components go into process-wide static fields before the native call, so they
            // change even if that call then fails. NI_DDC.GetLast* reads these fields, and any
            // later timestamp write on any file, group or channel overwrites them.
            Module1.g_TimestampYear = year;
            Module1.g_TimestampMonth = month;
            Module1.g_TimestampDay = day;
            Module1.g_TimestampHour = hour;
            Module1.g_TimestampMinute = minute;
            Module1.g_TimestampSecond = second;
            Module1.g_TimestampMilliSecond = milliSecond;
            // Returns the native status code unchanged rather than throwing; the create helper
            // below also treats zero as success.
            return this.DDCSetPropertyTimestampComponents(property, year, month, day, hour, minute, second, milliSecond);
        }
        /// <summary>
        /// Creates a timestamp property and then sets it, both with the same components taken from
        /// the DateTime. It truncates milliseconds and updates the shared last-timestamp fields
        /// exactly as DDCSetPropertyTimestamp does.
        /// </summary>
        protected unsafe int DDCCreatePropertyTimestampComponentsFromDatetime(sbyte* property, DateTime AITimestamp)
        {
            uint year = (uint)AITimestamp.Year, month = (uint)AITimestamp.Month, day = (uint)AITimestamp.Day, hour = (uint)AITimestamp.Hour, minute = (uint)AITimestamp.Minute, second = (uint)AITimestamp.Second;
            double milliSecond = AITimestamp.Millisecond;
            Module1.g_TimestampYear = year;
            Module1.g_TimestampMonth = month;
            Module1.g_TimestampDay = day;
            Module1.g_TimestampHour = hour;
            Module1.g_TimestampMinute = minute;
            Module1.g_TimestampSecond = second;
            Module1.g_TimestampMilliSecond = milliSecond;
            // A nonzero status from creation is returned at once and the set step is skipped. Only
            // when creation reports zero does the set call run, and its status becomes the result.
            int AIRet = this.DDCCreatePropertyTimestampComponents(property, year, month, day, hour, minute, second, milliSecond);
            if (AIRet != 0)
            {
                return AIRet;
            }
            return this.DDCSetPropertyTimestampComponents(property, year, month, day, hour, minute, second, milliSecond);
        }
        /// <summary>
        /// Every hook from here on returns a native status code instead of throwing. Names are
        /// looked up by index through a length query and a separate fill call that takes the buffer
        /// size, so a buffer can be sized from the first call before making the second.
        /// </summary>
        protected abstract unsafe int DDCGetPropertyNameLengthFromIndex(ulong index, ulong* propertyNameLength);
        protected abstract unsafe int DDCGetPropertyNameFromIndex(ulong index, sbyte* propertyName, ulong propertyNameSize);
        /// <summary>
        /// String values follow the same two-step shape: the length is reported as a uint, while
        /// the fill call takes the buffer size as a ulong.
        /// </summary>
        protected abstract unsafe int DDCGetStringPropertyLength(sbyte* property, uint* length);
        protected abstract unsafe int DDCGetPropertyType(sbyte* property, DDCDataType* dataType);
        protected abstract unsafe int DDCGetPropertyString(sbyte* property, sbyte* value, ulong valueSize);
        /// <summary>
        /// Generic read into an untyped buffer; the byte size tells the native side how much room
        /// the caller provides.
        /// </summary>
        protected abstract unsafe int DDCGetProperty(sbyte* property, void* value, ulong valueSizeInBytes);
        /// <summary>
        /// The Set hooks change the value of an existing property, and the Create hooks add a new
        /// one. Each type has its own Set hook, but each subclass implements all of its Create
        /// hooks through a single native call per level that takes a data-type tag.
        /// </summary>
        protected abstract unsafe int DDCSetPropertyString(sbyte* property, sbyte* value);
        protected abstract unsafe int DDCSetPropertyDouble(sbyte* property, double AIValue);
        protected abstract unsafe int DDCSetPropertyFloat(sbyte* property, float AIValue);
        protected abstract unsafe int DDCSetPropertyInt16(sbyte* property, short AIValue);
        protected abstract unsafe int DDCSetPropertyInt32(sbyte* property, int AIValue);
        protected abstract unsafe int DDCSetPropertyUInt8(sbyte* property, byte AIValue);
        /// <summary>
        /// Components are passed by value in the order year, month, day, hour, minute, second,
        /// milliseconds; the create hook below uses the same order.
        /// </summary>
        protected abstract unsafe int DDCSetPropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        protected abstract unsafe int DDCCreatePropertyString(sbyte* property, sbyte* value);
        protected abstract unsafe int DDCCreatePropertyDouble(sbyte* property, double AIValue);
        protected abstract unsafe int DDCCreatePropertyFloat(sbyte* property, float AIValue);
        protected abstract unsafe int DDCCreatePropertyInt16(sbyte* property, short AIValue);
        protected abstract unsafe int DDCCreatePropertyInt32(sbyte* property, int AIValue);
        protected abstract unsafe int DDCCreatePropertyUInt8(sbyte* property, byte AIValue);
        protected abstract unsafe int DDCCreatePropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond);
        /// <summary>
        /// Writes the property count through the out pointer; together with the index-based name
        /// hooks, it allows walking every property of the object.
        /// </summary>
        protected abstract unsafe int DDCGetNumProperties(uint* numProperties);
    }

    public partial class NI_DDCChannel : NI_DDCProperties
    {
        /// <summary>
        /// Native channel handle, passed as the first argument of every Module1 call in this class;
        /// the class only reads it.
        /// </summary>
        internal unsafe int* m_Handle;
        /// <summary>
        /// Element type of the channel. GetValues picks its array type from it, and GetDataType
        /// exposes it.
        /// </summary>
        internal DDCDataType m_MyType;
        /// <summary>
        /// Raw bytes appended by the BufferValue overloads in BitConverter's machine byte order,
        /// with values of different widths packed back to back.
        /// </summary>
        internal List<Byte> m_lbValueBuffer;
        /// <summary>
        /// Counts BufferValue calls, one per value whatever its width; GetBufferLevel uses it only
        /// to choose between zero and the byte count.
        /// </summary>
        internal uint m_BufferLevel;
        /// <summary>
        /// Each override here forwards to the channel-level native function with m_Handle and
        /// returns its status untouched. The group and file classes repeat the same mapping with
        /// their own handles.
        /// </summary>
        protected override unsafe int DDCGetPropertyTimestampComponents(sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay)
        {
            return Module1.DDC_GetChannelPropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond, weekDay);
        }
        protected override unsafe int DDCGetPropertyNameLengthFromIndex(ulong index, ulong* propertyNameLength)
        {
            return Module1.DDC_GetChannelPropertyNameLengthFromIndex(this.m_Handle, index, propertyNameLength);
        }
        protected override unsafe int DDCGetPropertyNameFromIndex(ulong index, sbyte* propertyName, ulong propertyNameSize)
        {
            return Module1.DDC_GetChannelPropertyNameFromIndex(this.m_Handle, index, propertyName, propertyNameSize);
        }
        protected override unsafe int DDCGetPropertyType(sbyte* property, DDCDataType* dataType)
        {
            return Module1.DDC_GetChannelPropertyType(this.m_Handle, property, dataType);
        }
        protected override unsafe int DDCSetPropertyString(sbyte* property, sbyte* value)
        {
            return Module1.DDC_SetChannelPropertyString(this.m_Handle, property, value);
        }
        protected override unsafe int DDCSetPropertyDouble(sbyte* property, double AIValue)
        {
            return Module1.DDC_SetChannelPropertyDouble(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_SetChannelPropertyFloat(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_SetChannelPropertyInt16(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_SetChannelPropertyInt32(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_SetChannelPropertyUInt8(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            return Module1.DDC_SetChannelPropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetStringPropertyLength(sbyte* property, uint* length)
        {
            return Module1.DDC_GetChannelStringPropertyLength(this.m_Handle, property, length);
        }
        protected override unsafe int DDCGetPropertyString(sbyte* property, sbyte* value, ulong valueSize)
        {
            return Module1.DDC_GetChannelPropertyString(this.m_Handle, property, value, valueSize);
        }
        protected override unsafe int DDCGetProperty(sbyte* property, void* value, ulong valueSizeInBytes)
        {
            return Module1.DDC_GetChannelProperty(this.m_Handle, property, value, valueSizeInBytes);
        }
        protected override unsafe int DDCCreatePropertyString(sbyte* property, sbyte* value)
        {
            // Creation goes through one native entry point that receives a data-type tag followed
            // by the value. Here the String tag is paired with a string pointer.
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeString, value);
        }
        protected override unsafe int DDCCreatePropertyDouble(sbyte* property, double AIValue)
        {
            // Each tag matches the C# type of the value passed after it: Float64 with double,
            // Float32 with float, Int16 with short, Int32 with int and UInt8 with byte.
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat64, AIValue);
        }
        protected override unsafe int DDCCreatePropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt16, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeUInt8, AIValue);
        }
        protected override unsafe int DDCCreatePropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            // Timestamp creation passes the seven components after the tag, in the same order as
            // the Set hook.
            return Module1.DDC_CreateChannelProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeTimestamp, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetNumProperties(uint* numProperties)
        {
            return Module1.DDC_GetNumChannelProperties(this.m_Handle, numProperties);
        }
        /// <summary>
        /// Appends one value read from the pointer. Only a count of 1 is passed, not a type, so the
        /// pointer has to address one element of the channel's type.
        /// </summary>
        public unsafe void AppendValue(void* AINewValue)
        {
            int AIRet = Module1.DDC_AppendDataValues(this.m_Handle, AINewValue, 1ul);
            if (AIRet != 0)
            {
                // A nonzero status becomes a plain Exception whose message comes from
                // ErrorCodeToString; unlisted codes give "unknown error". Every data method below
                // uses the same check.
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Appends AICount consecutive values starting at the pointer; the uint count widens to
        /// ulong for the native call. With AICount 0, the call is still made.
        /// </summary>
        public unsafe void AppendRange(void* AINewValue, uint AICount)
        {
            int AIRet = Module1.DDC_AppendDataValues(this.m_Handle, AINewValue, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Returns 0 when nothing has been buffered; otherwise it returns the number of bytes in
        /// m_lbValueBuffer, not the number of values. After buffering two ints and one double,
        /// m_BufferLevel is 3 and the result is 4 + 4 + 8 = 16.
        /// </summary>
        public uint GetBufferLevel()
        {
            if (this.m_BufferLevel == 0)
            {
                return 0;
            }
            return (uint)this.m_lbValueBuffer.Count;
        }
        /// <summary>
        /// Appends one timestamp given as seven component pointers, each pointing at a single
        /// element.
        /// </summary>
        public unsafe void AppendTimestamp(uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond)
        {
            int AIRet = Module1.DDC_AppendDataValuesTimestampComponents(this.m_Handle, year, month, day, hour, minute, second, milliSecond, 1ul);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Appends AICount timestamps; each pointer is read as an array of AICount components, so
        /// all seven arrays need at least that many entries.
        /// </summary>
        public unsafe void AppendTimestampRange(uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint AICount)
        {
            int AIRet = Module1.DDC_AppendDataValuesTimestampComponents(this.m_Handle, year, month, day, hour, minute, second, milliSecond, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// This form, without a start index, calls the native set operation. The overload below,
        /// with a start index, calls the replace operation instead.
        /// </summary>
        public unsafe void SetValues(void* AINewValue, uint AICount)
        {
            int AIRet = Module1.DDC_SetDataValues(this.m_Handle, AINewValue, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Replaces AICount values from AIStartIndex onward. The message table lists
        /// DDC_ReplaceNotSupported for data already saved to a streaming file, so this call can
        /// fail in that state.
        /// </summary>
        public unsafe void SetValues(void* AINewValue, uint AIStartIndex, uint AICount)
        {
            int AIRet = Module1.DDC_ReplaceDataValues(this.m_Handle, AIStartIndex, AINewValue, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Timestamp counterpart of the replace form: the start index selects the native replace
        /// call.
        /// </summary>
        public unsafe void SetTimestamps(uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint AIStartIndex, uint AICount)
        {
            int AIRet = Module1.DDC_ReplaceDataValuesTimestampComponents(this.m_Handle, AIStartIndex, year, month, day, hour, minute, second, milliSecond, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Timestamp counterpart of the set form: without a start index, the native set call is
        /// used.
        /// </summary>
        public unsafe void SetTimestamps(uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint AICount)
        {
            int AIRet = Module1.DDC_SetDataValuesTimestampComponents(this.m_Handle, year, month, day, hour, minute, second, milliSecond, AICount);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Allocates a managed array of AICount elements whose type follows m_MyType: Int16 gives
        /// short, Int32 int, UInt8 byte, Float32 float, Float64 double and Timestamp DateTime. Any
        /// other type, such as String, leaves the array null, so nothing is read and null is
        /// returned.
        /// </summary>
        public Array GetValues(uint AIStartIndex, uint AICount)
        {
            Array returnArray = null;
            switch (this.m_MyType)
            {
                case DDCDataType.DDC_DataTypeInt16:
                    returnArray = new short[AICount];
                    break;
                case DDCDataType.DDC_DataTypeInt32:
                    returnArray = new int[AICount];
                    break;
                case DDCDataType.DDC_DataTypeUInt8:
                    returnArray = new byte[AICount];
                    break;
                case DDCDataType.DDC_DataTypeFloat32:
                    returnArray = new float[AICount];
                    break;
                case DDCDataType.DDC_DataTypeFloat64:
                    returnArray = new double[AICount];
                    break;
                case DDCDataType.DDC_DataTypeTimestamp:
                    returnArray = new DateTime[AICount];
                    break;
            }
            // AICount 0 gives an empty array, which still goes through the read call.
            if (returnArray != null)
            {
                // The array is held in an object variable so it can be passed by reference to the
                // four-argument overload, with 0 as its third argument. This method returns
                // returnArray itself, so the result holds data only if that overload fills the
                // passed array in place.
                object values = returnArray;
                this.GetValues(ref values, AIStartIndex, 0, AICount);
            }
            return returnArray;
        }
        /// <summary>
        /// Reads AICount raw values starting at AIStartIndex into caller memory, which needs room
        /// for AICount elements of the channel's type.
        /// </summary>
        public unsafe void GetValues(void* ARValues, uint AIStartIndex, uint AICount)
        {
            int AIRet = Module1.DDC_GetDataValues(this.m_Handle, AIStartIndex, AICount, ARValues);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Reads AICount timestamps as components into eight parallel arrays, including a weekday
        /// array that the setters do not take.
        /// </summary>
        public unsafe void GetTimestamps(uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay, uint AIStartIndex, uint AICount)
        {
            int AIRet = Module1.DDC_GetDataValuesTimestampComponents(this.m_Handle, AIStartIndex, AICount, year, month, day, hour, minute, second, milliSecond, weekDay);
            if (AIRet != 0)
            {
                throw new Exception(NI_DDC.ErrorCodeToString((DDCError)AIRet));
            }
        }
        /// <summary>
        /// Appends the 4 bytes of the int and counts one value; the ref parameter is only read. The
        /// other overloads add 2 bytes for a short, 1 for a byte, 8 for a double and 4 for a float.
        /// </summary>
        public void BufferValue(ref int AINewValue)
        {
            this.m_lbValueBuffer.AddRange(BitConverter.GetBytes(AINewValue));
            this.m_BufferLevel++;
        }
        public void BufferValue(ref short AINewValue)
        {
            this.m_lbValueBuffer.AddRange(BitConverter.GetBytes(AINewValue));
            this.m_BufferLevel++;
        }
        public void BufferValue(ref byte AINewValue)
        {
            this.m_lbValueBuffer.Add(AINewValue);
            this.m_BufferLevel++;
        }
        public void BufferValue(ref double AINewValue)
        {
            this.m_lbValueBuffer.AddRange(BitConverter.GetBytes(AINewValue));
            this.m_BufferLevel++;
        }
        public void BufferValue(ref float AINewValue)
        {
            this.m_lbValueBuffer.AddRange(BitConverter.GetBytes(AINewValue));
            this.m_BufferLevel++;
        }
        /// <summary>
        /// Passes a null object by reference to the two-argument GetValue for AIIndex and returns
        /// whatever that overload stores there, or null if it stores nothing.
        /// </summary>
        public object GetValue(uint AIIndex)
        {
            object target = null;
            this.GetValue(ref target, AIIndex);
            return target;
        }
        /// <summary>
        /// Numeric cast between two enums; it gives the matching public member only where both
        /// enums assign the same values to the same types.
        /// </summary>
        public NI_DDCDatatype GetDataType()
        {
            return (NI_DDCDatatype)this.m_MyType;
        }
    }

    public partial class NI_DDCChannelGroup : NI_DDCProperties
    {
        /// <summary>
        /// Channels of this group. The Channels property hands this list out as-is, so callers
        /// share it and can change it.
        /// </summary>
        internal List<NI_DDCChannel> m_Channels;
        /// <summary>
        /// Native group handle, passed first to every group-level Module1 call in this class.
        /// </summary>
        internal unsafe int* m_Handle;
        /// <summary>
        /// Same forwarding as in the channel class, but to group-level native functions.
        /// </summary>
        protected override unsafe int DDCGetPropertyTimestampComponents(sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay)
        {
            return Module1.DDC_GetChannelGroupPropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond, weekDay);
        }
        protected override unsafe int DDCGetPropertyNameLengthFromIndex(ulong index, ulong* propertyNameLength)
        {
            return Module1.DDC_GetChannelGroupPropertyNameLengthFromIndex(this.m_Handle, index, propertyNameLength);
        }
        protected override unsafe int DDCGetPropertyNameFromIndex(ulong index, sbyte* propertyName, ulong propertyNameSize)
        {
            return Module1.DDC_GetChannelGroupPropertyNameFromIndex(this.m_Handle, index, propertyName, propertyNameSize);
        }
        protected override unsafe int DDCGetPropertyType(sbyte* property, DDCDataType* dataType)
        {
            return Module1.DDC_GetChannelGroupPropertyType(this.m_Handle, property, dataType);
        }
        protected override unsafe int DDCSetPropertyString(sbyte* property, sbyte* value)
        {
            return Module1.DDC_SetChannelGroupPropertyString(this.m_Handle, property, value);
        }
        protected override unsafe int DDCSetPropertyDouble(sbyte* property, double AIValue)
        {
            return Module1.DDC_SetChannelGroupPropertyDouble(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_SetChannelGroupPropertyFloat(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_SetChannelGroupPropertyInt16(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_SetChannelGroupPropertyInt32(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_SetChannelGroupPropertyUInt8(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            return Module1.DDC_SetChannelGroupPropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetStringPropertyLength(sbyte* property, uint* length)
        {
            return Module1.DDC_GetChannelGroupStringPropertyLength(this.m_Handle, property, length);
        }
        protected override unsafe int DDCGetPropertyString(sbyte* property, sbyte* value, ulong valueSize)
        {
            return Module1.DDC_GetChannelGroupPropertyString(this.m_Handle, property, value, valueSize);
        }
        protected override unsafe int DDCGetProperty(sbyte* property, void* value, ulong valueSizeInBytes)
        {
            return Module1.DDC_GetChannelGroupProperty(this.m_Handle, property, value, valueSizeInBytes);
        }
        protected override unsafe int DDCCreatePropertyString(sbyte* property, sbyte* value)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeString, value);
        }
        protected override unsafe int DDCCreatePropertyDouble(sbyte* property, double AIValue)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat64, AIValue);
        }
        protected override unsafe int DDCCreatePropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt16, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeUInt8, AIValue);
        }
        protected override unsafe int DDCCreatePropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            return Module1.DDC_CreateChannelGroupProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeTimestamp, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetNumProperties(uint* numProperties)
        {
            return Module1.DDC_GetNumChannelGroupProperties(this.m_Handle, numProperties);
        }
        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<NI_DDCChannel> Channels
        {
            get
            {
                return this.m_Channels;
            }
        }
    }

    public partial class NI_DDCFile : NI_DDCProperties, IDisposable
    {
        /// <summary>
        /// Native file handle used by every file-level call, including save and close.
        /// </summary>
        internal unsafe int* m_Handle;
        /// <summary>
        /// Groups of this file. Close replaces this field with a new empty list, so references
        /// obtained earlier from ChannelGroups still hold the old groups.
        /// </summary>
        internal List<NI_DDCChannelGroup> m_channelGroups;
        /// <summary>
        /// Cleared by Close before the native close is attempted.
        /// </summary>
        internal bool m_bOpen;
        /// <summary>
        /// File-level forwarding, following the same pattern as channels and groups.
        /// </summary>
        protected override unsafe int DDCGetPropertyTimestampComponents(sbyte* property, uint* year, uint* month, uint* day, uint* hour, uint* minute, uint* second, double* milliSecond, uint* weekDay)
        {
            return Module1.DDC_GetFilePropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond, weekDay);
        }
        protected override unsafe int DDCGetPropertyNameLengthFromIndex(ulong index, ulong* propertyNameLength)
        {
            return Module1.DDC_GetFilePropertyNameLengthFromIndex(this.m_Handle, index, propertyNameLength);
        }
        protected override unsafe int DDCGetPropertyNameFromIndex(ulong index, sbyte* propertyName, ulong propertyNameSize)
        {
            return Module1.DDC_GetFilePropertyNameFromIndex(this.m_Handle, index, propertyName, propertyNameSize);
        }
        protected override unsafe int DDCGetPropertyType(sbyte* property, DDCDataType* dataType)
        {
            return Module1.DDC_GetFilePropertyType(this.m_Handle, property, dataType);
        }
        protected override unsafe int DDCSetPropertyString(sbyte* property, sbyte* value)
        {
            return Module1.DDC_SetFilePropertyString(this.m_Handle, property, value);
        }
        protected override unsafe int DDCSetPropertyDouble(sbyte* property, double AIValue)
        {
            return Module1.DDC_SetFilePropertyDouble(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_SetFilePropertyFloat(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_SetFilePropertyInt16(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_SetFilePropertyInt32(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_SetFilePropertyUInt8(this.m_Handle, property, AIValue);
        }
        protected override unsafe int DDCSetPropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            return Module1.DDC_SetFilePropertyTimestampComponents(this.m_Handle, property, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetStringPropertyLength(sbyte* property, uint* length)
        {
            return Module1.DDC_GetFileStringPropertyLength(this.m_Handle, property, length);
        }
        protected override unsafe int DDCGetPropertyString(sbyte* property, sbyte* value, ulong valueSize)
        {
            return Module1.DDC_GetFilePropertyString(this.m_Handle, property, value, valueSize);
        }
        protected override unsafe int DDCGetProperty(sbyte* property, void* value, ulong valueSizeInBytes)
        {
            return Module1.DDC_GetFileProperty(this.m_Handle, property, value, valueSizeInBytes);
        }
        protected override unsafe int DDCCreatePropertyString(sbyte* property, sbyte* value)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeString, value);
        }
        protected override unsafe int DDCCreatePropertyDouble(sbyte* property, double AIValue)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat64, AIValue);
        }
        protected override unsafe int DDCCreatePropertyFloat(sbyte* property, float AIValue)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeFloat32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt16(sbyte* property, short AIValue)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt16, AIValue);
        }
        protected override unsafe int DDCCreatePropertyInt32(sbyte* property, int AIValue)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeInt32, AIValue);
        }
        protected override unsafe int DDCCreatePropertyUInt8(sbyte* property, byte AIValue)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeUInt8, AIValue);
        }
        protected override unsafe int DDCCreatePropertyTimestampComponents(sbyte* property, uint year, uint month, uint day, uint hour, uint minute, uint second, double milliSecond)
        {
            return Module1.DDC_CreateFileProperty(this.m_Handle, property, DDCDataType.DDC_DataTypeTimestamp, year, month, day, hour, minute, second, milliSecond);
        }
        protected override unsafe int DDCGetNumProperties(uint* numProperties)
        {
            return Module1.DDC_GetNumFileProperties(this.m_Handle, numProperties);
        }
        /// <summary>
        /// Resets the open flag and the group list first, then closes the native file and hands the
        /// status to CheckDDCErrorCode. The managed state is therefore reset whatever the close
        /// returns, while the handle field is left as it was.
        /// </summary>
        public unsafe void Close()
        {
            this.m_bOpen = false;
            this.m_channelGroups = new List<NI_DDCChannelGroup>();
            Module1.CheckDDCErrorCode(Module1.DDC_CloseFile(this.m_Handle));
        }

        /// <summary>
        /// Saves through the native save call on the same handle and hands the status to
        /// CheckDDCErrorCode, unlike the channel methods, which build their exception inline.
        /// </summary>
        public unsafe void Write()
        {
            Module1.CheckDDCErrorCode(Module1.DDC_SaveFile(this.m_Handle));
        }
        /// <summary>
        /// Returns whichever list is current; after Close this is the new empty list.
        /// </summary>
        public List<NI_DDCChannelGroup> ChannelGroups
        {
            get
            {
                return this.m_channelGroups;
            }
        }
        /// <summary>
        /// ReleaseFile runs only when disposing is true, which is the Dispose() path; with false,
        /// nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseFile();
            }
        }

        /// <summary>
        /// Runs the disposing path and then tells the garbage collector not to run a finalizer for
        /// this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Static helpers that turn native error codes into text and report the timestamp components
    /// last written by the property helpers.
    /// </summary>
    public class NI_DDC
    {
        /// <summary>
        /// Maps an error code to a fixed English message. Zero maps to "No error", and any unlisted
        /// value falls through to "unknown error". Several messages start with a space, and every
        /// message is returned exactly as written.
        /// </summary>
        internal static string ErrorCodeToString(DDCError AICode)
        {
            switch (AICode)
            {
                case 0:
                    return "No error";
                case DDCError.DDC_BufferSizeTooSmall:
                    return "The data type of the channel does not match the expected data type.";
                case DDCError.DDC_PropertyTypeMismatch:
                    return " The data type of the property does not match the expected data type.";
                case DDCError.DDC_ReplaceNotSupported:
                    return " The replace operation is not supported on data that has already been saved to a TDM Streaming file.";
                case DDCError.DDC_InvalidTime:
                    return " The specified time value is invalid.";
                case DDCError.DDC_FileAccessDenied:
                    return "File access denied.";
                case DDCError.DDC_FileAlreadyOpen:
                    return "The file passed to the library is already open.";
                case DDCError.DDC_InvalidDataType:
                    return " The current implementation does not support this data type.";
                case DDCError.DDC_DuplicateChannel:
                    return " The channel group already contains a channel with this name.";
                case DDCError.DDC_InvalidChannelName:
                    return " An invalid channel name was passed to the library.";
                case DDCError.DDC_MaxSampleLimitReached:
                    return " The request would exceed the maximum number of data values for a channel.";
                case DDCError.DDC_FileSaveError:
                    return " The file could not be saved.";
                case DDCError.DDC_NotImplemented:
                    return " The current implementation does not support this operation.";
                case DDCError.DDC_ObjectNotFound:
                    return " The object type passed to the library does not exist.";
                case DDCError.DDC_PropertyIsArray:
                    return " The value of the property passed to the library is an array and not a scalar.";
                case DDCError.DDC_PropertyHasNoValue:
                    return "The property passed to the library does not have a value.";
                case DDCError.DDC_PropertyNotFound:
                    return " The property passed to the library does not exist.";
                case DDCError.DDC_FileAlreadyExists:
                    return " The file passed to the library already exists and cannot be created.";
                case DDCError.DDC_CouldNotOpenStorage:
                    return " The storage could not be opened.";
                case DDCError.DDC_FileIsReadOnly:
                    return " The file passed to the library is read only and cannot be modified.";
                case DDCError.DDC_FileNotFound:
                    return "The file passed to the library does not exist.";
                case DDCError.DDC_InvalidChannelHandle:
                    return "An invalid channel handle was passed to the library.";
                case DDCError.DDC_InvalidChannelGroupHandle:
                    return "An invalid channel group handle was passed to the library.";
                case DDCError.DDC_InvalidFileHandle:
                    return " An invalid file handle was passed to the library.";
                case DDCError.DDC_CouldNotLoadUSI:
                    return "The USI engine could not be loaded.";
                case DDCError.DDC_ErrorOccurred:
                    return "An unexpected error occurred in the library.";
                case DDCError.DDC_InvalidDataTypePassed:
                    return "An invalid data type was passed to the library.";
                case DDCError.DDC_ArgumentInvalid:
                    return "An invalid argument was passed to the library.";
                case DDCError.DDC_OutOfMemory:
                    return "The library could not allocate memory.";
                default:
                    break;
            }
            return "unknown error";
        }
        /// <summary>
        /// Each GetLast* method returns the matching shared component last stored by
        /// DDCSetPropertyTimestamp or DDCCreatePropertyTimestampComponentsFromDatetime. That
        /// component may have come from any file, group or channel, not from a particular object.
        /// </summary>
        public static uint GetLastYear()
        {
            return Module1.g_TimestampYear;
        }
        public static uint GetLastMonth()
        {
            return Module1.g_TimestampMonth;
        }
        public static uint GetLastDay()
        {
            return Module1.g_TimestampDay;
        }
        public static uint GetLastHour()
        {
            return Module1.g_TimestampHour;
        }
        public static uint GetLastMinute()
        {
            return Module1.g_TimestampMinute;
        }
        public static uint GetLastSecond()
        {
            return Module1.g_TimestampSecond;
        }
        /// <summary>
        /// Milliseconds come back as a double; when last set by those helpers, the value is a whole
        /// number from 0 to 999, taken from DateTime.Millisecond.
        /// </summary>
        public static double GetLastMilliSecond()
        {
            return Module1.g_TimestampMilliSecond;
        }
    }
}
namespace ModuleSupport
{
    /// <summary>
    /// Serializable exception with three constructors, including the protected one used during
    /// deserialization.
    /// </summary>
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        /// <summary>
        /// Public constant message text. Because it is const, its value is compiled into any code
        /// that reads it.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        /// <summary>
        /// Deserialization constructor that passes the serialized state straight to Exception.
        /// </summary>
        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
        /// <summary>
        /// Keeps the triggering exception as InnerException alongside the message.
        /// </summary>
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public ModuleLoadException(string message)
            : base(message)
        {
        }

    }
}
