/*
 * Holds a ladder report type together with its reward as a small value struct, set by its
 * two-argument constructor.
 */
using LocalModels.Bean;
public struct LadderReportData {
    #region public val
    public LadderReportType _reportType;
    public Z_Ladder_Reward _reportReward;
    #endregion
    #region Constructor
    public LadderReportData(LadderReportType _type, Z_Ladder_Reward _Reward) {
        _reportType = _type;
        _reportReward = _Reward;
    }

    #endregion
}
