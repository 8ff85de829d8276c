using UnityEngine;
using Xunit;

public class ObstacleTests
{
    [Fact]
    public void RotateTurnsItsObjectAboutX()
    {
        var rotate = new GameObject("Rotate").AddComponent<Rotate>();
        rotate.Speed = 2;
        Engine.RunFrame(0.02f);
        var turned = rotate.transform.rotation.value;
        Assert.True(turned.X > 0.01f);
        Assert.Equal(0, turned.Y, 4);
        Assert.Equal(0, turned.Z, 4);
    }
}
