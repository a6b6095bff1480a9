using System;
using System.Collections;
using System.Reflection;
using Xunit;

public class TablesTests
{
    static object Tables(GameRun game)
    {
        Type manager = game.FindType("LocalModels.LocalModelManager");
        return game.FindType("ZEntity`1").MakeGenericType(manager).GetMethod("GetEntity").Invoke(null, null);
    }

    [Fact]
    public void EveryTableLoadsAndTheLevelAndBoxModulesReadThem()
    {
        GameRun game = new GameRun();
        object tables = Tables(game);
        foreach (MethodInfo get in tables.GetType().GetMethods())
        {
            if (get.Name.EndsWith("ModelInstance"))
                Assert.NotEmpty((IList)get.ReturnType.GetMethod("GetAllElements").Invoke(get.Invoke(tables, null), null));
        }
        dynamic levels = Activator.CreateInstance(game.FindType("LevelDataModule"));
        Assert.True(levels.GetChapterDataElement(1).listLevel.Count > 2);
        Assert.True(levels.GetChapterDataElement(2).listLevel.Count > 0);
        dynamic boxes = Activator.CreateInstance(game.FindType("LevelBoxDataModule"));
        Assert.Equal(3, boxes.FindBox(3).BoxID);
    }

    [Fact]
    public void AnEndlessRunKeepsGettingWavesAndTextsFollowTheLanguage()
    {
        GameRun game = new GameRun();
        dynamic excel = Activator.CreateInstance(game.FindType("ReadExcelDataModule"));
        dynamic wave = excel.getWaveById(1);
        for (int i = 0; i < 20; i++)
        {
            wave = excel.getWaveById(wave.ID + 1);
            Assert.NotEmpty(excel.getGroupIdList(wave));
        }
        Assert.Equal("Next-day gift", game.Call("ZLanguageManager", "GetInfoByID", 1));
        game.Call("UnityEngine.PlayerPrefs", "SetInt", "CurrentLanguage", 1);
        Assert.Equal("次日礼包", game.Call("ZLanguageManager", "GetInfoByID", 1));
    }
}
