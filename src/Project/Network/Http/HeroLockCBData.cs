/// <summary>
/// Reply to locking a hero, with its LockResCode.
/// </summary>
public class HeroLockCBData : CommonCBData {
    public int LockResCode;
}
