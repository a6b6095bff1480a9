using System.Collections.Generic;

/// <summary>
/// The game's states by name (StateNames).
/// </summary>
public class GameApp
{
    private Dictionary<string, object> m_stateDic = new Dictionary<string, object>();

    public void AddState(string name, object state)
    {
        m_stateDic[name] = state;
    }

    public T GetState<T>(string name)
    {
        return (T)m_stateDic[name];
    }
}
