/*
 * Writes each PanelConfiguration as a 32-bit little-endian length followed by its serialized flash
 * records, the layout the reader expects. The caller's stream is left open, and file output
 * replaces any existing file.
 */
using Fenrevel.Panels.Configuration.PanelFlash;

using System.IO;
using System.Text;

namespace Fenrevel.Panels.Configuration
{
   /// <summary>
   /// Provides APP FIFO.bin file writing services.
   /// </summary>
   public sealed class PanelConfigurationFileWriter : IPanelConfigurationFileWriter
   {
      /// <inheritdoc />
      public void WriteToStream(Stream stream, PanelConfigurationFile panelConfigurationFile)
      {
         Write(stream, panelConfigurationFile);
      }

      /// <inheritdoc />
      public void WriteToFileSystemFile(string filePath, PanelConfigurationFile panelConfigurationFile)
      {
         using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
         {
            Write(fs, panelConfigurationFile);
         }
      }

      private static void Write(Stream stream, PanelConfigurationFile panelConfigurationFile)
      {
         using (var binary = new BinaryWriter(stream, Encoding.ASCII, true))
         {
            foreach (var config in panelConfigurationFile)
            {
               // Serializing into memory first gives the length, which must precede the payload.
               using (var ms = new MemoryStream())
               {
                  FlashSerializer.WriteStructures(ms, config);
                  binary.Write((uint)ms.Length);
                  // Rewinds the buffer, because after serialization its position is at the end and
                  // CopyTo would copy nothing.
                  ms.Seek(0, SeekOrigin.Begin);
                  ms.CopyTo(stream);
               }
            }
         }
      }
   }
}
