/*
 * A node in a skill tree that holds its children. Activating a node enables its direct children.
 * GetByID searches the subtree depth first, checking each node before its children in list order.
 */
using System.Collections.Generic;

public class SkillNode
{
    public int id;
    public NodeType type;
    public float cost;
    public int requirement;
    public float value;
    public bool enabled, activated;
    public List<SkillNode> children;

    public SkillNode(int id, NodeType type, float cost, int pointRequirement, float value, bool enabled = false)
    {
        this.id = id;
        this.type = type;
        this.value = value;
        this.cost = cost;
        this.enabled = enabled;
        this.activated = false;
        this.requirement = pointRequirement;
        children = new List<SkillNode>();
    }

    public void AddChild(SkillNode node)
    {
        children.Add(node);
    }

    public SkillNode GetByID(int id)
    {
        if (this.id == id)
        {
            return this;
        }

        for (int i = 0; i < this.children.Count; i++)
        {
            SkillNode n = children[i].GetByID(id);
            if (n != null)
            {
                return n;
            }
        }

        // Null when no node in this subtree has the id. With root 1, children 2 and 3, and 4 under
        // 2, GetByID(4) visits 1, 2, then 4.
        return null;
    }

    /// <summary>
    /// Does not check enabled or cost. It enables only direct children, not grandchildren.
    /// </summary>
    public void Activate()
    {
        this.activated = true;
        for (int i = 0; i < this.children.Count; i++)
        {
            this.children[i].enabled = true;
        }
    }
}
