/*
 * Compresses and decompresses byte arrays with SharpZipLib GZip streams over in-memory buffers.
 * Init does nothing.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

[AddComponentMenu("Project/Global/Managers/Compress/GZipCompressManager")]
public class GZipCompressManager : MonoBehaviour, ICompressManager
{
    public void Init()
    {
    }

    public byte[] Compress(byte[] plainData)
    {
        MemoryStream memStreamOut = new MemoryStream();

        {
            GZipOutputStream gzipOut = new GZipOutputStream(memStreamOut);

            using (gzipOut)
            {
                gzipOut.Write(plainData, 0, plainData.Length);
                // The gzip stream is finished and closed before ToArray, so the output includes
                // the full gzip trailer. MemoryStream.ToArray still works after the stream is
                // closed.
                gzipOut.Finish();
                gzipOut.Close();
            }
            byte[] bytesOut = memStreamOut.ToArray();
            memStreamOut.Dispose();
            return bytesOut;
        }
    }

    public byte[] Decompress(byte[] compressedData)
    {
        GZipInputStream gzipIn = new GZipInputStream(new MemoryStream(compressedData));
        // The buffer is at least 10240 bytes, or the input length if larger. Full reads are added
        // in bulk and partial reads byte by byte, until Read returns 0.
        int readBufSize = Mathf.Max(10240, compressedData.Length);
        byte[] readBuffer = new byte[readBufSize];
        int length = 0;

        List<byte> bytes = new List<byte>();

        while ((length = gzipIn.Read(readBuffer, 0, readBuffer.Length)) > 0)
        {
            if (length == readBuffer.Length)
            {
                bytes.AddRange(readBuffer);
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    bytes.Add(readBuffer[i]);
                }
            }
        }
        return bytes.ToArray();
    }
}
