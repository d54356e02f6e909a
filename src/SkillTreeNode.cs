/*
 * One purchasable skill whose bought flag is stored in PlayerPrefs under "SkillTree_" plus its id,
 * as 1 or 0. The constructor reads that key. Buy and Sell write it only when the state actually
 * changes. GetHeader and GetBody turn the effect and its value into display text.
 */
using UnityEngine;

public class SkillTreeNode {
    public enum Effect { MAXHP, THROWCHARGESPEED }
    public string id;
    public int unlockTier;
    public int stardustCost;
    public int gemCost;
    public bool isBought;
    public Effect effect;
    public float effectValue;
    private string prefsPrefix = "SkillTree_";

    public SkillTreeNode(string id, int unlockTier, int stardustCost, int gemCost, Effect effect, float effectValue)
    {
        this.id = id;
        this.unlockTier = unlockTier;
        this.stardustCost = stardustCost;
        this.gemCost = gemCost;
        this.effect = effect;
        this.effectValue = effectValue;

        int bought = PlayerPrefs.GetInt(prefsPrefix + this.id, 0);
        // A missing key reads as 0, and any stored value other than 1 counts as not bought.
        isBought = (bought == 1);
    }

    public void Buy()
    {
        if(!isBought)
        {
            PlayerPrefs.SetInt(prefsPrefix + this.id, 1);
            isBought = true;
        }
    }

    public void Sell()
    {
        if (isBought)
        {
            PlayerPrefs.SetInt(prefsPrefix + this.id, 0);
            isBought = false;
        }
    }

    public string GetHeader()
    {
        switch (effect)
        {
            case Effect.MAXHP:
                // The cast truncates, so a value of 1.9 displays as +1.
                return "Maximum HP +" + (int)effectValue;
            case Effect.THROWCHARGESPEED:
                return "Throw Charge +" + (int)effectValue;
        }
        // Reached only for an effect value outside the listed cases.
        return string.Empty;
    }

    public string GetBody()
    {
        switch (effect)
        {
            case Effect.MAXHP:
                return "Increases maximum HP by " + (int)effectValue + " points";
            case Effect.THROWCHARGESPEED:
                return "Increases the rate at which your sword throw charges";
        }
        return string.Empty;
    }
}
