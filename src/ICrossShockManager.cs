/*
 * Contract with Init plus GameStart and GetAdList, which report back through callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public interface ICrossShockManager
{
    void Init();

    void GameStart(System.Action callBack);

    void GetAdList(System.Action<List<CrossShockAdItem>> callBack);
}
