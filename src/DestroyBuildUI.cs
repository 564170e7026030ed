/*
 * Plays a building's destroy effect for a fixed time: Start launches a coroutine that waits 2
 * seconds and then destroys the effect's own GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

[AddComponentMenu("Project/Scenes/TerritoryScene/UI/DestroyBuildUI")]
public class DestroyBuildUI : MonoBehaviour
{
    private const float DESTROY_EFFECT_TIME = 2.0f;
    
    // Use this for initialization
    private void Start()
    {
        DestroyConstruction();
    }
    
    private void DestroyConstruction()
    {
        StartCoroutine(CompleteDestroy());
    }
    
    private IEnumerator CompleteDestroy()
    {
        // WaitForSeconds follows scaled time, so a zero timescale keeps the effect on screen.
        yield return new WaitForSeconds(DESTROY_EFFECT_TIME);
        
        Destroy(gameObject);
    }
}
