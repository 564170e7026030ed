/// <summary>
/// Byte-array compression contract: Init, Compress plain bytes, and Decompress them back.
/// </summary>
public interface ICompressManager
{
    void Init();

    byte[] Compress(byte[] plainData);

    byte[] Decompress(byte[] compressedData);
}
