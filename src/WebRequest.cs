/*
 * Provides a singleton that is found or created on first use. It downloads remote images in a
 * coroutine and passes each texture, or null on failure, to a callback along with the requested
 * URL.
 */
using System.Collections;
using UnityEngine;

public class WebRequest : MonoBehaviour {

    private static WebRequest m_Instance;
    public static WebRequest Instance
    {
        get
        {
            // An existing WebRequest in the scene is reused. Only when none exists is a new object
            // named ServerAPI created and kept across scene loads.
            if (!m_Instance)
            {
                m_Instance = FindObjectOfType(typeof(WebRequest)) as WebRequest;
                if (!m_Instance)
                {
                    GameObject apiObj = new GameObject();
                    apiObj.name = "ServerAPI";
                    m_Instance = apiObj.AddComponent(typeof(WebRequest)) as WebRequest;
                    DontDestroyOnLoad(m_Instance);
                }
            }
            return m_Instance;
        }
    }

    IEnumerator GetWebImageData(System.Action<string, Texture2D> callBack, string imageURL)
    {
        WWW www = new WWW(imageURL);
        
        yield return www;

        // Any error text counts as failure and gives the callback a null texture.
        if (string.IsNullOrEmpty(www.error))
        {
            callBack(imageURL, www.texture);
        }
        else
        {
            callBack(imageURL, null);
        }
        www.Dispose();
    }

    /// <summary>
    /// 원격 이미지 로드.
    /// </summary>
    public void GetWebImage(System.Action<string, Texture2D> callBack, string imageURL)
    {
        // With no callback, the call only logs a warning and does nothing else.
        if (callBack == null)
        {
            GL.Inst.DebugLogWarning("ImageCacheManager::GetWebImage callBack is NULL!!!");
            return;
        }

        // A null or empty URL calls back at once with null, without starting a download.
        if (string.IsNullOrEmpty(imageURL))
        {
            callBack(imageURL, null);
            return;
        }

        StartCoroutine(GetWebImageData(callBack, imageURL));


    }
}
