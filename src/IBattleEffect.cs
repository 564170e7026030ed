/*
 * Battle effect contract: a single Action call that takes a float delay.
 */
using UnityEngine;

public interface IBattleEffect
{
    void Action( float delay );
}
