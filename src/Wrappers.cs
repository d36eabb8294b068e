using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NI_DDC_NET_DLL
{
    public partial class NI_DDCFile
    {
        /// <summary>
        /// Creates a new file at AIFilePath; the library refuses a path that exists already.
        /// </summary>
        public unsafe NI_DDCFile(string AIFilePath, string AIFileType, string AIName, string AIDescription, string AITitle, string AIAuthor)
        {
            IntPtr[] AIText = Module1.ToAnsi(AIFilePath, AIFileType, AIName, AIDescription, AITitle, AIAuthor);
            try
            {
                int* handle;
                Module1.CheckDDCErrorCode(Module1.DDC_CreateFile((sbyte*)AIText[0], (sbyte*)AIText[1], (sbyte*)AIText[2], (sbyte*)AIText[3], (sbyte*)AIText[4], (sbyte*)AIText[5], &handle));
                this.m_Handle = handle;
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
            this.m_channelGroups = new List<NI_DDCChannelGroup>();
            this.m_bOpen = true;
        }

        /// <summary>
        /// Opens an existing file and wraps each of its channel groups and their channels.
        /// </summary>
        public unsafe NI_DDCFile(string AIFilePath, string AIFileType, bool AIReadOnly)
        {
            IntPtr[] AIText = Module1.ToAnsi(AIFilePath, AIFileType);
            try
            {
                int* handle;
                Module1.CheckDDCErrorCode(Module1.DDC_OpenFileEx((sbyte*)AIText[0], (sbyte*)AIText[1], AIReadOnly ? 1 : 0, &handle));
                this.m_Handle = handle;
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
            this.m_bOpen = true;
            this.m_channelGroups = new List<NI_DDCChannelGroup>();
            uint count;
            Module1.CheckDDCErrorCode(Module1.DDC_GetNumChannelGroups(this.m_Handle, &count));
            int*[] handles = new int*[count];
            fixed (int** buffer = handles)
            {
                Module1.CheckDDCErrorCode(Module1.DDC_GetChannelGroups(this.m_Handle, buffer, count));
            }
            for (int i = 0; i < handles.Length; i++)
            {
                this.m_channelGroups.Add(new NI_DDCChannelGroup(handles[i]));
            }
        }

        /// <summary>
        /// Adds a channel group to the file and to ChannelGroups.
        /// </summary>
        public unsafe NI_DDCChannelGroup AddChannelGroup(string AIName, string AIDescription)
        {
            IntPtr[] AIText = Module1.ToAnsi(AIName, AIDescription);
            try
            {
                int* handle;
                Module1.CheckDDCErrorCode(Module1.DDC_AddChannelGroup(this.m_Handle, (sbyte*)AIText[0], (sbyte*)AIText[1], &handle));
                NI_DDCChannelGroup group = new NI_DDCChannelGroup(handle);
                this.m_channelGroups.Add(group);
                return group;
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
        }

        /// <summary>
        /// Closes the file when it is still open.
        /// </summary>
        private void ReleaseFile()
        {
            if (this.m_bOpen)
            {
                this.Close();
            }
        }
    }

    public partial class NI_DDCChannelGroup
    {
        /// <summary>
        /// Wraps a group handle of the library, with the channels that the group holds.
        /// </summary>
        internal unsafe NI_DDCChannelGroup(int* AIHandle)
        {
            this.m_Handle = AIHandle;
            this.m_Channels = new List<NI_DDCChannel>();
            uint count;
            Module1.CheckDDCErrorCode(Module1.DDC_GetNumChannels(AIHandle, &count));
            int*[] handles = new int*[count];
            fixed (int** buffer = handles)
            {
                Module1.CheckDDCErrorCode(Module1.DDC_GetChannels(AIHandle, buffer, count));
            }
            for (int i = 0; i < handles.Length; i++)
            {
                this.m_Channels.Add(new NI_DDCChannel(handles[i]));
            }
        }

        /// <summary>
        /// Adds a channel of the given data type to the group and to Channels.
        /// </summary>
        public unsafe NI_DDCChannel AddChannel(NI_DDCDatatype AIDataType, string AIName, string AIDescription, string AIUnit)
        {
            IntPtr[] AIText = Module1.ToAnsi(AIName, AIDescription, AIUnit);
            try
            {
                int* handle;
                Module1.CheckDDCErrorCode(Module1.DDC_AddChannel(this.m_Handle, (DDCDataType)AIDataType, (sbyte*)AIText[0], (sbyte*)AIText[1], (sbyte*)AIText[2], &handle));
                NI_DDCChannel channel = new NI_DDCChannel(handle);
                this.m_Channels.Add(channel);
                return channel;
            }
            finally
            {
                Module1.FreeAnsi(AIText);
            }
        }
    }

    public partial class NI_DDCChannel
    {
        /// <summary>
        /// Wraps a channel handle of the library; the data type comes from the library and the value
        /// buffer starts empty.
        /// </summary>
        internal unsafe NI_DDCChannel(int* AIHandle)
        {
            this.m_Handle = AIHandle;
            DDCDataType type;
            Module1.CheckDDCErrorCode(Module1.DDC_GetDataType(AIHandle, &type));
            this.m_MyType = type;
            this.m_lbValueBuffer = new List<Byte>();
        }

        /// <summary>
        /// Fills the typed array in ARValues, from its element AIArrayIndex on, with AICount values
        /// from AIStartIndex; timestamps arrive as DateTime values. The array must have room for them.
        /// </summary>
        public unsafe void GetValues(ref object ARValues, uint AIStartIndex, int AIArrayIndex, uint AICount)
        {
            if (this.m_MyType == DDCDataType.DDC_DataTypeTimestamp)
            {
                uint[] year = new uint[AICount], month = new uint[AICount], day = new uint[AICount], hour = new uint[AICount], minute = new uint[AICount], second = new uint[AICount], weekDay = new uint[AICount];
                double[] milliSecond = new double[AICount];
                fixed (uint* y = year, mo = month, d = day, h = hour, mi = minute, s = second, w = weekDay)
                fixed (double* ms = milliSecond)
                {
                    this.GetTimestamps(y, mo, d, h, mi, s, ms, w, AIStartIndex, AICount);
                }
                DateTime[] timestamps = (DateTime[])ARValues;
                for (int i = 0; i < AICount; i++)
                {
                    timestamps[AIArrayIndex + i] = ToDateTime(year[i], month[i], day[i], hour[i], minute[i], second[i], milliSecond[i]);
                }
                return;
            }
            Array values = (Array)ARValues;
            GCHandle pin = GCHandle.Alloc(values, GCHandleType.Pinned);
            try
            {
                this.GetValues((void*)Marshal.UnsafeAddrOfPinnedArrayElement(values, AIArrayIndex), AIStartIndex, AICount);
            }
            finally
            {
                pin.Free();
            }
        }

        /// <summary>
        /// Puts the one value at AIIndex in ARValue, boxed in the channel's type; null for a type that
        /// GetValues does not read.
        /// </summary>
        public void GetValue(ref object ARValue, uint AIIndex)
        {
            Array values = this.GetValues(AIIndex, 1);
            ARValue = values == null ? null : values.GetValue(0);
        }
    }
}
