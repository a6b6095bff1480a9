/*
 * Pairs a world object to follow with the text a floating label shows.
 */
using UnityEngine;


public class WaftingScoreData
{
    public GameObject m_target;
    public string m_text;
    public WaftingScoreData(GameObject target, string text)
    {
        m_target = target;
        m_text = text;
    }
}
