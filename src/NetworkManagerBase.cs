using UnityEngine;

/// <summary>
/// Base of the network managers: the byte transforms that every request and reply goes through.
/// No cipher is named anywhere in the game, so EncryptData and DecryptData pass the bytes through;
/// CompressData and DecompressData go through the ICompressManager on the same GameObject, or an
/// EchoCompressManager (pass-through) when none has been added there.
/// </summary>
public abstract class NetworkManagerBase : MonoBehaviour
{
	private ICompressManager m_CompressMgr = null;

	protected ICompressManager CompressMgr
	{
		get
		{
			if (m_CompressMgr == null)
			{
				m_CompressMgr = GetComponent<ICompressManager>();
				if (m_CompressMgr == null)
					m_CompressMgr = gameObject.AddComponent<EchoCompressManager>();
				m_CompressMgr.Init();
			}
			return m_CompressMgr;
		}
	}

	public virtual byte[] EncryptData(byte[] plainData)
	{
		return plainData;
	}

	public virtual byte[] DecryptData(byte[] encryptedData)
	{
		return encryptedData;
	}

	public virtual byte[] CompressData(byte[] plainData)
	{
		return CompressMgr.Compress(plainData);
	}

	public virtual byte[] DecompressData(byte[] compressedData)
	{
		return CompressMgr.Decompress(compressedData);
	}
}
