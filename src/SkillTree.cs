/*
 * Holds the fixed list of purchasable skill nodes in a single instance that lasts across scene
 * loads. Awake keeps the first instance, destroys later copies and builds the list. Each node
 * reads its bought state from PlayerPrefs when it is constructed. GetTotalEffectValue adds up
 * effectValue over the bought nodes that have the requested effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillTree : MonoBehaviour
{
    private List<SkillTreeNode> skillNodes;
    public static SkillTree instance;

    void LoadSkillNodes()
    {
        // Arguments are id, unlock tier, stardust cost, gem cost, effect and effect value.
        this.skillNodes.Add(new SkillTreeNode("MAXHP_FIRST", 0, 5, 0, SkillTreeNode.Effect.MAXHP, 1));
        this.skillNodes.Add(new SkillTreeNode("MAXHP_SECOND", 0, 0, 5, SkillTreeNode.Effect.MAXHP, 1));
        this.skillNodes.Add(new SkillTreeNode("THROWCHARGE_FIRST", 0, 7, 7, SkillTreeNode.Effect.THROWCHARGESPEED, 20f));
        this.skillNodes.Add(new SkillTreeNode("MAXHP_W1", 0, 5, 0, SkillTreeNode.Effect.MAXHP, 1));
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this);

        this.skillNodes = new List<SkillTreeNode>();
        LoadSkillNodes();
    }

    public float GetTotalEffectValue(SkillTreeNode.Effect effect)
    {
        float returnVal = 0;
        for(int i = 0; i < skillNodes.Count; i++)
        {
            if (skillNodes[i].isBought && skillNodes[i].effect == effect)
            {
                // If MAXHP_FIRST and MAXHP_W1 are bought, the MAXHP total is 1 + 1 = 2.
                returnVal += skillNodes[i].effectValue;
            }
        }
        return returnVal;
    }

    public void ClearSkillTree()
    {
        for (int i = 0; i < skillNodes.Count; i++)
        {
            skillNodes[i].Sell();
        }
            
    }

    public SkillTreeNode GetNode(string id)
    {
        if (id == null)
        {
            return null;
        }

        for (int i = 0; i < skillNodes.Count; i++)
        {
            // Returns the first node whose id matches; ids are compared exactly and
            // case-sensitively.
            if (skillNodes[i].id.Equals(id))
            {
                return skillNodes[i];
            }
        }
        return null;
    }
}
