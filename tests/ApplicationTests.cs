using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NI_DDC_NET_DLL;
using Xunit;

namespace NI_DDC_NET_DLL.Tests
{
    /// <summary>
    /// The jobs of the library through its own classes, on the nilibddc stand-in. One class, so the
    /// tests run one at a time: the stand-in and the timestamp fields are shared state.
    /// </summary>
    public class ApplicationTests : IDisposable
    {
        private readonly List<string> m_Paths = new List<string>();

        private string NewPath()
        {
            string path = Path.Combine(Path.GetTempPath(), "ddc-test-" + Guid.NewGuid() + ".tdms");
            this.m_Paths.Add(path);
            return path;
        }

        private static NI_DDCFile NewFile(string AIPath)
        {
            return new NI_DDCFile(AIPath, "TDMS", "run", "a test run", "title", "author");
        }

        private static void ThrowsText(DDCError AICode, Action AIAction)
        {
            Assert.Equal(NI_DDC.ErrorCodeToString(AICode), Assert.Throws<Exception>(AIAction).Message);
        }

        public void Dispose()
        {
            this.m_Paths.ForEach(File.Delete);
        }

        [Fact]
        public void CreatedFileReopensWithItsGroupsAndChannels()
        {
            string path = this.NewPath();
            NI_DDCFile file = NewFile(path);
            NI_DDCChannelGroup first = file.AddChannelGroup("first", "group one");
            first.AddChannel(NI_DDCDatatype.DDC_DataTypeFloat64, "voltage", "volts", "V");
            first.AddChannel(NI_DDCDatatype.DDC_DataTypeInt16, "count", "counts", "");
            NI_DDCChannelGroup second = file.AddChannelGroup("second", "group two");
            second.AddChannel(NI_DDCDatatype.DDC_DataTypeTimestamp, "time", "times", "");
            Assert.Equal(new[] { first, second }, file.ChannelGroups);
            file.Write();
            file.Close();
            Assert.Empty(file.ChannelGroups);

            NI_DDCFile reopened = new NI_DDCFile(path, "TDMS", true);
            Assert.Equal(new[] { 2, 1 }, reopened.ChannelGroups.Select(g => g.Channels.Count));
            Assert.Equal(new[] { NI_DDCDatatype.DDC_DataTypeFloat64, NI_DDCDatatype.DDC_DataTypeInt16, NI_DDCDatatype.DDC_DataTypeTimestamp },
                reopened.ChannelGroups.SelectMany(g => g.Channels).Select(c => c.GetDataType()));
            reopened.Close();
        }

        [Fact]
        public void FileErrorsThrowTheLibraryText()
        {
            string path = this.NewPath();
            NI_DDCFile file = NewFile(path);
            NI_DDCChannelGroup group = file.AddChannelGroup("group", "");
            group.AddChannel(NI_DDCDatatype.DDC_DataTypeInt32, "same", "", "");
            ThrowsText(DDCError.DDC_DuplicateChannel, () => group.AddChannel(NI_DDCDatatype.DDC_DataTypeInt32, "same", "", ""));
            Assert.Single(group.Channels);
            file.Write();
            file.Close();
            ThrowsText(DDCError.DDC_InvalidFileHandle, file.Close);

            ThrowsText(DDCError.DDC_FileAlreadyExists, () => NewFile(path));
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
            file.Dispose();
        }
    }
}
