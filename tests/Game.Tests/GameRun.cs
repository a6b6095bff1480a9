using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// A fresh copy of the game, booted as the player stand-in boots it, in an assembly load context of its own,
/// so that the game's static state starts new in each test. Driven with the player's commands.
/// </summary>
public sealed class GameRun
{
    static readonly string[] Own = { "UnityEngine", "Game", "Player", "LitJson" };
    readonly AssemblyLoadContext m_context;
    readonly object m_session;
    readonly MethodInfo m_run;
    readonly StringWriter m_out = new StringWriter();
    public readonly string PrefsPath;

    /// <summary>Boots on prefsPath (a new file if null), first writing prefsJson to it if given.</summary>
    public GameRun(string prefsPath = null, string prefsJson = null)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid() + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(PrefsPath));
        if (prefsJson != null)
            File.WriteAllText(PrefsPath, prefsJson);
        m_context = new Context();
        Type type = m_context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("PlayerSession");
        m_session = Activator.CreateInstance(type, m_out, PrefsPath);
        m_run = type.GetMethod("Run");
        type.GetMethod("Boot").Invoke(m_session, null);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] commands)
    {
        int start = m_out.GetStringBuilder().Length;
        foreach (string command in commands)
            m_run.Invoke(m_session, new object[] { command });
        return m_out.ToString().Substring(start);
    }

    public string Screen()
    {
        return Do("screen");
    }

    /// <summary>Quits (PlayerPrefs are saved) and starts the game again on the same PlayerPrefs file.</summary>
    public GameRun Restart()
    {
        Do("quit");
        return new GameRun(PrefsPath);
    }

    /// <summary>A static member of the game's side, called or read as a test's own call.</summary>
    public object Call(string typeName, string member, params object[] args)
    {
        Type type = FindType(typeName);
        MethodInfo method = type.GetMethod(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        if (method != null)
            return method.Invoke(null, args);
        PropertyInfo property = type.GetProperty(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        if (property != null)
            return property.GetValue(null);
        return type.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    public Type FindType(string typeName)
    {
        foreach (Assembly assembly in m_context.Assemblies)
        {
            Type type = assembly.GetType(typeName);
            if (type != null)
                return type;
        }
        throw new ArgumentException("no type " + typeName);
    }

    /// <summary>count launches (a bare tap), each followed by wait.</summary>
    public static string[] Taps(int count, string wait = "wait 1")
    {
        return Enumerable.Range(0, count).SelectMany(i => new[] { "tap", wait }).ToArray();
    }

    /// <summary>The player's data (GameDataModule).</summary>
    public dynamic Data
    {
        get { return Call("ZModuleManager", "GetGameDataModule"); }
    }

    /// <summary>The analytics events sent so far, one a line.</summary>
    public string Recorded
    {
        get { return string.Join("\n", (List<string>)Call("Umeng.Analytics", "Recorded")); }
    }

    /// <summary>Exceptions the game's code threw so far (printed by the engine stand-in as Unity prints them).</summary>
    public int Errors
    {
        get { return ((System.Collections.ICollection)Call("UnityEngine.EngineHost", "Errors")).Count; }
    }

    sealed class Context : AssemblyLoadContext
    {
        public Context() : base(isCollectible: true) { }

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Own, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
