using UnityEngine;
using System;

/*
 * 
 * 
 * 
 * 
 *  THIS ENTIRE CLASS IS AN EXAMPLE OF HOW THE COLLECTIBLES SHOULD BE SETUP.
 *  
 */ 
public class ExampleCollectible : AbstractCollectible 
{
    /// <summary>
    /// This sets the type and name that a collectible's base constructor would otherwise leave as
    /// Example and "".
    /// </summary>
    public ExampleCollectible()
    {
        Type = Collectible.Example;
        Name = "ExampleName";
    }

}
