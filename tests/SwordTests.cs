using System.Reflection;
using UnityEngine;
using Xunit;

public class SwordTests : GameTest
{
    [Fact]
    public void StuckSwordPointsAlongTheAverageOfItsContactNormals()
    {
        GameObject holder = new GameObject("Sword");
        holder.AddComponent<AudioSource>();
        holder.AddComponent<SwordSound>();
        GameObject model = new GameObject("Model");
        model.transform.SetParent(holder.transform, false);
        model.AddComponent<BoxCollider>();
        model.AddComponent<Rigidbody>();
        SwordModel sword = model.AddComponent<SwordModel>();
        GameObject ground = new GameObject("Ground");
        ground.layer = Layers.Ground;
        Engine.Frame();

        Collision hit = new Collision
        {
            collider = ground.AddComponent<BoxCollider>(),
            contacts = new[]
            {
                new ContactPoint { point = new Vector3(0, 0, 0), normal = Vector3.up },
                new ContactPoint { point = new Vector3(2, 0, 0), normal = Vector3.right },
            }
        };
        typeof(SwordModel).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sword, new object[] { hit });

        Vector3 blade = model.transform.rotation * Quaternion.Euler(-90, 0, 0) * Vector3.forward;
        Assert.True(Vector3.Distance(blade, -new Vector3(1, 1, 0).normalized) < 1e-3f, blade.ToString());
        Assert.Equal(new Vector3(1, 0, 0), model.transform.position);
    }
}
