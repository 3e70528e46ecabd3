/*
 * Holds one patch file entry and reads and writes it in a fixed binary layout: name, compressed
 * length, then a length-prefixed checksum.
 */
using System;
using System.IO;
namespace Mir3
{
    /// <summary>
    /// 补丁文件信息类
    /// </summary>
    public sealed  class PatchInformation
    {
        public String FileName { get; set; }
        public long CompressedLength { get; set; }
        public byte[] CheckSum { get; set; }

        public PatchInformation()
        {
        }

        public PatchInformation(BinaryReader reader)
        {
            FileName = reader.ReadString();
            CompressedLength = reader.ReadInt64();
            //散列值的字节数组是CheckSum,先读取Int32长度再读取对应字节数
            CheckSum = reader.ReadBytes(reader.ReadInt32());
        }
        public void Save(BinaryWriter writer)
        {
            // Writes fields in the same order the reader constructor consumes them, so the two
            // must change together.
            writer.Write(FileName);
            writer.Write(CompressedLength);
            writer.Write(CheckSum.Length);
            writer.Write(CheckSum);
        }
    }
}
