/// <summary>
/// One shared instance per type, made on first use.
/// </summary>
public class ZEntity<T> where T : new()
{
    private static T m_entity;
    private static bool m_isCreated = false;

    public static T GetEntity()
    {
        if (!m_isCreated)
        {
            m_entity = new T();
            m_isCreated = true;
        }
        return m_entity;
    }
}
