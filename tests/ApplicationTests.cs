/*
 * Exercises the NI_DDC wrapper classes end to end: files, channel groups, channels, numeric and
 * timestamp values, buffering and properties. Each test builds its own file at a fresh temporary
 * path through NewPath, NewFile or NewChannel. After each test, xUnit calls Dispose, which deletes
 * each recorded path. Error cases go through ThrowsText, which expects an exception of type
 * Exception whose message equals the library's text for a DDCError code. Reopening depends on call
 * order: the file is written and closed first, and only then opened again read-only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace NI_DDC_NET_DLL.Tests
{
    /// <summary>
    /// The jobs of the library through its own classes, on the nilibddc stand-in. One class, so the
    /// tests run one at a time: the stand-in and the timestamp fields are shared state.
    /// </summary>
    public class ApplicationTests : IDisposable
    {
        /// <summary>
        /// Collects each temporary path handed out, including ones never created, so Dispose can
        /// remove them all when the test ends.
        /// </summary>
        private readonly List<string> m_Paths = new List<string>();

        private string NewPath()
        {
            // A new Guid per call keeps paths distinct, so creating a file never trips over
            // DDC_FileAlreadyExists from an earlier test.
            string path = Path.Combine(Path.GetTempPath(), "ddc-test-" + Guid.NewGuid() + ".tdms");
            this.m_Paths.Add(path);
            return path;
        }

        private static NI_DDCFile NewFile(string AIPath)
        {
            // The six-argument constructor creates a new file; calling it on an existing path
            // throws, as the error test shows.
            return new NI_DDCFile(AIPath, "TDMS", "run", "a test run", "title", "author");
        }

        private NI_DDCChannel NewChannel(NI_DDCDatatype AIType)
        {
            // Each channel gets its own new file and a single group, and the channel is named
            // after its data type.
            return NewFile(this.NewPath()).AddChannelGroup("group", "").AddChannel(AIType, AIType.ToString(), "", "");
        }

        private static void ThrowsText(DDCError AICode, Action AIAction)
        {
            // Assert.Throws<Exception> matches only the exact Exception type, not a subclass, and
            // the message must equal the library's text for the code.
            Assert.Equal(NI_DDC.ErrorCodeToString(AICode), Assert.Throws<Exception>(AIAction).Message);
        }

        public void Dispose()
        {
            // File.Delete does not throw for a path that was never created, such as the one used
            // for the file-not-found case.
            this.m_Paths.ForEach(File.Delete);
        }

        [Fact]
        public unsafe void SavedFileReopensWithAllItHolds()
        {
            string path = this.NewPath();
            NI_DDCFile file = NewFile(path);
            NI_DDCChannelGroup first = file.AddChannelGroup("first", "group one");
            double[] volts = { 1.5, -2.25 };
            // The array is pinned so its address can be passed as a pointer, and AppendRange
            // copies the two values from it.
            fixed (double* p = volts)
            {
                first.AddChannel(NI_DDCDatatype.DDC_DataTypeFloat64, "voltage", "volts", "V").AppendRange(p, 2);
            }
            first.AddChannel(NI_DDCDatatype.DDC_DataTypeInt16, "count", "counts", "");
            file.CreateProperty("gain", (short)3);
            first.Channels[0].CreateProperty("taken", new DateTime(2026, 5, 4, 3, 2, 1));
            NI_DDCChannelGroup second = file.AddChannelGroup("second", "group two");
            second.AddChannel(NI_DDCDatatype.DDC_DataTypeTimestamp, "time", "times", "");
            // ChannelGroups lists groups in the order they were added.
            Assert.Equal(new[] { first, second }, file.ChannelGroups);
            file.Write();
            file.Close();
            // Closing the file clears its in-memory group list.
            Assert.Empty(file.ChannelGroups);

            // Passing true opens an existing file read-only, which is why Write on such a file
            // throws DDC_FileIsReadOnly below.
            NI_DDCFile reopened = new NI_DDCFile(path, "TDMS", true);
            // The first group reopens with two channels and the second with one, which matches
            // what was added before writing.
            Assert.Equal(new[] { 2, 1 }, reopened.ChannelGroups.Select(g => g.Channels.Count));
            Assert.Equal(new[] { NI_DDCDatatype.DDC_DataTypeFloat64, NI_DDCDatatype.DDC_DataTypeInt16, NI_DDCDatatype.DDC_DataTypeTimestamp },
                reopened.ChannelGroups.SelectMany(g => g.Channels).Select(c => c.GetDataType()));
            Assert.Equal(volts, reopened.ChannelGroups[0].Channels[0].GetValues(0, 2));
            Assert.Equal((short)3, reopened.GetProperty("gain"));
            // The description passed to AddChannelGroup comes back as the group's "description"
            // property.
            Assert.Equal("group one", reopened.ChannelGroups[0].GetProperty("description"));
            Assert.Equal(new DateTime(2026, 5, 4, 3, 2, 1), reopened.ChannelGroups[0].Channels[0].GetProperty("taken"));
            reopened.Close();
        }

        [Fact]
        public void FileErrorsThrowTheLibraryText()
        {
            string path = this.NewPath();
            NI_DDCFile file = NewFile(path);
            NI_DDCChannelGroup group = file.AddChannelGroup("group", "");
            group.AddChannel(NI_DDCDatatype.DDC_DataTypeInt32, "same", "", "");
            // A second channel with the same name is rejected, and the group's channel list is
            // left with only the first one.
            ThrowsText(DDCError.DDC_DuplicateChannel, () => group.AddChannel(NI_DDCDatatype.DDC_DataTypeInt32, "same", "", ""));
            Assert.Single(group.Channels);
            file.Write();
            file.Close();
            // Closing a handle that is already closed throws, unlike Dispose in the next test.
            ThrowsText(DDCError.DDC_InvalidFileHandle, file.Close);

            ThrowsText(DDCError.DDC_FileAlreadyExists, () => NewFile(path));
            // Passing false with a path that does not exist gives DDC_FileNotFound.
            ThrowsText(DDCError.DDC_FileNotFound, () => new NI_DDCFile(this.NewPath(), "TDMS", false));
            NI_DDCFile readOnly = new NI_DDCFile(path, "TDMS", true);
            ThrowsText(DDCError.DDC_FileIsReadOnly, readOnly.Write);
            readOnly.Close();
        }

        [Fact]
        public void DisposeClosesAFileStillOpenAndNotOneClosed()
        {
            NI_DDCFile file = NewFile(this.NewPath());
            file.Dispose();
            ThrowsText(DDCError.DDC_InvalidFileHandle, file.Write);
            // A second Dispose on a closed file returns without throwing.
            file.Dispose();
        }
    
        /// <summary>
        /// Covers both append paths: the first value goes in by address through AppendValue, and
        /// the rest go in through AppendRange starting one element in. With three values, that is
        /// one single append and a range of two. At least two values are needed, because the check
        /// reads index 1.
        /// </summary>
        private static unsafe void AppendAndRead<T>(NI_DDCChannel AIChannel, params T[] AIValues) where T : unmanaged
        {
            T first = AIValues[0];
            AIChannel.AppendValue(&first);
            fixed (T* rest = AIValues)
            {
                AIChannel.AppendRange(rest + 1, (uint)AIValues.Length - 1);
            }
            // The cast shows that GetValues returns an array typed to the channel's data type, not
            // a general object array.
            Assert.Equal(AIValues, (T[])AIChannel.GetValues(0, (uint)AIValues.Length));
            // GetValue returns a boxed value, so the expected value is boxed too for an equal
            // comparison.
            Assert.Equal((object)AIValues[1], AIChannel.GetValue(1));
        }

        [Fact]
        public unsafe void ValuesAppendAndReadBackInTheChannelsType()
        {
            AppendAndRead(this.NewChannel(NI_DDCDatatype.DDC_DataTypeInt16), (short)-3, (short)7, (short)300);
            AppendAndRead(this.NewChannel(NI_DDCDatatype.DDC_DataTypeInt32), -70000, 5, 1 << 30);
            AppendAndRead(this.NewChannel(NI_DDCDatatype.DDC_DataTypeUInt8), (byte)255, (byte)0, (byte)9);
            AppendAndRead(this.NewChannel(NI_DDCDatatype.DDC_DataTypeFloat32), 1.5f, -0.25f, 3e9f);
            NI_DDCChannel channel = this.NewChannel(NI_DDCDatatype.DDC_DataTypeFloat64);
            AppendAndRead(channel, 0.1, -2.5, 1e300);
            // This GetValues overload fills a caller buffer: starting at index 1 it copies two
            // values, giving the second and third appended.
            double* buffer = stackalloc double[2];
            channel.GetValues(buffer, 1, 2);
            Assert.Equal(new[] { -2.5, 1e300 }, new[] { buffer[0], buffer[1] });
        }

        [Fact]
        public unsafe void SetValuesReplacesAllOrOverwritesFromStart()
        {
            NI_DDCChannel channel = this.NewChannel(NI_DDCDatatype.DDC_DataTypeInt32);
            int[] values = { 1, 2, 3 };
            fixed (int* p = values)
            {
                channel.AppendRange(p, 3);
                // The overload without an index replaces the whole channel content. The three
                // stored values become the two values {2, 3}.
                channel.SetValues(p + 1, 2);
                Assert.Equal(new[] { 2, 3 }, channel.GetValues(0, 2));
                // The overload with an index overwrites in place: one value, p[0] = 1, goes to
                // index 1, which turns {2, 3} into {2, 1}.
                channel.SetValues(p, 1, 1);
            }
            Assert.Equal(new[] { 2, 1 }, channel.GetValues(0, 2));
        }

        [Fact]
        public unsafe void TimestampsAppendSetAndReadBack()
        {
            NI_DDCChannel channel = this.NewChannel(NI_DDCDatatype.DDC_DataTypeTimestamp);
            // Parallel arrays: index 0 holds the components of one timestamp and index 1 those of
            // the other, and weekDay only receives output.
            uint[] year = { 2024, 2025 }, month = { 2, 12 }, day = { 29, 31 }, hour = { 1, 23 }, minute = { 2, 59 }, second = { 3, 58 }, weekDay = new uint[2];
            double[] milliSecond = { 4, 999.5 };
            // AddTicks(5000) adds half a millisecond, which matches the 999.5 ms component.
            DateTime leapDay = new DateTime(2024, 2, 29, 1, 2, 3, 4), newYearsEve = new DateTime(2025, 12, 31, 23, 59, 58, 999).AddTicks(5000);
            fixed (uint* y = year, mo = month, d = day, h = hour, mi = minute, s = second, w = weekDay)
            fixed (double* ms = milliSecond)
            {
                channel.AppendTimestamp(y, mo, d, h, mi, s, ms);
                channel.AppendTimestampRange(y + 1, mo + 1, d + 1, h + 1, mi + 1, s + 1, ms + 1, 1);
                Assert.Equal(new[] { leapDay, newYearsEve }, channel.GetValues(0, 2));
                // Writes the second timestamp's components over index 0, so both stored values
                // become equal.
                channel.SetTimestamps(y + 1, mo + 1, d + 1, h + 1, mi + 1, s + 1, ms + 1, 0, 1);
                Assert.Equal(new[] { newYearsEve, newYearsEve }, channel.GetValues(0, 2));
                // With no index given, the channel is replaced by a single value, so it now holds
                // one timestamp.
                channel.SetTimestamps(y, mo, d, h, mi, s, ms, 1);
                Assert.Equal(leapDay, channel.GetValue(0));
                // Reads index 0 into the second slot of each component array. The week day lands
                // in weekDay[0], because w is not offset.
                channel.GetTimestamps(y + 1, mo + 1, d + 1, h + 1, mi + 1, s + 1, ms + 1, w, 0, 1);
            }
            // year[1] now holds the year read back from index 0, which is the same year as the
            // timestamp at index 0.
            Assert.Equal(new uint[] { 2024, 2024 }, year);
            Assert.Equal(4u, weekDay[0]);
            // The channel holds only one value after the replace, so asking for two fails.
            ThrowsText(DDCError.DDC_ArgumentInvalid, () => channel.GetValues(0, 2));
        }

        [Fact]
        public void BufferLevelCountsTheBytesOfBufferedValues()
        {
            NI_DDCChannel channel = this.NewChannel(NI_DDCDatatype.DDC_DataTypeFloat64);
            int i = 1;
            short s = 2;
            byte b = 3;
            double d = 4;
            float f = 5;
            Assert.Equal(0u, channel.GetBufferLevel());
            // The buffer level counts the bytes of each buffered value's own type, not the
            // channel's type: 4 for an int plus 2 for a short gives 6.
            channel.BufferValue(ref i);
            channel.BufferValue(ref s);
            Assert.Equal(6u, channel.GetBufferLevel());
            channel.BufferValue(ref b);
            channel.BufferValue(ref d);
            channel.BufferValue(ref f);
            // Adding 1 for a byte, 8 for a double and 4 for a float to 6 gives 19.
            Assert.Equal(19u, channel.GetBufferLevel());
            // Asking for zero values returns an empty array.
            Assert.Empty(channel.GetValues(0, 0));
        }

        [Fact]
        public unsafe void ValueErrorsThrowTheLibraryText()
        {
            NI_DDCChannel numbers = this.NewChannel(NI_DDCDatatype.DDC_DataTypeInt16);
            short* value = stackalloc short[] { 1 };
            numbers.AppendValue(value);
            ThrowsText(DDCError.DDC_ArgumentInvalid, () => numbers.GetValue(1));
            ThrowsText(DDCError.DDC_ArgumentInvalid, () => numbers.SetValues(value, 1, 1));
            uint* c = stackalloc uint[] { 1 };
            double* milliSecond = stackalloc double[1];
            // Appending a timestamp to an Int16 channel fails with DDC_BufferSizeTooSmall.
            ThrowsText(DDCError.DDC_BufferSizeTooSmall, () => numbers.AppendTimestamp(c, c, c, c, c, c, milliSecond));
            NI_DDCChannel text = this.NewChannel(NI_DDCDatatype.DDC_DataTypeString);
            // A string channel gives null instead of an array or a value.
            Assert.Null(text.GetValues(0, 1));
            Assert.Null(text.GetValue(0));
            ThrowsText(DDCError.DDC_InvalidDataType, () => text.AppendValue(value));
        }
    
        [Fact]
        public void PropertiesOfEveryTypeOnEachLevel()
        {
            NI_DDCFile file = NewFile(this.NewPath());
            NI_DDCChannelGroup group = file.AddChannelGroup("group", "its group");
            NI_DDCChannel channel = group.AddChannel(NI_DDCDatatype.DDC_DataTypeFloat64, "channel", "its channel", "V");
            object[] values = { "text", 1.25, 2.5f, (short)-3, 70000, (byte)200, new DateTime(2026, 1, 2, 3, 4, 5, 6) };
            object[] changed = { "other", -1.0, 0.5f, (short)4, -5, (byte)6, new DateTime(2027, 6, 7, 8, 9, 10, 11) };
            // File, group and channel all share NI_DDCProperties, so one loop creates, reads,
            // changes and rereads all seven property types on each level.
            foreach (NI_DDCProperties level in new NI_DDCProperties[] { file, group, channel })
            {
                for (int i = 0; i < values.Length; i++)
                {
                    level.CreateProperty("p" + i, values[i]);
                    Assert.Equal(values[i], level.GetProperty("p" + i));
                    level.SetProperty("p" + i, changed[i]);
                    Assert.Equal(changed[i], level.GetProperty("p" + i));
                }
            }
            string[] created = Enumerable.Range(0, values.Length).Select(i => "p" + i).ToArray();
            // Names come back with the built-in ones first and then the created ones in creation
            // order. The file's built-in names come from its constructor arguments.
            Assert.Equal(new[] { "name", "description", "title", "author" }.Concat(created), file.GetPropertyNames());
            Assert.Equal(new[] { "name", "description" }.Concat(created), group.GetPropertyNames());
            // The channel's fourth AddChannel argument is stored as "unit_string".
            Assert.Equal(new[] { "name", "description", "unit_string" }.Concat(created), channel.GetPropertyNames());
            Assert.Equal("V", channel.GetProperty("unit_string"));
        }

        [Fact]
        public void TimestampPropertiesKeepWholeMillisecondsAndTheLastComponents()
        {
            NI_DDCFile file = NewFile(this.NewPath());
            file.CreateProperty("when", new DateTime(2020, 1, 1));
            Assert.Equal(2020u, NI_DDC.GetLastYear());
            // The extra 1234 ticks are a fraction of a millisecond. The value read back keeps only
            // the whole 789 ms.
            file.SetProperty("when", new DateTime(2026, 12, 13, 14, 15, 16, 789).AddTicks(1234));
            Assert.Equal(new DateTime(2026, 12, 13, 14, 15, 16, 789), file.GetProperty("when"));
            // The GetLast accessors report the components of the most recent timestamp property
            // call as unsigned integers, with the millisecond as a double.
            Assert.Equal(new object[] { 2026u, 12u, 13u, 14u, 15u, 16u, 789.0 },
                new object[] { NI_DDC.GetLastYear(), NI_DDC.GetLastMonth(), NI_DDC.GetLastDay(), NI_DDC.GetLastHour(), NI_DDC.GetLastMinute(), NI_DDC.GetLastSecond(), NI_DDC.GetLastMilliSecond() });
        }

        [Fact]
        public void PropertyErrorsThrowTheLibraryText()
        {
            NI_DDCChannelGroup group = NewFile(this.NewPath()).AddChannelGroup("group", "");
            group.CreateProperty("gain", 2.0);
            // Creating a property that already exists fails and leaves the first value in place.
            ThrowsText(DDCError.DDC_ArgumentInvalid, () => group.CreateProperty("gain", 3.0));
            Assert.Equal(2.0, group.GetProperty("gain"));
            // This case is checked against a literal message text instead of one produced by
            // ErrorCodeToString.
            Assert.Equal(" The property passed to the library does not exist.", Assert.Throws<Exception>(() => group.SetProperty("missing", 1.0)).Message);
            ThrowsText(DDCError.DDC_PropertyNotFound, () => group.GetProperty("missing"));
            // Setting an int on a property created as a double fails with a type mismatch.
            ThrowsText(DDCError.DDC_PropertyTypeMismatch, () => group.SetProperty("gain", 1));
            // A long is not one of the accepted property types, so it is rejected with
            // DDC_InvalidDataTypePassed.
            ThrowsText(DDCError.DDC_InvalidDataTypePassed, () => group.CreateProperty("count", 1L));
        }
    }
}
