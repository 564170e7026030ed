/// <summary>
/// The raw bytes of an image fetched with GET, neither parsed nor decoded.
/// </summary>
public class LoadImageDataCBData : CommonCBData {
    public byte[] ImageData;
}
