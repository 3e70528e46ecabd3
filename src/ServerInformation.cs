/*
 * Describes one server entry, five strings read and written in a fixed order via BinaryReader and
 * BinaryWriter.
 */
using System;
using System.IO;

namespace Mir3
{
    public sealed class ServerInformation
    {
        public String CityName { get; set; }
        public String ServerName { get; set; }
        public String ServerIp { get; set; }
        public String Port { get; set; }

        public String PatchPath { get; set; }
        public ServerInformation()
        {

        }

        public ServerInformation(BinaryReader reader)
        {
            // Each ReadString consumes a length-prefixed string. The order here must match Save
            // exactly, or later records in the same stream are misread.
            CityName = reader.ReadString();
            ServerName = reader.ReadString();
            ServerIp = reader.ReadString();
            Port = reader.ReadString();
            PatchPath = reader.ReadString();
        }


        public void Save(BinaryWriter writer)
        {
            writer.Write(CityName);
            writer.Write(ServerName);
            writer.Write(ServerIp);
            writer.Write(Port);
            writer.Write(PatchPath);
        }
    }
}
