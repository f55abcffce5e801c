using UnityEngine;
using Xunit;

public class TreeTests : GameTest
{
    GameObject m_toolbar;

    // The tree toolbar as the home scene holds it: a click on its cut button goes to the tree.
    public TreeTests()
    {
        OpenSave();
        var center = new GameObject("Screen_Center");
        center.transform.parent = MakeUIRoot().transform;
        m_toolbar = new GameObject("ToolbarTree");
        m_toolbar.transform.parent = center.transform;
        new GameObject("CutCoins").AddComponent<UILabel>().transform.parent = m_toolbar.transform;
        new GameObject("ButtonCut").AddComponent<BoxCollider>().transform.parent = m_toolbar.transform;
        m_toolbar.AddComponent<WJNGUIFollow3D>();
        m_toolbar.AddComponent<WJNGUIEventDelegate>().OnClickMethod = "OnToolbarClick";
        m_toolbar.SetActive(false);

        FurnishMessageBox();
    }

    static Tree GrowTree(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Animation>();
        var tree = go.AddComponent<Tree>();
        Host.RunFrame();
        return tree;
    }

    void TapAndCut(Tree tree)
    {
        tree.SendMessage("OnClick");
        Host.RunFrame();
        m_toolbar.transform.Find("ButtonCut").SendMessage("OnClick");
    }

    // Job 15: pay the tree's price and cut it; it stays cut when the farm is loaded again.
    [Fact]
    public void ATreeIsCutForItsPriceAndStaysCut()
    {
        // The axe prefab plays its clip by itself; the tree falls when it ends.
        Prefab("HomeScene/prefab/axe_001").AddComponent<Animation>().clip = new AnimationClip { name = "chop" };
        DataManager.DataCenter.Coins.AddCoins(200, Vector3.zero);
        Tree tree = GrowTree("sc_tree_03");

        TapAndCut(tree);
        Assert.Equal("120", m_toolbar.transform.Find("CutCoins").GetComponent<UILabel>().text);
        Assert.Equal(80, DataManager.DataCenter.Coins.GetTotalCoins());
        foreach (WJAnimationEventDelegate axe in Object.FindObjectsOfType<WJAnimationEventDelegate>())
            axe.animation.Play();
        Host.Run(2f);

        Assert.True(tree == null);
        Assert.False(DataManager.DataCenter.IsTreeVisible("sc_tree_03"));
        Assert.True(GrowTree("sc_tree_03") == null);
        Assert.NotNull(GrowTree("sc_tree_04"));
    }

    // Too few coins: the cut is refused with a message and the tree can be tried again.
    [Fact]
    public void WithoutEnoughCoinsTheCutIsRefused()
    {
        DataManager.DataCenter.Coins.AddCoins(119, Vector3.zero);
        Tree tree = GrowTree("sc_tree_05");

        TapAndCut(tree);
        Host.Run(1f);

        Assert.Equal(119, DataManager.DataCenter.Coins.GetTotalCoins());
        Assert.Equal(MessageTemplate.Tem("C002").Text, Object.FindObjectsOfType<MessageBoxDialog>()[0].LabelText.text);
        Assert.True(DataManager.DataCenter.IsTreeVisible("sc_tree_05"));
        Assert.NotNull(tree);
        tree.SendMessage("OnClick");
        Assert.Same(tree, Tree.ShowingToolbarInstance);
    }
}
