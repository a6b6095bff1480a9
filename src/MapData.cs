using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// What ZSceneController remembers about one map section: the wave it came from, the wave's list
/// of section ids, how many of them were used, and the section id. A respawn reloads from it.
/// </summary>
public class MapData
{
    public Z_Cannon_wave curCannonWave;
    public List<string> waveIdList;
    public int createObstacleNum;
    public int obstacleId;

    public MapData(Z_Cannon_wave curCannonWave, List<string> waveIdList, int createObstacleNum, int obstacleId)
    {
        this.curCannonWave = curCannonWave;
        this.waveIdList = waveIdList;
        this.createObstacleNum = createObstacleNum;
        this.obstacleId = obstacleId;
    }
}
