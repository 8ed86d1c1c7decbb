/*
 * Shows the town opening dialogue: Start shows the 开场对话 script through GuideStoryChapter, and
 * Create spawns the window under the UI panel and stores the requested step.
 */
using UnityEngine;
using Engine;
using PVP;

public class OpeningStoryDialog : MonoBehaviour
{
    public int mStep = 1;               //当前步骤
    void Start()
    {
        // Start always passes 1, not mStep.
        DialogStep(1);
    }

    void Update()
    {

    }


    //显示第几步
    public static void DialogStep(int step)
    {
        GuideDialog.Param param = new GuideDialog.Param();

        if (GuideStoryChapter.FindStroyScript(ref param, GuideStory.Cond.开场对话, step))
        {
            GuideStoryChapter.CreateStory(GuideStory.Cond.开场对话, param);
        }
    }

    public static void Create(int step = 1, GameObject parent = null)
    {
        if (parent == null)
        {
            parent = GameObject.Find("PanelUI 1 Window");
        }
        AssetBundleLoader.AddChild(parent, "DynamicPrefabs/WindowPrefab/OpeningStoryDialog", null, delegate(GameObject go)
        {
            if (go != null)
            {
                go.GetComponent<OpeningStoryDialog>().mStep = step;
            }
        });
    }

}
