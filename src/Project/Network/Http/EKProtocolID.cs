namespace Project.Network.Http {
    /// <summary>
    /// ProtocolIDs of the protocols that name theirs by enum (listed in briefs/protocol-ids.md
    /// with the rest; the server stand-in's data uses the same numbers).
    /// </summary>
    public enum EKProtocolID {
        HeroUnitCodeData = 1102,

        ImmediateConst = 1215,
        ImmediateResearch = 1226,
        ImmediateDrill = 1236,
        ImmediateHealing = 1242,

        HireHero = 1252,
        HireLord = 1253,
        HeroLock = 1267,
        HeroStatReset = 1268,
        HeroTrainingDeploy = 1269,
        HeroPatrolDeploy = 1270,
        HeroSkillTransmission = 1271,

        ImmediateTrade = 1294,

        KingdomActionCheck = 1400,
        KingdomActionInfo = 1401,
        KingdomActionBack = 1402,
        KingdomActionCancel = 1403,
        KingdomActionInactivate = 1404,

        InAppPurchasePayloadReq = 1816,

        KakaoInviteFriends = 1970,
        KakaoInvitationList = 1971,
    }
}
