using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

// The engine's state is shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a fresh save folder and feeds it typed lines.</summary>
static class Run
{
    public static string Folder;

    /// <summary>A first start; levels 1 to "cleared" are saved as cleared beforehand.</summary>
    public static void Fresh(int adMode = 1, int cleared = 0)
    {
        Folder = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        if (cleared > 0)
        {
            File.WriteAllText(Path.Combine(Folder, "data.txt"), JsonMapper.ToJson(Enumerable.Range(0, 15).ToDictionary(i => i.ToString(), i => i <= cleared)));
        }
        Restart(adMode);
    }

    /// <summary>The program started again: the scripts' statics start over, the save folder stays.</summary>
    public static void Restart(int adMode = 1)
    {
        GameCtrl.levelShow = false;
        GameCtrl.isFristDie = true;
        GameCtrl.gameNumber = 0;
        ShowAdType.ggType = adMode;
        Host.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Do(line);
        }
    }

    /// <summary>The object at that path, active or not.</summary>
    public static GameObject At(string path)
    {
        return Engine.objects.FirstOrDefault(g => Host.PathOf(g.transform) == path);
    }

    public static bool Shown(string path)
    {
        return At(path).activeInHierarchy;
    }

    public static GameObject Player => GameObject.FindWithTag("Player");

    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public static Dictionary<string, bool> Saved()
    {
        return JsonMapper.ToObject<Dictionary<string, bool>>(File.ReadAllText(Path.Combine(Folder, "data.txt")));
    }

    public static void Die()
    {
        Do("touch groundTrigger", "wait 0.6");
    }

    public static void Win()
    {
        Do("touch End", "wait 0.4");
    }
}
