/*
 * Pass-through ICompressManager that returns the given arrays unchanged. It can be used where
 * compression is not wanted.
 */
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;

[AddComponentMenu("Project/Global/Managers/Compress/EchoCompressManager")]
public class EchoCompressManager : MonoBehaviour, ICompressManager
{
    public void Init()
    {
    }

    public byte[] Compress(byte[] plainData)
    {
        return plainData;
    }

    public byte[] Decompress(byte[] compressedData)
    {
        return compressedData;
    }
}
