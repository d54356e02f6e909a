/*
 * Looks up each layer's number from its name in the project's layer settings once, when the class
 * is first used. A name missing from those settings gives -1.
 */
using UnityEngine;

public static class Layers
{
    public static int Default = LayerMask.NameToLayer("Default");
    public static int Ground = LayerMask.NameToLayer("Ground");
    public static int Wall = LayerMask.NameToLayer("Wall");
    public static int Player = LayerMask.NameToLayer("Player");
    public static int NPC = LayerMask.NameToLayer("NPC");
    public static int Environment = LayerMask.NameToLayer("Environment");
    public static int Pickup = LayerMask.NameToLayer("Pickup");
    public static int EnemyProjectile = LayerMask.NameToLayer("EnemyProjectile");
    public static int NPCActivation = LayerMask.NameToLayer("NPCActivation");
}
