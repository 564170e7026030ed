/*
 * Contract for a corps made of unit types, each held as a long count, plus corps-wide totals such
 * as attack, armor, hit points, battle food, movement and convoy.
 */
using System.Collections.Generic;

public interface IArmCorpsData
{
    void SetArmUnitCount(int unitType, long count);
    void AddArmUnitCount(int unitType, long count);
    long GetArmUnitCount(int unitType);

    long GetCorpsUnitCount();
    long GetCorpsAttackPoint();
    long GetCorpsArmorPoint();
    long GetCorpsHitPoint();
    long GetCorpsBattleReqFood();
    long GetCorpsMovingPoint();
    long GetCorpsConvoyPoint();

    List<int> GetArmUnitTypeList();
    List<ArmUnitData> GetArmUnitList();
    void ClearArmUnitList();
}
