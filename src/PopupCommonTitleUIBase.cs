/*
 * Base title widget whose Awake only looks up its game objects.
 */
using UnityEngine;

public class PopupCommonTitleUIBase : PopupCommonItemUIBase
{
    protected override void Awake()
    {
        this.FindGameObject();
    }
}
