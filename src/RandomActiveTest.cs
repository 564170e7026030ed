/*
 * Each instance activates one listed object on start, picking it from an index counter shared by
 * all instances.
 */
using UnityEngine;

public class RandomActiveTest : MonoBehaviour 
{
    public GameObject[] m_ObjList = null;

    private static int m_TestIndex = 0;
    
    private void Start()
    {
        if (m_ObjList != null && m_ObjList.Length > 0)
        {
            int count = m_ObjList.Length;
            // Keeps the shared index inside this list; with three objects, successive starts pick
            // 0, 1, 2, 0.
            m_TestIndex %= count;
            m_ObjList[m_TestIndex].SetActive(true);
            m_TestIndex++;
        }
    }
}
