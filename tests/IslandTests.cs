using System;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// 龙岛、资源争夺、剧情、新手引导(issue 12)
[Collection("Game")]
public class IslandTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step();
    }

    // 剧情文字逐字显示：每个间隔多显示一个字，点击(DisplayText)立即显示全部，显示完即 IsEnd
    [Fact]
    public void StoryLabelTypesTheTextOneCharacterPerInterval()
    {
        EngineLoop.Reset();
        LabelStory story = new GameObject("LabelStory").AddComponent<LabelStory>();
        story.mLabel = story.gameObject.AddComponent<UILabel>();

        story.SetText("亡灵越过了群山", EngineLoop.FrameTime * 2);
        Frames(7);
        Assert.Equal("亡灵越", story.mLabel.text);
        Assert.False(story.IsEnd());

        story.DisplayText();
        Assert.Equal("亡灵越过了群山", story.mLabel.text);
        Assert.True(story.IsEnd());
        Frames(2);
        Assert.Equal("亡灵越过了群山", story.mLabel.text);
    }

    // 构建压缩的剧本资源(Resources/Story)经 CLZF2 解压即剧本原文，GuideStory 按 "<-- @条件 参数 ... -->" 查找
    [Fact]
    public void ShippedStoryResourceDecompressesToTheScript()
    {
        EngineLoop.Reset();
        EngineLoop.ResourceFolders.Clear();
        EngineLoop.ResourceFolders.Add(Path.Combine(AppContext.BaseDirectory, "Resources"));

        TextAsset chapter = Resources.Load<TextAsset>("Story/Chapter-1");
        Assert.NotNull(chapter);
        string script = Encoding.UTF8.GetString(CLZF2.DllDecompress(chapter.bytes));
        Assert.Contains("<--\n@片头动画 1\n", script.Replace("\r\n", "\n"));
        Assert.Contains("@战斗开始 1 1", script);
        Assert.NotEqual(script, Encoding.UTF8.GetString(chapter.bytes));
    }

    // 新手引导箭头：指向当前一步的目标，目标被点击后指向下一步；窗口打开时暂停隐藏，继续后再显示
    [Fact]
    public void GuideArrowMovesToTheNextTargetWhenTheCurrentOneIsClicked()
    {
        EngineLoop.Reset();
        GameObject city = new GameObject("PanelGame");
        GameObject house = new GameObject("House");
        house.transform.parent = city.transform;
        GameObject barrack = new GameObject("Barrack");
        barrack.transform.parent = city.transform;

        GuideArrow.Clear();
        GuideArrow.Insert(GuideStatus.Success, "PanelGame/House", "OnClick", null, 6f, GuideMark.ArrowLayout.Hori);
        GuideArrow.Insert(GuideStatus.Final, "PanelGame/Barrack", "OnClick", null, 6f, GuideMark.ArrowLayout.Vert);
        GuideArrow.Launch(0);
        Assert.NotNull(house.GetComponent<GuideMark>());
        Assert.Null(barrack.GetComponent<GuideMark>());

        barrack.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.NotNull(house.GetComponent<GuideMark>());
        house.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Assert.Null(house.GetComponent<GuideMark>());
        Assert.NotNull(barrack.GetComponent<GuideMark>());

        GuideArrow.Pause();
        Frames(1);
        Assert.Null(barrack.GetComponent<GuideMark>());
        GuideArrow.Continue();
        Assert.NotNull(barrack.GetComponent<GuideMark>());

        barrack.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Frames(1);
        Assert.Null(barrack.GetComponent<GuideMark>());
        GuideArrow.Continue();
        Assert.Null(barrack.GetComponent<GuideMark>());
    }
}
