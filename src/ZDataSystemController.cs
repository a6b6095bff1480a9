using System.Collections.Generic;

/// <summary>
/// Holds the data modules by name.
/// </summary>
public class ZDataSystemController
{
    private Dictionary<string, IZDataInterface> m_dataDic = new Dictionary<string, IZDataInterface>();

    /// <summary>
    /// Keeps the module under its GetName() and lets it register its events.
    /// </summary>
    public void RegisterData(IZDataInterface dataModule)
    {
        m_dataDic[dataModule.GetName()] = dataModule;
        dataModule.RegisterEvents(ZEntity<ZEventManager>.GetEntity());
    }

    /// <summary>
    /// The module registered under key, or null when none is.
    /// </summary>
    public T GetDataModule<T>(string key) where T : class
    {
        IZDataInterface dataModule;
        if (m_dataDic.TryGetValue(key, out dataModule))
        {
            return (T)dataModule;
        }
        return null;
    }
}
