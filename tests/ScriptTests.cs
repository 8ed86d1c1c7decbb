/*
 * Starts the game on a fresh data directory, then checks that the item table was copied under
 * config as .txt or .bytes and that key 2001 returns a row with its price and name.
 */
using System.IO;
using UnityEngine;
using Xunit;

// 数据表：启动场景里的 ScriptInfo 把表拷进数据目录，经 ScriptModule 按键查表
[Collection("Game")]
public class ScriptTests
{
    static string StartGame()
    {
        string data = StartTests.NewData();
        Host.Start(Host.FindRoot(), data);
        // One frame lets the start scene run before any table is read.
        Host.Frames(1);
        return data;
    }

    [Fact]
    public void StartCopiesTheTablesAndLooksUpARowByItsKey()
    {
        string data = StartGame();
        Assert.True(File.Exists(Path.Combine(data, "config", "G_ItemBase.txt")) || File.Exists(Path.Combine(data, "config", "G_ItemBase.bytes")));

        G_ItemBase item = new G_ItemBase();
        Assert.True(ScriptInfo.GetItemBase(2001, ref item));
        Assert.Equal(2001, item.iID);
        Assert.Equal(100, item.iSellPrice);
        Assert.Equal("铁剑", Converter.Bytes2String(item.szName));
    }
}
